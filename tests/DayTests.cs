/*
 * Checks the day cycle and the scene buttons. add_day on Panel_day advances the saved nbr_day and
 * the top label at once. After six seconds of simulated time the new-day panel opens with the
 * day's gold and items. The theories place the saved day just before a threshold (the day 3
 * rating, the day 4 tiger, the day 10 achievement and the cap at 40) and read the results back
 * from PlayerPrefs and panel scales.
 */
using UnityEngine;
using Xunit;

public class DayTests
{
    static PanelDayScript Day => Game.Get<PanelDayScript>("Panel_day");

    [Fact]
    public void New_day_shows_the_day_pays_gold_and_lists_its_items()
    {
        Game.Load("level", ("nbr_day", 4));
        // From a saved day 4, one add_day gives day 5 at once. The new-day panel appears only
        // after the wait below.
        Day.add_day();
        Assert.Equal("Day 5", Day.label_top.text);
        Assert.Equal(5, PlayerPrefs.GetInt("nbr_day"));

        Game.Wait(6);
        PanelNewDayScript newDay = Game.Get<PanelNewDayScript>("Panel_new_day");
        Assert.True(Game.IsOpen("Panel_new_day"));
        Assert.Equal("Day 5", newDay.label_day.text);
        // Load cleared any saved gold, so the settings total of 150 matches the +150 shown on the
        // panel.
        Assert.Equal("+150", newDay.label_gold.text);
        Assert.Equal(150, Game.Settings.gold);
        Assert.Equal("neck_002", newDay.all_items_sprite[2].spriteName);

        newDay.close_panel();
        Game.Wait(1);
        Assert.False(Game.IsOpen("Panel_new_day"));
    }

    [Theory]
    [InlineData(3, 0, true, false)]
    [InlineData(4, 0, false, true)]
    [InlineData(4, 1, false, false)]
    public void Closing_the_new_day_asks_a_rate_on_day_3_and_shows_the_tiger_once(int day, int tigerSeen, bool rate, bool tiger)
    {
        // The saved day is one less than the day under test because add_day adds one. tiger_panel
        // saved as 1 stands for a tiger already seen.
        Game.Load("level", ("nbr_day", day - 1), ("tiger_panel", tigerSeen));
        Day.add_day();
        Game.Wait(6);
        PanelNewDayScript newDay = Game.Get<PanelNewDayScript>("Panel_new_day");
        newDay.close_panel();
        Game.Wait(1);

        Assert.Equal(rate, newDay.tweenScalePanelRate.transform.localScale.x > 0);
        Assert.Equal(tiger, Game.IsOpen("Panel_tiger"));
        // tiger_panel ends as 1 from day 4 on, whether or not it was already set, and stays 0 on
        // day 3.
        Assert.Equal(day >= 4 ? 1 : 0, PlayerPrefs.GetInt("tiger_panel"));
    }

    [Theory]
    [InlineData(8, 9, 0)]
    [InlineData(9, 10, 1)]
    [InlineData(39, 40, 0)]
    [InlineData(40, 40, 0)]
    public void Day_counter_earns_the_day_achievement_at_10_and_stops_at_40(int from, int to, int achievement)
    {
        // Example: from 39 the counter reaches 40, and from 40 it stays at 40 with no new-day
        // panel. hf_1 becomes 1 only on reaching day 10.
        Game.Load("level", ("nbr_day", from));
        Day.add_day();
        Game.Wait(6);

        Assert.Equal(to, PlayerPrefs.GetInt("nbr_day"));
        Assert.Equal("Day " + to, Day.label_top.text);
        Assert.Equal(achievement, PlayerPrefs.GetInt("hf_1"));
        // The mirror lock icon stays active below day 10, matching the mirror test in
        // CareRuleTests.
        Assert.Equal(to < 10, Day.mirror_activate.lock_icon.activeSelf);
        Assert.Equal(from < 40, Game.IsOpen("Panel_new_day"));
    }

    [Theory]
    [InlineData("launch_shop", "shop", 1)]
    [InlineData("launch_shop_kitten", "shop_kitten", 2)]
    [InlineData("launch_shop_new", "shop_new", 1)]
    [InlineData("launch_shop_items", "shop_items", -1)]
    [InlineData("launch_bathroom", "bathroom", -1)]
    [InlineData("launch_slot_machine", "slot_machine_level_new", -1)]
    public void Scene_buttons_fade_then_load_their_scene_once(string button, string scene, int task)
    {
        Game.Load();
        string output = Game.Output(() =>
        {
            // The button is invoked twice to check that a double tap loads the scene once. The
            // check after half a second shows the scene is still level while the fade runs.
            typeof(PanelBotScript).GetMethod(button).Invoke(Game.Bot, null);
            typeof(PanelBotScript).GetMethod(button).Invoke(Game.Bot, null);
            Game.Wait(0.5f);
            Assert.Equal("level", Application.loadedLevelName);
            Game.Wait(0.5f);
        });

        Assert.Equal(scene, Application.loadedLevelName);
        // Exactly one LoadLevel line for the target scene must appear in the captured output.
        Assert.Single(output.Split('\n'), line => line.Trim() == "LoadLevel " + scene);
        // A task of -1 marks a button that sets no task key.
        if (task >= 0)
            Assert.Equal(1, PlayerPrefs.GetInt("task_" + task));
    }

    [Fact]
    public void Escape_in_the_shop_goes_back_home()
    {
        Game.Load("shop");
        // Escape in the shop waits the same half second before returning to level.
        Input.PressKey(KeyCode.Escape);
        Game.Wait(0.5f);
        Assert.Equal("shop", Application.loadedLevelName);
        Game.Wait(0.5f);
        Assert.Equal("level", Application.loadedLevelName);
    }

    [Fact]
    public void Stars_count_the_tasks_done()
    {
        // Day 10 unlocks the mirror, and 100 gold pays for the hat at price 100. Mirror, shop and
        // purchase together take the count from 0/5 to 3/5.
        Game.Load("level", ("nbr_day", 10), ("_gold", 100));
        Assert.Equal("0/5", Game.Bot.count_stars.label.text);
        Game.Bot.ask_pet_mirror();
        Game.Bot.launch_shop();
        Game.Wait(1);
        PanelShopScript shop = Game.Get<PanelShopScript>("Panel_shop");
        shop.last_reference_and_price(6, 100, false);
        shop.buy();
        shop.go_back_home();
        Game.Wait(1);

        Assert.Equal("3/5", Game.Bot.count_stars.label.text);
    }
}
