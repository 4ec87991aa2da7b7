/*
 * Animates the day map. move_next_day places the kitten head marker above the day being left and
 * fades the map in. After a short wait it slides the marker to the new day, fades the map out and
 * opens the new-day panel through define_day. Marker positions come from the all_day transforms,
 * raised by 45 units. Visibility is tracked by the alpha tween's value, with the scale set to 0 or
 * 1 along with it.
 */
using System.Collections;
using UnityEngine;

public class PanelMapDayScript : MonoBehaviour
{
    public TweenPosition linear;
    public TweenPosition tweenJump;
    public PanelNewDayScript panelNewDay;
    public UISprite sprite_head;
    public Transform t_head;
    public Transform scrollViewTransform;
    public Transform[] all_day;  
    private TweenAlpha tweenAlpha;
    private GameSettingsScript settings;
    private Transform myTransform;
    private int curr_day = 1;

    private void Awake()
    {
        this.tweenAlpha = base.GetComponent<TweenAlpha>();
        this.settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        this.myTransform = base.transform;
    }

    private void Start()
    {

    }

    private void Update()
    {
    }

    public void move_next_day(int day)
    {
        // Later days sit further up the scroll view, so it is shifted to -303 past day 17 and to
        // -511 past day 27, where the second check overrides the first.
        if (day > 17)
        {
            this.scrollViewTransform.localPosition = new Vector3(0f,-303f,0f);
        }

        if (day > 27)
        {
            this.scrollViewTransform.localPosition = new Vector3(0f, -511f, 0f);
        }

        this.sprite_head.spriteName = "head_kitten_" + this.settings.my_kittens[GameSettingsScript.first_kitten.get_reference()];
        // curr_day is the day being left and all_day is zero-based, so day must be at least 2; for
        // day 5 the marker starts at all_day[3] and add_day moves it to all_day[4].
        this.curr_day = day - 1;
        Vector3 localPosition = this.all_day[this.curr_day - 1].transform.localPosition;
        localPosition = new Vector3(localPosition.x, localPosition.y + 45f, localPosition.z);
        this.linear.from = localPosition;
        this.linear.to = localPosition;
        this.linear.ResetToBeginning();
        this.linear.PlayForward();
        base.StartCoroutine(this.add_day());
        this.tweenJump.PlayForward();
    }

    public void Toggle()
    {
        // At full alpha the scale is zeroed as the fade-out starts; otherwise the scale is
        // restored first so the fade-in can be seen.
        if (this.tweenAlpha.value == 1f)
        {
            this.myTransform.localScale = new Vector3(0f, 0f, 0f);
        }
        else
        {
            this.myTransform.localScale = new Vector3(1f, 1f, 1f);
        }
        this.tweenAlpha.Toggle();
    }

    private IEnumerator add_day()
    {
        this.Toggle();
        yield return new WaitForSeconds(0.6f);
        // No move happens from the last day, and the new-day panel is not opened then.
        if (this.curr_day < PanelDayScript.MAX_DAY)
        {
            Vector3 tmp_from = this.all_day[this.curr_day - 1].transform.localPosition;
            Vector3 tmp_to = this.all_day[this.curr_day].transform.localPosition;
            tmp_from = new Vector3(tmp_from.x, tmp_from.y + 45f, tmp_from.z);
            tmp_to = new Vector3(tmp_to.x, tmp_to.y + 45f, tmp_to.z);
            Debug.Log(this.all_day[this.curr_day].transform.localPosition);
            this.linear.from = tmp_from;
            this.linear.to = tmp_to;
            this.linear.ResetToBeginning();
            this.linear.PlayForward();
            yield return new WaitForSeconds(4f);
            // Fades out only if the map is still shown, then waits for the fade before opening the
            // panel for the day just reached (curr_day + 1).
            if (this.tweenAlpha.value == 1f)
            {
                this.Toggle();
            }
            yield return new WaitForSeconds(0.6f);
            this.panelNewDay.define_day(this.curr_day + 1);
        }
        yield break;
    }

    public void Arrive()
    {
        // While the map is shown the jump replays; otherwise the jump stops and the head snaps to
        // the stored day's position, which is day 1 by default.
        if (this.tweenAlpha.value == 1f)
        {
            this.tweenJump.PlayForward();
        }
        else
        {
            this.tweenJump.enabled = false;
            int day = PlayerPrefs.GetInt("nbr_day", 1);
            Vector3 localPosition = this.all_day[day - 1].transform.localPosition;
            localPosition = new Vector3(localPosition.x, localPosition.y + 45f, localPosition.z);
            this.t_head.localPosition = localPosition;
        }
    }
}
