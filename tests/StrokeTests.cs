/*
 * Checks touch on the kitten and the reminders set at level start. Stroking plays a purr that
 * fades after release, and a touch elsewhere turns the head and saves hf_0. The notification
 * manager's pending list is read to check the reminders' due times and titles.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class StrokeTests
{
    [Fact]
    public void Stroking_purrs_louder_then_fades_and_a_floor_touch_turns_the_heads()
    {
        Game.Load();
        AudioSource purr = Game.Kitten.GetComponent<AudioSource>();

        // A touch at the origin strokes the kitten. Three seconds after release the volume is back
        // to 0 and hf_0 is still unset.
        Input.Press(0, 0);
        Game.Wait(1);
        Assert.True(purr.isPlaying);
        Assert.True(purr.volume > 0.2f);
        Input.Release();
        Game.Wait(3);
        Assert.Equal(0f, purr.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("hf_0"));

        Input.Press(50, 50);
        Game.Wait(0.1f);
        Assert.Equal(new Vector3(50, 50, 2.05f), Game.Kitten.GetComponent<MoveHeadKittenScript>().all_lookat[0].target);
        Assert.Equal(1, PlayerPrefs.GetInt("hf_0"));
    }

    [Theory]
    [InlineData(SystemLanguage.English, "Meow")]
    [InlineData(SystemLanguage.French, "Miaouuu")]
    [InlineData(SystemLanguage.Korean, "Nyaong !!")]
    public void Level_start_schedules_four_reminders_in_the_system_language(SystemLanguage language, string title)
    {
        // PlayerPrefs are cleared here directly because Load always restarts in English.
        PlayerPrefs.DeleteAll();
        Game.Restart("level", language);

        // Due times are rounded to hundredths of a day: six hours, one day, one week and three
        // weeks.
        Assert.Equal(new[] { 0.25, 1, 7, 21 }, NotificationManager.pending.Select(n => Math.Round((n.due - DateTime.Now).TotalDays, 2)));
        Assert.All(NotificationManager.pending, n => Assert.Equal(title, n.title));

        Game.Get<NotificationScript>("Notification").CancelAllNotifications();
        Assert.Empty(NotificationManager.pending);
    }

    [Fact]
    public void Reminders_turned_off_schedule_none()
    {
        // notif saved as 0 leaves the pending list empty.
        Game.Load("level", ("notif", 0));
        Assert.Empty(NotificationManager.pending);
    }

    [Theory]
    [InlineData(0, false, 0)]
    [InlineData(1, true, 5)]
    [InlineData(2, false, 0)]
    public void An_earned_achievement_pays_5_emeralds_once(int saved, bool button, int paid)
    {
        // hf_0 values: 0 is unearned, 1 is earned and unpaid, 2 is paid. take_money is called
        // twice to show that only the value 1 pays 5 and then becomes 2.
        Game.Load("level", ("hf_0", saved));
        HFScript achievements = Game.Get<HFScript>("Panel_HF");
        Assert.Equal(button, achievements.all_hf[0].button_take.activeSelf);

        achievements.take_money(0);
        achievements.take_money(0);

        Assert.Equal(paid, Game.Settings.emerald);
        Assert.Equal(saved == 0 ? 0 : 2, PlayerPrefs.GetInt("hf_0"));
        Assert.Equal(saved != 0, achievements.all_hf[0].valid.activeSelf);
        Assert.False(achievements.all_hf[0].button_take.activeSelf);
    }
}
