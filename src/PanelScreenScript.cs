/*
 * Closing hides the linked plane object and then deactivates this panel's object through
 * NGUITools.
 */
using UnityEngine;

public class PanelScreenScript : MonoBehaviour
{
    public GameObject go_plane;

    public void close_panel()
    {
        this.go_plane.SetActive(false);
        NGUITools.SetActive(base.gameObject, false);
    }


}
