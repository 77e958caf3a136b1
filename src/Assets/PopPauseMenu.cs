/*
 * Shows a pause message and either closes only itself, to resume, or also destroys the experiment
 * object it was given.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopPauseMenu : MonoBehaviour
{
    public Text mensaje;
    private GameObject toDestroy;

    public void closeAll()
    {
        Destroy(toDestroy);
        Destroy(this.gameObject);
    }
    public void closeThis()
    {
        Destroy(this.gameObject);
    }

    public void newPausePopUp(string mensaje, GameObject toDestroy)
    {
        this.mensaje.text = mensaje;
        this.toDestroy = toDestroy;
    }
}
