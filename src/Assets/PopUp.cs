/*
 * Sets a popup's text and destroys the object assigned to thisObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour
{
    public Text popText;
    public GameObject thisObject;

    public void newPopUp(string texto)
    {
        popText.text = texto;
    }

    public void destroyThis()
    {
        Destroy(thisObject);
    }
}
