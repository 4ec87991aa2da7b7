/*
 * Exercises the overlay panels of the level. Opening one panel closes whichever is open, a second
 * toggle closes it, and Escape opens Panel_close. The gem shop and promo panels pay emeralds under
 * the rules each test sets up. A panel counts as open when Game.IsOpen finds its x scale positive,
 * and most checks follow a one-second wait. Store links and the quit call are seen only in the
 * console text captured by Game.Output.
 */
using System;
using UnityEngine;
using Xunit;

public class PanelTests
{
    static PanelInAppScript InApp => Game.Get<PanelInAppScript>("Panel_InApp");

    [Fact]
    public void Panels_open_one_at_a_time_close_and_quit()
    {
        Game.Load("level", ("_emerald", 3));
        // The L key is pressed first and the emerald count is checked to still be 3, so that key
        // must not change emeralds.
        Input.PressKey(KeyCode.L);
        Game.Wait(0.1f);
        Assert.Equal(3, PlayerPrefs.GetInt("_emerald"));
        Game.Get<PanelButtonScript>("Panel_button").Toggle_panel();
        Game.Wait(1);
        Assert.True(Game.IsOpen("Panel_button"));

        Game.Bot.in_app_panel_toggle();
        Game.Wait(1);
        Assert.True(Game.IsOpen("Panel_InApp"));
        Assert.False(Game.IsOpen("Panel_button"));

        Game.Bot.in_app_panel_toggle();
        // The second in_app toggle and Escape are both issued before the wait. Afterwards the gem
        // shop is closed and the close panel is open.
        Input.PressKey(KeyCode.Escape);
        Game.Wait(1);
        Assert.False(Game.IsOpen("Panel_InApp"));
        Assert.True(Game.IsOpen("Panel_close"));

        // The tiger panel is opened before the close panel is dismissed and is expected to stay
        // open, so closing Panel_close leaves other panels alone.
        Game.Get<PanelTigerScript>("Panel_tiger").Toggle();
        Game.Get<PanelCloseScript>("Panel_close").close_panel();
        Game.Wait(1);
        Assert.True(Game.IsOpen("Panel_tiger"));
        Assert.False(Game.IsOpen("Panel_close"));
        // Closing Panel_screen removes its object, so GameObject.Find returns null for it.
        Game.Get<PanelScreenScript>("Panel_screen").close_panel();
        Assert.Null(GameObject.Find("Panel_screen"));
        Assert.Contains("Quit", Game.Output(Game.Get<PanelCloseScript>("Panel_close").close_GAME));
    }

    [Theory]
    [InlineData("Panel_potion")]
    [InlineData("Panel_NoMoney")]
    [InlineData("Panel_InApp")]
    public void Opening_a_panel_closes_the_open_one_and_a_second_tap_closes_it(string panel)
    {
        Game.Load();
        Game.Get<PanelButtonScript>("Panel_button").Toggle_panel();
        Game.Wait(1);
        // The three panels expose their toggles under different names, so the delegate is picked
        // per case.
        Action toggle = panel == "Panel_potion" ? Game.Get<PanelPotionScript>(panel).Toggle_panel
            : panel == "Panel_NoMoney" ? Game.Get<PanelNoMoneyScript>(panel).toggle : InApp.Toggle;
        toggle();
        Game.Wait(1);
        Assert.True(Game.IsOpen(panel));
        Assert.False(Game.IsOpen("Panel_button"));
        toggle();
        Game.Wait(1);
        Assert.False(Game.IsOpen(panel));
    }

    [Fact]
    public void Gem_shop_refuses_unpaid_purchases_and_gives_5_free_emeralds_once()
    {
        Game.Load("level", ("_emerald", 3));
        // A price label set before the shop opens is expected to read the same afterwards.
        InApp.all_label[1].text = "0.99";
        InApp.Toggle();
        Game.Wait(1);
        Assert.Equal("0.99", InApp.all_label[1].text);

        // Restart clears the store controller, so a paid pack only prints a message containing
        // 'not made' and leaves emeralds at 3.
        Assert.Contains("not made", Game.Output(InApp.buy_100));
        Assert.Equal(3, Game.Settings.emerald);

        // buy_50 is the free pack. The first call adds 5 (3 to 8) and starts a countdown shown as
        // 23h 59min 58s, and a second call adds nothing.
        InApp.buy_50();
        Assert.Equal(8, Game.Settings.emerald);
        Assert.Equal("23h 59min 58s", InApp.labelCollect.text);
        Assert.False(InApp.buttonCollect.activeSelf);
        Assert.False(InApp.freeEmeraldIcon.activeSelf);
        InApp.buy_50();
        Assert.Equal(8, Game.Settings.emerald);

        // With the icon destroyed, replaying OnLevelWasLoaded must print no exception, so the
        // shop's load handler must cope with the missing object.
        UnityEngine.Object.DestroyImmediate(InApp.freeEmeraldIcon);
        Assert.DoesNotContain("Exception", Game.Output(() => EngineLoop.SendAll("OnLevelWasLoaded", 1)));
    }

    [Fact]
    public void Free_emeralds_stay_taken_after_a_restart_and_come_back_after_a_day()
    {
        Game.Load();
        InApp.buy_50();
        Game.Restart();
        Assert.False(InApp.buttonCollect.activeSelf);
        Assert.False(InApp.freeEmeraldIcon.activeSelf);
        InApp.buy_50();
        Assert.Equal(5, Game.Settings.emerald);

        // Moving startCollect back 86400 seconds, one day, makes the free pack available again
        // after a restart. It then adds 5 (5 to 10).
        PlayerPrefs.SetInt("startCollect", PlayerPrefs.GetInt("startCollect") - 86400);
        Game.Restart();
        Assert.True(InApp.buttonCollect.activeSelf);
        Assert.True(InApp.freeEmeraldIcon.activeSelf);
        InApp.buy_50();
        Assert.Equal(10, Game.Settings.emerald);
    }

    [Theory]
    [InlineData(false, 0, 30)]
    [InlineData(true, 5, 25)]
    public void Fight_kub_opens_the_store_and_pays_once(bool fromGemShop, float delay, int reward)
    {
        Game.Load();
        PanelFightKubScript promo = Game.Get<PanelFightKubScript>("Panel_fight_kub");
        // The promo panel pays 30 at once. From the gem shop the reward is 25, and it arrives only
        // after a 5-second delay, which the first emerald check shows as 0.
        Action open = fromGemShop ? InApp.OpenFightKub : promo.OpenFightKub;
        Assert.Contains("fightkubmultiplayer", Game.Output(open));
        Assert.Equal(delay > 0 ? 0 : reward, Game.Settings.emerald);
        Game.Wait(delay + 0.1f);
        Assert.Equal(reward, Game.Settings.emerald);

        // Opening the store again from either place must not pay a second time.
        open();
        promo.OpenFightKub();
        Game.Wait(delay + 0.1f);
        Assert.Equal(reward, Game.Settings.emerald);
        Assert.Contains("lilkraken", Game.Output(promo.OpenDailyPanda));
    }

    [Fact]
    public void Score_shows_score_and_gold_adds_the_gold_and_shows_an_ad()
    {
        Game.Load("level", ("_gold", 10));
        PanelScoreScript score = Game.Get<PanelScoreScript>("Panel_score");
        // aff(120, 30) is expected to show the score, add 30 gold to the saved 10 for a total of
        // 40, and print the end-of-game ad message.
        string output = Game.Output(() => score.aff(120, 30));

        Assert.Equal("Score: 120", score.label_score.text);
        Assert.Equal("x30", score.label_gold.text);
        Assert.Equal(40, Game.Settings.gold);
        Assert.Contains("end-of-game ad", output);
    }

    [Theory]
    [InlineData(1f, 0f, 0f, 58f)]
    [InlineData(-1f, 0f, 0f, 60f)]
    [InlineData(0f, 100f, 120f, 50f)]
    [InlineData(0f, 100f, 300f, 10f)]
    [InlineData(0f, 100f, 20f, 60f)]
    public void Scroll_and_pinch_zoom_within_10_and_60(float scroll, float pinchFrom, float pinchTo, float fieldOfView)
    {
        // Cases: a scroll of 1 gives 58, and a scroll of -1 stays at 60, the upper limit. A pinch
        // moving the second touch from 100 to 120 gives 50, to 300 stops at 10, and to 20 stops at
        // 60.
        Game.Load();
        Input.Scroll(scroll);
        // The first touch stays at the origin and only the second moves, with deltaPosition set to
        // its change from pinchFrom to pinchTo.
        if (pinchFrom > 0)
            Input.SetTouches(new Touch(), new Touch { position = new Vector2(pinchTo, 0), deltaPosition = new Vector2(pinchTo - pinchFrom, 0) });
        // A single frame is run, so the camera reads the scroll and the touches once.
        EngineLoop.Frame(EngineLoop.FrameTime);
        Assert.Equal(fieldOfView, Camera.main.fieldOfView);
    }
}
