/*
 * Tests the kitten's five stats, each kept between 0 and 10000. The info panel shows them as
 * slider fractions and colours its button by their average, and potions cost 7 emeralds. Elapsed
 * time lowers the stats, including time the game was closed as saved in _stats_time0.
 */
using System;
using UnityEngine;
using Xunit;

public class StatsTests
{
    static KittenStatsScript Stats => Game.Kitten.GetComponent<KittenStatsScript>();

    static PanelInfoScript Info => Game.Get<PanelInfoScript>("Panel_info");

    [Fact]
    public void Stats_panel_shows_five_bars_and_names_the_second_kitten()
    {
        Game.Load("level", ("_kitten_count", 2));
        Stats.my_mood = 8000;
        Stats.my_hunger = 6000;
        Stats.my_poop = 4000;
        Stats.my_fur = 2000;
        Stats.my_sleep = 5000;
        Info.refresh();
        // Each slider is its stat divided by 10000; for example, mood 8000 gives 0.8.
        Assert.Equal(new[] { 0.8f, 0.6f, 0.4f, 0.2f, 0.5f }, Array.ConvertAll(Info.all_slider, s => s.value));
        Assert.True(Info.multiple_kitten.activeSelf);

        Info.second_kitten();
        Assert.True(Info.fieldgo.activeSelf);
        Info.labelFieldSecond.text = "Tom";
        Info.name_second();
        Assert.Equal("Tom", Info.label_name.text);
        // After switching to the second kitten, the first slider reads 1 to two decimals rather
        // than the first kitten's 0.8.
        Assert.Equal(1f, Info.all_slider[0].value, 2);

        Game.Restart();
        Info.second_kitten();
        Assert.Equal("Tom", Info.label_name.text);
    }

    [Theory]
    [InlineData(7000, 0, false, 1f)]
    [InlineData(5000, 1, true, 0.8f)]
    [InlineData(3000, 2, true, 0.5f)]
    [InlineData(2999, 3, true, 0.2f)]
    public void Stats_button_colour_and_pulse_follow_the_average(int average, int colour, bool pulse, float duration)
    {
        // Thresholds from the cases: 7000 gives colour 0 with no pulse, 5000 gives colour 1 with a
        // 0.8 pulse, 3000 gives colour 2 at 0.5, and 2999 gives colour 3 at 0.2.
        Game.Load();
        Stats.my_mood = Stats.my_hunger = Stats.my_poop = Stats.my_fur = average;
        Stats.my_sleep = 0;
        Info.refresh();
        Assert.Equal(Info.color_state[colour], Info.spriteCatInfo.color);
        Assert.Equal(pulse, Info.buttonScale.enabled);
        Assert.Equal(duration, Info.buttonScale.duration);
    }

    [Fact]
    public void Potions_cost_7_emeralds_wake_up_and_fill_stats_or_open_the_gem_shop()
    {
        Game.Load("level", ("_emerald", 15));
        PanelPotionScript potion = Game.Get<PanelPotionScript>("Panel_potion");
        Game.Bot.ask_pet_sleep();
        // Three seconds let the kitten fall asleep before the wake potion, which also moves the
        // day to 2.
        Game.Wait(3);
        potion.Use_wake_up();
        Assert.Equal(KittenControllerScript.state.master_on, Game.Kitten.curr_state);
        Assert.Equal(2, PlayerPrefs.GetInt("nbr_day"));

        Stats.my_hunger = 1000;
        // Full stats adds 10000 (1000 to 11000). The 15 emeralds fall to 1 after two potions at 7
        // each.
        potion.Use_full_stats();
        Assert.Equal(11000, Stats.my_hunger);
        Assert.Equal(1, Game.Settings.emerald);

        // With 1 emerald the stay-awake potion is refused: no_sleep stays false and the gem shop
        // opens. The wait also brings hunger back within the 10000 limit.
        potion.Use_stay_awake();
        Game.Wait(1);
        Assert.False(KittenStatsScript.no_sleep);
        Assert.Equal(1, Game.Settings.emerald);
        Assert.True(Game.IsOpen("Panel_InApp"));
        Assert.Equal(10000, Stats.my_hunger);
    }

    [Theory]
    [InlineData(false, 0, 9989, 9989)]
    [InlineData(true, 0, 9989, 10000)]
    [InlineData(false, 8640, 8989, 8989)]
    public void Stats_fall_10000_a_day_but_sleep_not_under_the_stay_awake_potion(bool potion, int closedSeconds, int mood, int sleep)
    {
        // A closedSeconds of 0 saves -1, so no closed time is counted. 8640 seconds is a tenth of
        // a day and lowers each stat by 1000 more.
        int closedAt = KittenStatsScript.ConvertToUnixTimestamp(DateTime.Now) - closedSeconds;
        Game.Load("level", ("_emerald", 7), ("_stats_time0", closedSeconds > 0 ? closedAt : -1));
        if (potion)
            Game.Get<PanelPotionScript>("Panel_potion").Use_stay_awake();
        // 100 seconds at 10000 a day lowers each stat by 11, to 9989. Under the stay-awake potion,
        // sleep stays at 10000.
        Game.Wait(100);
        Assert.Equal(mood, Stats.my_mood);
        Assert.Equal(sleep, Stats.my_sleep);
    }

    [Theory]
    [InlineData(25000, 10000)]
    [InlineData(-50, 0)]
    public void Stats_are_kept_within_0_and_10000(int set, int kept)
    {
        Game.Load();
        Stats.my_fur = set;
        // One frame is expected to bring a stat set out of range back within 0 and 10000.
        EngineLoop.Frame(EngineLoop.FrameTime);
        Assert.Equal(kept, Stats.my_fur);
    }
}
