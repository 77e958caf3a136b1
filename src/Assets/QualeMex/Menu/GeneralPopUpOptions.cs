/*
 * Sets up a reusable yes/no pop-up and maps each of its two buttons to an action through an
 * integer code. One of the two setup methods must run before a button is pressed, because it
 * stores the codes that yesOption and noOption switch on.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralPopUpOptions : MonoBehaviour
{

    public Text popUpText;
    public Text yesButtonText, noButtonText;

    /// <summary>
    /// Action codes chosen at setup; a code with no matching case makes its button do nothing.
    /// </summary>
    int generalOptionY, generalOptionN;
    string url;


    public void newGeneralPopUp(string popUpText, string yesText, string noText, int optionYes, int optionNo)
    {
        generalOptionY = optionYes;
        generalOptionN = optionNo;
        this.popUpText.text = popUpText;
        yesButtonText.text = yesText;
        noButtonText.text = noText;
    }

    public void newGeneralPopUpNotify(string popUpText, string yesText, string noText, int optionYes, int optionNo,string url)
    {
        generalOptionY = optionYes;
        generalOptionN = optionNo;
        this.popUpText.text = popUpText;
        yesButtonText.text = yesText;
        // The notify variant blanks the no-button label and keeps the link, which yes-code 3 opens
        // before quitting.
        noButtonText.text = "";
        this.url = url;
    }

    public void yesOption()
    {
        switch (generalOptionY)
        {
            case 1:
                closeApplication();
                break;
            case 2:
                signOut();
                destroyThis();
                break;
            case 3:
                Application.OpenURL(url);
                Application.Quit();
                break;
        }
    }

    public void noOption()
    {
        switch (generalOptionN)
        {
            case 1:
                destroyThis();
                break;
            case 2:
                Application.Quit();
                break;
        }
    }

    public void closeApplication()
    {
        Application.Quit();
    }

    public void signOut()
    {
        // Signing out runs the login's first-instance routine and hides the object tagged
        // MainMenu; case 2 of yesOption then destroys this pop-up.
        Login.instance.executeFirstInstace();
        GameObject.FindWithTag("MainMenu").SetActive(false);
    }

    public void destroyThis()
    {
        Destroy(gameObject);
    }

}
