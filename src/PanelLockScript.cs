/*
 * Shows a locked-item popup with the item's icon and the day it unlocks, after closing every other
 * panel through PanelManagerScript.
 */
using UnityEngine;

public class PanelLockScript : MonoBehaviour
{
    public UILabel label_day;
    public UISprite sprite_img;
    public TweenScale tweenScale;
    public PanelLockScript.items_lock curr_item;
    private PanelManagerScript panelManager;

    private void Awake()
    {
        if (GameObject.Find("UI Root"))
        {
            this.panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// Needs panelManager, which Awake finds only when a "UI Root" object exists. Each enum value
    /// picks one icon, and the label joins localized string 0 with the day number.
    /// </summary>
    public void define_item(int day, PanelLockScript.items_lock item)
    {
        this.panelManager.CloseAll();
        this.tweenScale.PlayForward();
        if (item == PanelLockScript.items_lock.laser)
        {
            this.sprite_img.spriteName = "laser_icon";
        }
        else if (item == PanelLockScript.items_lock.griffoir)
        {
            this.sprite_img.spriteName = "icon_griffoir";
        }
        else if (item == PanelLockScript.items_lock.mirroir)
        {
            this.sprite_img.spriteName = "icon_mirror";
        }
        this.label_day.text = LanguageScript.get_string(0) + " " + day;
    }

    public enum items_lock
    {
        laser,
        griffoir,
        mirroir
    }
}
