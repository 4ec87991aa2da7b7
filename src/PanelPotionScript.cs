/*
 * Spends emeralds on potions for the selected kitten: wake up, fill all stats, or a one-hour
 * stay-awake. Each potion costs 7 emeralds through Check_emerald, which opens the in-app panel
 * through PanelBotScript when the balance is short. The stay-awake start is saved in PlayerPrefs
 * as a Unix timestamp, and Start clears the static no_sleep flag once more than an hour has
 * passed.
 */
using System;
using UnityEngine;

public class PanelPotionScript : MonoBehaviour
{
    public PanelManagerScript panelManager;
    private TweenScale tweenScale;
    private GameSettingsScript settings;
    private PanelBotScript panelBot;
    public KittenControllerScript kitten_selected;
    private static bool invu_sleep;
    private int save_time;

    private void Awake()
    {
        this.settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        this.tweenScale = base.GetComponent<TweenScale>();
        this.panelBot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
        // A stored value of -1 means no stay-awake potion is running.
        this.save_time = PlayerPrefs.GetInt("potion_1hour", -1);
    }

    private void Start()
    {
        this.Check_time_no_sleep();
    }

    private void Update()
    {
    }

    public void Toggle_panel()
    {
        bool isOpen = false;
        if (this.tweenScale.transform.localScale.x > 0f)
        {
            isOpen = true;
        }
        this.panelManager.CloseAll();
        if (!isOpen)
        {
            this.tweenScale.Toggle();
        }
    }

    public void Use_wake_up()
    {
        this.Define_last_kitten();
        if (this.Check_emerald())
        {
            this.kitten_selected.wake_up();
        }
    }

    public void KittenSelected(KittenControllerScript kitten_clic)
    {
        this.kitten_selected = kitten_clic;
    }

    public void Use_full_stats()
    {
        if (this.Check_emerald())
        {
            // Emeralds are charged before the kitten is resolved, then each of the five stats
            // rises by 10000.
            this.Define_last_kitten();
            KittenStatsScript stats = this.kitten_selected.GetComponent<KittenStatsScript>();
            stats.my_hunger += 10000;
            stats.my_mood += 10000;
            stats.my_fur += 10000;
            stats.my_sleep += 10000;
            stats.my_poop += 10000;
        }
    }

    private void Define_last_kitten()
    {
        if (this.kitten_selected == null)
        {
            this.kitten_selected = GameObject.FindWithTag("kitten").GetComponent<KittenControllerScript>();
        }
    }

    public void Use_stay_awake()
    {
        if (this.Check_emerald())
        {
            this.save_time = KittenStatsScript.ConvertToUnixTimestamp(DateTime.Now);
            PlayerPrefs.SetInt("potion_1hour", this.save_time);
            KittenStatsScript.no_sleep = true;
        }
    }

    private void Check_time_no_sleep()
    {

        // Checked only in Start, so no_sleep is not cleared during a session; with save_time at -1
        // the difference is the whole timestamp, far above 3600, so the flag is cleared and the
        // key is rewritten to -1.
        if (KittenStatsScript.ConvertToUnixTimestamp(DateTime.Now) - this.save_time > 3600)
        {
            KittenStatsScript.no_sleep = false;
            PlayerPrefs.SetInt("potion_1hour", -1);
            this.save_time = -1;
        }
    }

    private bool Check_emerald()
    {
        // Charges 7 only when at least 7 are held; for example 10 leaves 3, while 6 charges
        // nothing and opens the in-app panel.
        if (this.settings.emerald >= 7)
        {
            this.settings.emerald -= 7;
            return true;
        }
        this.panelBot.in_app_panel_toggle();
        return false;
    }
}
