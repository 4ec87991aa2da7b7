/*
 * Closes every registered panel by reversing the scale tween of each one whose x scale is above
 * zero; unassigned entries are skipped and closed panels are left alone.
 */
using UnityEngine;

public class PanelManagerScript : MonoBehaviour
{
    public TweenScale[] allTween;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void CloseAll()
    {
        foreach (TweenScale tweenScale in this.allTween)
        {
            if (tweenScale)
            {
                if (tweenScale.transform.localScale.x > 0f)
                {
                    tweenScale.PlayReverse();
                }
            }
        }
    }
}
