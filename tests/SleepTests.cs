/*
 * Covers sleep. The kitten sleeps for six hours (21600 seconds) counted from a saved Unix start
 * time, and it can be woken early for emeralds through the price panel. Each wake moves the saved
 * day forward by one. Now gives timestamps in the same form the game saves, so a test can place a
 * sleep start in the past. Dreams launched from the sleep panel are free the first time and cost 2
 * emeralds after that.
 */
using System;
using UnityEngine;
using Xunit;

public class SleepTests
{
    static int Now => KittenStatsScript.ConvertToUnixTimestamp(DateTime.Now);

    static PanelSleepScript Sleep => Game.Get<PanelSleepScript>("Panel_sleep");

    [Fact]
    public void Kitten_sleeps_six_hours_and_wakes_for_7_emeralds_on_a_new_day()
    {
        Game.Load("level", ("_emerald", 8));

        Game.Bot.ask_pet_sleep();
        // The sleep panel is opened right after the request. One second later the kitten is still
        // going to sleep and the countdown reads one second under six hours.
        Game.Bot.kitten_panel_sleep();
        Game.Wait(1);
        Assert.Equal(KittenControllerScript.state.go_sleep, Game.Kitten.curr_state);
        Assert.True(Game.IsOpen("Panel_sleep"));
        Assert.Equal("5h 59min 59s", Sleep.labelTime.text);
        Game.Wait(1);
        Assert.Equal(KittenControllerScript.state.sleep, Game.Kitten.curr_state);
        Assert.True(Game.Bot.button_action[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("sleep0"));

        // Waking early costs 7: from 8 emeralds 1 remains, sleep0 returns to 0 and the day moves
        // from 1 to 2.
        Sleep.wake_up_kitten();
        Assert.Equal("7", Game.Get<PanelShowPriceScript>("Panel_show_price").price.text);
        Game.Get<PanelShowPriceScript>("Panel_show_price").pay();

        Assert.Equal(1, Game.Settings.emerald);
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
        Assert.Equal(0, PlayerPrefs.GetInt("sleep0"));
        Assert.Equal(2, PlayerPrefs.GetInt("nbr_day"));
        Assert.False(Game.Bot.button_action[1].activeSelf);
    }

    [Theory]
    [InlineData(21590, KittenControllerScript.state.sleep, 1)]
    [InlineData(21600, KittenControllerScript.state.master_on, 2)]
    public void A_kitten_saved_asleep_wakes_when_its_six_hours_are_over(int slept, KittenControllerScript.state state, int day)
    {
        // The sleep started slept seconds ago. At 21590, ten seconds remain and the kitten stays
        // asleep on day 1. At 21600 the time is up, so it wakes and day 2 is saved.
        Game.Load("level", ("sleep0", 1), ("sleep_start0", Now - slept));

        // The range allows one second of clock drift between computing Now and reading the
        // remaining time, and its lower bound is never below 0.
        Assert.InRange(Game.Kitten.time_to_sleep(), Math.Max(0, 21599 - slept), 21600 - slept);
        Assert.Equal(state, Game.Kitten.curr_state);
        // The default of 1 stands for a day that was never saved.
        Assert.Equal(day, PlayerPrefs.GetInt("nbr_day", 1));
    }

    [Theory]
    [InlineData("launch_running_game", "run")]
    [InlineData("launch_jump_snow", "jump_snow")]
    public void Each_new_dream_is_free_once_then_a_replay_costs_2(string dream, string scene)
    {
        Game.Load("level", ("_emerald", 3));
        Game.Bot.ask_pet_sleep();
        // Restart keeps the saved values. The dream notice is expected to read 2 before any dream
        // and 1 after one has been played.
        Game.Restart();
        Assert.Equal("2", Game.Get<NotifDreamScript>("Notif_dream").label.text);

        Game.Bot.kitten_panel_sleep();
        typeof(PanelSleepScript).GetMethod(dream).Invoke(Sleep, null);
        Assert.Equal(scene, Application.loadedLevelName);
        Game.Restart();
        Assert.Equal("1", Game.Get<NotifDreamScript>("Notif_dream").label.text);
        // The first play left emeralds at 3. The replay shows a price of 2 and leaves 1 after
        // paying.
        Assert.Equal(3, Game.Settings.emerald);

        Game.Bot.kitten_panel_sleep();
        typeof(PanelSleepScript).GetMethod(dream).Invoke(Sleep, null);
        Assert.Equal("2", Game.Get<PanelShowPriceScript>("Panel_show_price").price.text);
        Game.Get<PanelShowPriceScript>("Panel_show_price").pay();
        Assert.Equal(1, Game.Settings.emerald);
        Game.Wait(1);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Theory]
    [InlineData("wake_up_kitten", 6)]
    [InlineData("launch_running_game", 1)]
    public void Without_enough_emeralds_the_gem_shop_opens_and_nothing_is_taken(string tap, int emeralds)
    {
        // _game_0 set to 1 makes the running dream a paid replay. 6 emeralds is under the wake
        // price of 7, and 1 is under the dream price of 2.
        Game.Load("level", ("sleep0", 1), ("sleep_start0", Now), ("_game_0", 1), ("_emerald", emeralds));

        Game.Bot.kitten_panel_sleep();
        typeof(PanelSleepScript).GetMethod(tap).Invoke(Sleep, null);
        // Paying without enough emeralds is expected to close the price panel and open the gem
        // shop, leaving emeralds, sleep and scene unchanged.
        Game.Get<PanelShowPriceScript>("Panel_show_price").pay();
        Game.Wait(1);

        Assert.True(Game.IsOpen("Panel_InApp"));
        Assert.False(Game.IsOpen("Panel_show_price"));
        Assert.Equal(emeralds, Game.Settings.emerald);
        Assert.Equal(KittenControllerScript.state.sleep, Game.Kitten.curr_state);
        Assert.Equal("level", Application.loadedLevelName);
    }
}
