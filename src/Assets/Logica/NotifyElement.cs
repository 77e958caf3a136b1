/*
 * Sets up one notification entry with its text, button states, optional icon, background color and
 * an action code with a link. The go button opens the link when the code is 1, and dismiss removes
 * the entry.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NotifyElement : MonoBehaviour
{
    public Text notifyText;
    public Button close, go;
    public Image notifyIcon, notifyBackground;

    private int goAction;
    private string link;


    public void newNotifyElement(string text, bool goActive, bool closeActive, Sprite icon, Color32 backGroundColor, int goAction, string link)
    {
        notifyText.text = text;

        go.interactable = goActive;
        close.interactable = closeActive;

        if(icon != null)
        {
            notifyIcon.sprite = icon;
        }

        // Color32 is a value type, so this check passes for any argument and the color is always
        // applied.
        if(!backGroundColor.Equals(null))
        {
            notifyBackground.color = backGroundColor;
        }

        this.goAction = goAction;
        this.link = link;
    }

    public void dismissElement()
    {
        Destroy(gameObject);
    }

    public void goElement()
    {
        // Only code 1 does anything, and any other code leaves the go button with no effect.
        switch(goAction)
        {
            case 1:
                Application.OpenURL(link);
                break;
        }
    }
}
