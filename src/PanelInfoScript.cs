/*
 * Shows the selected kitten's stats as five sliders and tints an info sprite by the average of
 * four of them, with a pulsing button that speeds up as the average falls. When two kittens exist,
 * first_kitten and second_kitten switch the stats source and swap two position tweens. They also
 * show either the stored name or a text field for naming the second kitten, which name_second
 * copies into settings. Stats come from the KittenStatsScript held in stats, found through the
 * kitten tag when none is set.
 */
using UnityEngine;

public class PanelInfoScript : MonoBehaviour
{
    public UISlider[] all_slider;
    public GameObject multiple_kitten;
    public KittenStatsScript stats;
    public UISprite[] kittens_icon;
    public TweenPosition first_tween;
    public TweenPosition second_tween;
    public TweenScale tweenScale;
    public Color[] color_state;
    public UISprite spriteCatInfo;
    public TweenScale buttonScale;
    public UILabel labelFieldSecond;
    public GameObject fieldgo;
    public UILabel label_name;
    private GameSettingsScript settings;

    private void Awake()
    {
        this.settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        this.label_name.text = this.settings.nameFirstKitten;
    }

    private void Start()
    {
        // Head icon sprite names are built from the settings kitten entry indexed by each kitten's
        // reference.
        if (GenerateKittenScript.kitten_count == 2)
        {
            this.kittens_icon[0].spriteName = "head_kitten_" + this.settings.my_kittens[GenerateKittenScript.kitten_1_reference];
            this.kittens_icon[1].spriteName = "head_kitten_" + this.settings.my_kittens[GenerateKittenScript.kitten_2_reference];
            this.multiple_kitten.SetActive(true);
        }
        else
        {
            this.multiple_kitten.SetActive(false);
        }
        this.refresh();
    }

    /// <summary>
    /// Called once the name field is filled in; the field is hidden and the label shows the new
    /// name.
    /// </summary>
    public void name_second()
    {
        this.settings.nameSecondKitten = this.labelFieldSecond.text;
        this.fieldgo.SetActive(false);
        this.label_name.gameObject.SetActive(true);
        this.label_name.text = this.settings.nameSecondKitten;
    }

    public void first_kitten()
    {
        // Only an actual switch goes on, so the two tweens always toggle together and stay
        // opposite.
        if (this.stats != GenerateKittenScript.first_kitten.GetComponent<KittenStatsScript>())
        {
            this.stats = GenerateKittenScript.first_kitten.GetComponent<KittenStatsScript>();
            this.refresh_stats();
            this.first_tween.Toggle();
            this.second_tween.Toggle();
            this.label_name.text = this.settings.nameFirstKitten;
            if (this.fieldgo.activeInHierarchy)
            {
                this.label_name.gameObject.SetActive(true);
                this.fieldgo.SetActive(false);
            }
        }
    }

    public void second_kitten()
    {
        if (this.stats != GenerateKittenScript.second_kitten.GetComponent<KittenStatsScript>())
        {
            this.stats = GenerateKittenScript.second_kitten.GetComponent<KittenStatsScript>();
            this.refresh_stats();
            this.first_tween.Toggle();
            this.second_tween.Toggle();
            // An empty stored name means the second kitten has no name yet, so the text field
            // replaces the label.
            if (PlayerPrefs.GetString("_nameSecondKitten", string.Empty) == string.Empty)
            {
                this.label_name.gameObject.SetActive(false);
                this.fieldgo.SetActive(true);
            }
            else
            {
                this.label_name.text = this.settings.nameSecondKitten;
            }
        }
    }

    /// <summary>
    /// Unlike the two switch methods, this only reloads the stats and leaves the tweens and name as
    /// they are.
    /// </summary>
    public void KittenSelected(KittenControllerScript kittenControllerScript)
    {
        this.stats = kittenControllerScript.GetComponent<KittenStatsScript>();
        this.refresh_stats();
    }

    public void close()
    {
        this.tweenScale.Toggle();
    }

    public void refresh()
    {
        // Falls back to the first object tagged kitten when no kitten has been chosen yet.
        if (this.stats == null)
        {
            this.stats = GameObject.FindWithTag("kitten").GetComponent<KittenStatsScript>();
        }
        this.refresh_stats();
    }

    private void refresh_stats()
    {
        // Stats run on a 0 to 10000 scale and map to slider values of 0 to 1; for example
        // my_hunger 4500 shows 0.45, and anything under 0.01 (a stat below 100) is snapped to 0.
        this.all_slider[0].value = this.stats.my_mood / 10000f;
        this.all_slider[1].value = this.stats.my_hunger / 10000f;
        this.all_slider[2].value = this.stats.my_poop / 10000f;
        this.all_slider[3].value = this.stats.my_fur / 10000f;
        this.all_slider[4].value = this.stats.my_sleep / 10000f;
        if (this.all_slider[0].value < 0.01f)
        {
            this.all_slider[0].value = 0f;
        }
        if (this.all_slider[1].value < 0.01f)
        {
            this.all_slider[1].value = 0f;
        }
        if (this.all_slider[2].value < 0.01f)
        {
            this.all_slider[2].value = 0f;
        }
        if (this.all_slider[3].value < 0.01f)
        {
            this.all_slider[3].value = 0f;
        }
        if (this.all_slider[4].value < 0.01f)
        {
            this.all_slider[4].value = 0f;
        }
        this.Change_color();
    }

    private void Change_color()
    {
        // Integer average of mood, hunger, poop and fur, leaving sleep out; for example 8000,
        // 6000, 5000 and 3000 average 5500, which gives color_state[1] and a 0.8 s pulse. A
        // negative average matches no branch and keeps the previous color and pulse state.
        int average = (this.stats.my_mood + this.stats.my_hunger + this.stats.my_poop + this.stats.my_fur) / 4;
        // Resetting first makes a changed duration start from the beginning of the tween.
        this.buttonScale.ResetToBeginning();
        if (average >= 7000)
        {
            this.buttonScale.enabled = false;
            this.spriteCatInfo.color = this.color_state[0];
        }
        else if (average >= 5000)
        {
            this.buttonScale.enabled = true;
            this.buttonScale.duration = 0.8f;
            this.spriteCatInfo.color = this.color_state[1];
        }
        else if (average >= 3000)
        {
            this.buttonScale.enabled = true;
            this.buttonScale.duration = 0.5f;
            this.spriteCatInfo.color = this.color_state[2];
        }
        else if (average >= 0)
        {
            this.buttonScale.enabled = true;
            this.buttonScale.duration = 0.2f;
            this.spriteCatInfo.color = this.color_state[3];
        }
    }
}
