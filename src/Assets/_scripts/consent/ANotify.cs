/*
 * Holds references to a button and a text for a notification component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ANotify : MonoBehaviour
{
    public Button button;
    public Text text;

    public void newNotification()
    {
    }
}
