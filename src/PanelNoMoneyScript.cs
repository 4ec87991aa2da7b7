/*
 * Opens the not-enough-money panel, the in-app panel, or both, after closing all other panels, and
 * refreshes in-app prices each time. The three methods differ only in which scale tweens they
 * toggle, and each toggles only when this panel's own x scale is zero. panelInApp is found by
 * object name in Awake and is used by every method.
 */
using UnityEngine;

public class PanelNoMoneyScript : MonoBehaviour
{
    public TweenScale tweenScaleInApp;
    private PanelInAppScript panelInApp;
    private TweenScale tweenScale;
    private PanelManagerScript panelManager;

    private void Awake()
    {
        this.tweenScale = base.GetComponent<TweenScale>();
        if (GameObject.Find("UI Root"))
        {
            this.panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
        }
        if (GameObject.Find("Panel_InApp"))
        {

            this.panelInApp = GameObject.Find("Panel_InApp").GetComponent<PanelInAppScript>();
        }
    }

    public void toggle()
    {
        bool isOpen = false;
        if (base.transform.localScale.x > 0f)
        {
            isOpen = true;
        }
        if (this.panelManager)
        {
            this.panelManager.CloseAll();
        }
        if (!isOpen)
        {
            this.tweenScale.Toggle();
        }
        this.panelInApp.RefreshPrice();
    }

    public void toggle_inapp()
    {
        bool isOpen = false;
        if (base.transform.localScale.x > 0f)
        {
            isOpen = true;
        }
        if (this.panelManager)
        {
            this.panelManager.CloseAll();
        }
        // The in-app panel's own scale is not checked; its tween toggles together with this
        // panel's whenever this panel was closed.
        if (!isOpen)
        {
            this.tweenScale.Toggle();
            this.tweenScaleInApp.Toggle();
        }
        this.panelInApp.RefreshPrice();
    }

    public void toggle_inapponly()
    {
        bool isOpen = false;
        if (base.transform.localScale.x > 0f)
        {
            isOpen = true;
        }
        if (this.panelManager)
        {
            this.panelManager.CloseAll();
        }
        // Whether the in-app tween toggles depends on this panel's scale, not on the in-app
        // panel's scale.
        if (!isOpen)
        {
            this.tweenScaleInApp.Toggle();
        }
        this.panelInApp.RefreshPrice();
    }
}
