/*
 * Runs the in-app store panel: it opens and closes the panel's scale tween, fills price labels
 * from the purchasing controller, and passes buy buttons to the Purchaser. It also gives a free
 * emerald reward that is gated by a countdown. The countdown state is kept in PlayerPrefs as a
 * start time, counted in seconds from a fixed UTC instant, plus a flag key, so it survives
 * restarts. Awake reads this state and FreeEmerald writes it. The remove_one_sec coroutine,
 * restarted from FixedUpdate after each run finishes, polls it once a second to re-enable the
 * collect button.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using CompleteProject;

public class PanelInAppScript : MonoBehaviour
{
    /// <summary>
    /// The store flags are static, so every instance and every scene sees the same selection; the
    /// buy methods do nothing when amazon is set.
    /// </summary>
    public static bool google = true;
    public static bool amazon;
    public static bool apple;
    public UILabel[] all_label;
    public Purchaser purchaser;
    /// <summary>
    /// Cooldown in seconds between free collects; format_time shows it as 23 h 59 min 58 s (86398 /
    /// 3600 = 23 with 3598 left, which gives 59 min and 58 s).
    /// </summary>
    private int timeCollect = 86398;
    public GameObject buttonCollect;
    public UILabel labelCollect;
    public GameObject freeEmeraldIcon;
    private GameObject goLabel;
    private TweenScale tweenScale;
    private GameSettingsScript settings;
    private string language;
    private PanelManagerScript panelManager;
    private int TimeSec;
    /// <summary>
    /// Seconds from the reference instant to the moment the last free reward was taken; PlayerPrefs
    /// returns 0 on first run, which makes time_to_collect hugely negative so the reward is
    /// offered.
    /// </summary>
    private int startCollect;
    /// <summary>
    /// Guards FixedUpdate so that only one remove_one_sec run is in its one-second wait at a time.
    /// </summary>
    private bool canRemoveSec = true;
    private bool canGetEmerald;
    private value sav_value;

    private void Awake()
    {
        this.settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        this.tweenScale = base.GetComponent<TweenScale>();
        this.language = Application.systemLanguage.ToString();
        if (GameObject.Find("UI Root"))
        {
            this.panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
        }
        this.startCollect = PlayerPrefs.GetInt("startCollect", 0);
        this.goLabel = this.labelCollect.gameObject;
        // The reward is offered when the stored flag key is 1 (its default, so also on first run)
        // or when the cooldown has passed; otherwise the countdown label is shown instead of the
        // button.
        if (PlayerPrefs.GetInt("xJkDevice", 1) == 1 || this.time_to_collect() < 0)
        {
            this.canGetEmerald = true;
            this.buttonCollect.SetActive(true);
            this.goLabel.SetActive(false);
        }
        else
        {
            this.buttonCollect.SetActive(false);
            this.canGetEmerald = false;
            this.goLabel.SetActive(true);
        }
    }

    private void Start()
    {
        if (amazon)
        {
        }
        else if (google)
        {
        }
        // The icon is optional, so it is only toggled when assigned, and it mirrors the
        // canGetEmerald value set in Awake.
        if (this.freeEmeraldIcon)
        {
            if (this.canGetEmerald)
            {
                this.freeEmeraldIcon.SetActive(true);
            }
            else
            {
                this.freeEmeraldIcon.SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
        if (amazon)
        {
        }
        else if (google)
        {
        }
    }

    private void OnLevelWasLoaded(int level)
    {
        print("#LEVEL WAS LOADED#");
        // Only scene index 1 updates the icon.
        if (level == 1)
        {
            if (this.freeEmeraldIcon == null)
            {
                // After a level load the serialized reference may be gone, so the icon is found
                // again by name; with no object of that name there is no icon to update.
                this.freeEmeraldIcon = GameObject.Find("FreeEmeraldIcon");
            }
            if (this.freeEmeraldIcon && this.canGetEmerald)
            {
                this.freeEmeraldIcon.SetActive(true);
            }
            else if (this.freeEmeraldIcon)
            {
                this.freeEmeraldIcon.SetActive(false);
            }
        }
    }

    public void OpenFightKub()
    {
        // The 25-emerald bonus is given once: the PlayerPrefs flag is set right away, and
        // LateRewards is scheduled five seconds later through Invoke while the store page opens.
        if (PlayerPrefs.GetInt("FKPromo", 0) == 0)
        {
            base.Invoke("LateRewards", 5f);
            PlayerPrefs.SetInt("FKPromo", 1);
        }
        Application.OpenURL("market://details?id=com.velvador.fightkubmultiplayer&referrer=utm_source%3Ddailykitten%26utm_campaign%3DDdailykitten");
    }

    public void LateRewards()
    {
        this.settings.emerald += 25;
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        if (this.canRemoveSec)
        {
            // This runs on every physics step, but canRemoveSec stays false during the coroutine's
            // wait, so a new run starts about once a second.
            base.StartCoroutine("remove_one_sec");
        }
    }

    public void Toggle()
    {
        // The panel counts as open while its x scale is above zero; other panels close first, then
        // this one tweens the opposite way, and prices are refreshed only when opening.
        bool isOpen = false;
        if (this.tweenScale.transform.localScale.x > 0f)
        {
            isOpen = true;
        }
        if (this.panelManager)
        {
            this.panelManager.CloseAll();
        }
        if (isOpen)
        {
            this.tweenScale.PlayReverse();
        }
        else
        {
            this.tweenScale.PlayForward();
            this.RefreshPrice();
        }
        // Button state is recomputed on each toggle; here a remaining time of exactly 0 already
        // counts as ready.
        this.TimeSec = this.time_to_collect();
        if (this.TimeSec <= 0)
        {
            this.canGetEmerald = true;
            this.buttonCollect.SetActive(true);
        }
        else
        {
            this.canGetEmerald = false;
            this.buttonCollect.SetActive(false);
        }
    }

    public void RefreshPrice()
    {
        // The static store controller is null until the store is initialised; in that case the
        // labels keep their current text. Labels 1 to 4 must exist, label 5 is optional for the
        // promo product, and index 0 is not written.
        IStoreController controller = CompleteProject.Purchaser.m_StoreController;
        if (controller != null)
        {
            this.all_label[1].text = controller.products.WithID("100_emerald").metadata.localizedPriceString;
            this.all_label[2].text = controller.products.WithID("200_emerald").metadata.localizedPriceString;
            this.all_label[3].text = controller.products.WithID("500_emerald").metadata.localizedPriceString;
            this.all_label[4].text = controller.products.WithID("1000_emerald").metadata.localizedPriceString;
            if (this.all_label[5] != null)
            {
                this.all_label[5].text = controller.products.WithID("promo_200").metadata.localizedPriceString;
            }
        }
        else
        {
        }
    }

    public void buy_promo()
    {
        if (google)
        {
            purchaser.BuyConsumable("promo_200");
        }
    }

    public void buy_50()
    {
        if (amazon)
        {
        }
        else
        {
            this.FreeEmerald();
        }
    }

    public void FreeEmerald()
    {
        // Stamps the current time as the new start, so time_to_collect returns 86398 right after.
        // It stores that start with the flag key set to 0 so a restart keeps the cooldown, then
        // grants 5 emeralds and swaps the button for the countdown label.
        if (this.canGetEmerald)
        {
            PlayerPrefs.SetInt("xJkDevice", 0);
            DateTime epoch = new DateTime(2000, 1, 1, 8, 0, 0, DateTimeKind.Utc);
            this.startCollect = (int)(DateTime.UtcNow - epoch).TotalSeconds;
            PlayerPrefs.SetInt("startCollect", this.startCollect);
            this.TimeSec = this.time_to_collect();
            this.format_time();
            this.canGetEmerald = false;
            this.buttonCollect.SetActive(false);
            this.settings.emerald += 5;
            if (this.freeEmeraldIcon)
            {
                this.freeEmeraldIcon.SetActive(false);
            }
            this.goLabel.SetActive(true);
        }
    }

    private IEnumerator remove_one_sec()
    {
        if (this.canGetEmerald)
        {
            yield return null;
        }
        // Cleared before the one-second wait so that FixedUpdate starts no other run in the
        // meantime.
        this.canRemoveSec = false;
        yield return new WaitForSeconds(1f);
        this.TimeSec = this.time_to_collect();
        // Once the cooldown has passed, the time is clamped to 0 for display and the flag key is
        // set to 1 so that Awake offers the reward after a restart.
        if (this.TimeSec < 0)
        {
            if (this.freeEmeraldIcon)
            {
                this.freeEmeraldIcon.SetActive(true);
            }
            this.TimeSec = 0;
            this.canGetEmerald = true;
            PlayerPrefs.SetInt("xJkDevice", 1);
            this.buttonCollect.SetActive(true);
            this.goLabel.SetActive(false);
        }
        this.format_time();
        this.canRemoveSec = true;
        yield break;
    }

    /// <summary>
    /// Hours and minutes are left out when zero, while seconds always appear, each followed by
    /// localized strings 143, 144 and 145; for example TimeSec 3725 gives 1, 2 and 5 (3725 / 3600 =
    /// 1, 125 / 60 = 2, 3725 % 60 = 5).
    /// </summary>
    private void format_time()
    {
        string text = string.Empty;
        int h = this.TimeSec / 3600;
        int min = (this.TimeSec % 3600) / 60;
        int sec = this.TimeSec % 60;
        if (h > 0)
        {
            text = text + h + LanguageScript.get_string(143) + " ";
        }
        if (min > 0)
        {
            text = text + min + LanguageScript.get_string(144) + " ";
        }
        text = text + sec + LanguageScript.get_string(145);

        this.labelCollect.text = text;
    }

    /// <summary>
    /// Remaining cooldown is timeCollect minus the seconds elapsed since startCollect, and it goes
    /// negative once the cooldown has passed; for example startCollect 1000 and now 90000 give
    /// 86398 - 89000 = -2602.
    /// </summary>
    public int time_to_collect()
    {
        DateTime epoch = new DateTime(2000, 1, 1, 8, 0, 0, DateTimeKind.Utc);
        int now = (int)(DateTime.UtcNow - epoch).TotalSeconds;
        return this.timeCollect - (now - this.startCollect);
    }

    /// <summary>
    /// Each buy method passes a product ID to the Purchaser, which must be assigned in the
    /// inspector.
    /// </summary>
    public void buy_100()
    {
        if (amazon)
        {
        }
        else
        {
            purchaser.BuyConsumable("100_emerald");
        }
    }

    public void buy_no_ads()
    {
        purchaser.BuyConsumable("no_ads");
    }

    public void buy_200()
    {
        if (amazon)
        {
        }
        else
        {
            purchaser.BuyConsumable("200_emerald");
        }
    }

    public void buy_500()
    {
        if (amazon)
        {
        }
        else
        {
            purchaser.BuyConsumable("500_emerald");
        }
    }

    public void buy_1000()
    {
        if (amazon)
        {
        }
        else
        {
            purchaser.BuyConsumable("1000_emerald");
        }
    }

    public void buy_2000()
    {
        if (amazon)
        {
        }
        else
        {
            purchaser.BuyConsumable("1000_emerald");
        }
    }

    public void buy_500_gold()
    {
        if (amazon)
        {
        }
    }

    public void buy_1000_gold()
    {
        if (amazon)
        {
        }
    }

    public void buy_2000_gold()
    {
        if (amazon)
        {
        }
    }

    public void buy_5000_gold()
    {
        if (amazon)
        {
        }
    }

    private void OnEnable()
    {
    }

    public enum value
    {
        emerald_50,
        emerald_100,
        emerald_200,
        emerald_500,
        emerald_1000,
        emerald_2000,
    }
}
