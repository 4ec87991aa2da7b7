/*
 * Drives the kitten-care actions through the bot panel and checks what each one changes. Each test
 * loads a fresh level, starts an action and then reads the saved stock counts in PlayerPrefs, the
 * mini-game objects, the kitten's state and the console text captured by Game.Output. A stat is
 * first set low (2000), so a later jump to 10000 or a fixed rise shows what the action added.
 * Actions that open a mini-game leave the kitten in state.game until their finishing call returns
 * it to master_on.
 */
using UnityEngine;
using Xunit;

public class CareTests
{
    [Fact]
    public void Feeding_takes_one_food_plays_the_food_game_then_fills_hunger()
    {
        // Load starts from empty PlayerPrefs, so the food count of 2 checked below is the level's
        // starting stock less the one unit this feeding is expected to use.
        Game.Load();
        // The bot panel is toggled and given a second before feeding, so that the later check can
        // see its local y back at 0 once the food game opens.
        Game.Bot.toggle();
        Game.Wait(1);
        Game.Kitten.GetComponent<KittenStatsScript>().my_hunger = 2000;

        // Output wraps the call so that the ad event printed during feeding can be matched
        // afterwards.
        string output = Game.Output(Game.Bot.ask_pet_eat);
        Game.Wait(1);

        Assert.Equal(2, PlayerPrefs.GetInt("_nbr_food"));
        Assert.True(Game.Get<FoodGameScript>("MiniGames").game.activeSelf);
        Assert.Equal(KittenControllerScript.state.game, Game.Kitten.curr_state);
        Assert.Equal(0f, Game.Bot.transform.localPosition.y);
        Assert.Contains("ADEvent(SceneVideoAD, eat)", output);

        // The test expects hunger to rise from 2000 to 10000 only when the food game finishes, not
        // when it starts, and the kitten to be released then.
        Game.Bot.Game_food_finish();
        Assert.Equal(10000, Game.Kitten.GetComponent<KittenStatsScript>().my_hunger);
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
    }
}

public class CareRuleTests
{
    /// <summary>
    /// This is a property rather than a stored field, so each use looks the component up on the
    /// kitten of the scene loaded last.
    /// </summary>
    static KittenStatsScript Stats => Game.Kitten.GetComponent<KittenStatsScript>();

    [Fact]
    public void Litter_game_takes_one_litter_then_cleaning_fills_poop()
    {
        Game.Load();
        Stats.my_poop = 2000;

        // The litter game and the cleaning are separate calls, and their outputs are joined so
        // that both ad events can be checked at the end.
        string output = Game.Output(Game.Bot.ask_pet_poop_game);
        Assert.Equal(2, PlayerPrefs.GetInt("_nbr_poop"));
        Assert.True(Game.Get<PoopGameScript>("Poop_game").game.activeSelf);
        Assert.Equal(KittenControllerScript.state.game, Game.Kitten.curr_state);

        // Cleaning is expected to set poop to 10000 outright (from 2000), not to add a fixed
        // amount.
        output += Game.Output(Game.Bot.ask_pet_poop);
        Assert.Equal(10000, Stats.my_poop);
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
        Assert.Contains("ADEvent(SceneVideoAD, poop_game)", output);
        Assert.Contains("ADEvent(SceneVideoAD, poop)", output);
    }

    [Fact]
    public void Scratching_post_plays_raises_mood_and_stops()
    {
        Game.Load();
        Stats.my_mood = 2000;

        // Scraping is expected to add a fixed 1000 to mood (2000 to 3000) and to keep the kitten
        // in the game state until stop_scrape.
        string output = Game.Output(Game.Bot.ask_pet_griffoir) + Game.Output(Game.Bot.ask_pet_scrape);
        Assert.True(Game.Get<GriffoirGameScript>("Griffoir_game").game.activeSelf);
        Assert.Equal(KittenControllerScript.state.game, Game.Kitten.curr_state);
        Assert.Equal(3000, Stats.my_mood);
        Assert.Contains("ADEvent(SceneVideoAD, griffoir)", output);
        Assert.Contains("ADEvent(SceneVideoAD, scrape)", output);

        Game.Bot.stop_scrape();
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
    }

    [Theory]
    [InlineData(9, false)]
    [InlineData(10, true)]
    public void Mirror_is_locked_until_day_10(int day, bool plays)
    {
        // Only nbr_day is saved. The two cases sit on either side of day 10, the first day the
        // mirror plays.
        Game.Load("level", ("nbr_day", day));

        Game.Bot.ask_pet_mirror();
        Game.Wait(1);

        PanelLockScript panelLock = Game.Get<PanelLockScript>("Panel_lock");
        // On a locked day the lock panel opens with the day label and mirror icon. On an open day
        // its labels stay empty and task_0 is saved as 1.
        Assert.Equal(!plays, Game.IsOpen("Panel_lock"));
        Assert.Equal(plays ? "" : "Day 10", panelLock.label_day.text);
        Assert.Equal(plays ? "" : "icon_mirror", panelLock.sprite_img.spriteName);
        Assert.Equal(plays ? 1 : 0, PlayerPrefs.GetInt("task_0"));
        Assert.Equal(plays ? KittenControllerScript.state.game : KittenControllerScript.state.master_on, Game.Kitten.curr_state);
    }

    [Fact]
    public void Toys_take_stock_and_the_head_follows_the_dot_then_the_wool()
    {
        Game.Load();
        // all_lookat[0] is read once and checked after both toys, so the same look-at must follow
        // the dot and then the wool.
        LookAtScript head = Game.Kitten.GetComponent<MoveHeadKittenScript>().all_lookat[0];

        Game.Bot.launch_laser_game();
        // A short press at screen point (50, 50) places the laser dot. Its expected position keeps
        // x and y and has 2.05 as z.
        Input.Press(50, 50);
        Game.Wait(0.1f);
        Input.Release();
        Assert.Equal(2, PlayerPrefs.GetInt("_nbr_laser"));
        Assert.False(Game.Get<CameraFollowScript>("Main Camera").follow);
        Assert.Equal(new Vector3(50, 50, 2.05f), GameObject.Find("laser_dot").transform.position);
        Assert.True(head.active);
        Assert.Equal(new Vector3(50, 50, 2.05f), head.target);

        Game.Bot.launch_wool_game();
        Game.Wait(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("_nbr_wool"));
        Assert.Equal(new Vector3(0, -1, 4), head.target);

        // Cancel_game(2) is expected to return the kitten to master_on and add 2000 mood (2000 to
        // 4000).
        Stats.my_mood = 2000;
        Game.Bot.Cancel_game(2);
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
        Assert.Equal(4000, Stats.my_mood);
    }

    [Theory]
    [InlineData("ask_pet_eat", "_nbr_food", "No more food")]
    [InlineData("ask_pet_poop_game", "_nbr_poop", "No more litter")]
    [InlineData("launch_laser_game", "_nbr_laser", "No more laser")]
    [InlineData("launch_wool_game", "_nbr_wool", "No more wool")]
    public void Empty_stock_shows_the_notice_and_takes_nothing(string tap, string stock, string notice)
    {
        // Each case saves only its own stock key, as 0. The method named in tap is invoked by
        // reflection so that all four taps share one body.
        Game.Load("level", (stock, 0));

        typeof(PanelBotScript).GetMethod(tap).Invoke(Game.Bot, null);
        Game.Wait(1);

        Assert.Equal(notice, Game.Bot.labelEmpty.text);
        // The empty notice counts as shown when its tween has a positive x scale, the same rule
        // Game.IsOpen uses for panels.
        Assert.True(Game.Bot.tweenScaleEmpty.transform.localScale.x > 0);
        Assert.Equal(0, PlayerPrefs.GetInt(stock));
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
        // The camera follow flag staying true shows that no toy game started; the laser test sees
        // it false.
        Assert.True(Game.Get<CameraFollowScript>("Main Camera").follow);
    }
}
