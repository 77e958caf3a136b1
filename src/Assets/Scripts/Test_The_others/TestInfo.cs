/*
 * Shows the introduction screen for a test and can validate a group code before the test starts.
 * newTestInfo must be called first: it sets the colors, texts and test prefab and clears
 * SessionToken.teacher. saveGroupCode sends the typed code in a GET request, and the coroutine
 * passes the response to Processjson. Processjson accepts the code only when the server reports
 * OK, the date is not before today and the test name equals the displayed title; it then stores
 * the code as SessionToken.teacher. startTest instantiates the prefab under the TestParent object
 * and destroys this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.Events;
using UnityEngine.Networking;
using LitJson;
using System.Collections.Generic;

public class TestInfo : MonoBehaviour
{
    public Image topPanel, panelInfo, backGround;
    public Button startButton, backButton, groupCode;
    public Text title, info;

    public GameObject groupCodePanel, success, loading, error;

    public InputField inputGroupCode;

    private GameObject theTest;

    // Use this for initialization
    void Start()
    {
    }
    

    /// <summary>
    /// The parameters share the fields' names, so the this. prefix is what assigns the UI elements.
    /// </summary>
    public void newTestInfo(Color32 topPanel, Color32 panelInfo, Color32 backGround, string title, string info, GameObject theTest)
    {

        this.topPanel.color = topPanel;
        this.startButton.gameObject.GetComponent<Image>().color = topPanel;
        this.groupCode.gameObject.GetComponent<Image>().color = topPanel;
        this.panelInfo.color = panelInfo;
        this.backGround.color = backGround;
        this.title.text = title;
        this.info.text = info;
        this.theTest = theTest;
        SessionToken.teacher = "";
    }

    public void startTest()
    {       
        Instantiate(theTest, GameObject.FindWithTag("TestParent").transform);
        closeInfo();
    }

    /// <summary>
    /// When the panel is opening, icons left from an earlier attempt are hidden first; because the
    /// call toggles, it also closes an open panel.
    /// </summary>
    public void showGroupCodePanel()
    {
        
        if (!groupCodePanel.activeSelf)
        {
            success.SetActive(false);
            loading.SetActive(false);
            error.SetActive(false);
        }

        groupCodePanel.SetActive(!groupCodePanel.activeSelf);
    }

    public void saveGroupCode()
    {
        loading.SetActive(true);

        string urlCode = "https://lab-services.example/lab/Wundts-lab/services/mono_data/wl_get_group_code.php?code=";
        string theCode = inputGroupCode.text;

        // The typed code is appended to the query string as entered, and the body is buffered so
        // the coroutine can read it as text.
        UnityWebRequest www = new UnityWebRequest(urlCode + theCode, "GET");
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Accept", "*/*");
        www.SetRequestHeader("Accept-Encoding", "gzip, deflate");
        www.SetRequestHeader("User-Agent", "runscope/0.1");

        print(urlCode + theCode);

        StartCoroutine(queryGroupCode(www));
    }

    IEnumerator queryGroupCode(UnityWebRequest www)
    {
       

        yield return www.SendWebRequest();

        // A null error means the transfer succeeded; otherwise the error icon shows for two
        // seconds.
        if (www.error == null)
        {
            Processjson(www.downloadHandler.text);
        }
        else
        {
            loading.SetActive(false);
            error.SetActive(true);
            Invoke("hideErrorIconPanel", 2f);
            print(www.error);
        }
        www.Dispose();
    }

    void Processjson(string jsonString)
    {
        JsonData jsonvale;
        string resultGoupCode = "";
        string dateGroupCode = "";
        string testGroupCode = "";

        // Missing keys or malformed JSON leave the strings empty, so the check below takes the
        // error branch instead of throwing.
        try
        {
            jsonvale = JsonMapper.ToObject(jsonString);
            resultGoupCode = jsonvale["result"].ToString();
            dateGroupCode = jsonvale["date"].ToString();
            testGroupCode = jsonvale["test"].ToString();

        }
        catch (KeyNotFoundException)
        {

        }
        catch (JsonException)
        {

        }


        if (resultGoupCode == "OK")
        {

            // DateTime.Today has no time part, so a server date equal to today's date passes,
            // while one from yesterday fails.
            DateTime serverDate = DateTime.Parse(dateGroupCode);
            DateTime todayDate = DateTime.Today;





            print(serverDate.ToString() + " Server time");
            print(todayDate.ToString() + " TODAY IS -- Hoy debe ser menor a server");
            print(testGroupCode + " COMP " + title.text);

            //Si el cod es correcto y la fecha correcta.
            //Server date >= today

            if (serverDate >= todayDate && testGroupCode == title.text)
            {
                loading.SetActive(false);
                success.SetActive(true);
                Invoke("hidePanelGroupCode", 1f);
                SessionToken.teacher = inputGroupCode.text;
            }
            else
            {
                inputGroupCode.GetComponent<Animation>().Play("TiltInput-NotReceivedInput");
                loading.SetActive(false);
                error.SetActive(true);
                Invoke("hideErrorIconPanel", 2f);
            }
        }
        else
        {
            inputGroupCode.GetComponent<Animation>().Play("TiltInput-NotReceivedInput");
            loading.SetActive(false);
            error.SetActive(true);
            Invoke("hideErrorIconPanel", 2f);

        }

        print(SessionToken.teacher);
    }


    /// <summary>
    /// Closes the panel through the toggle and flips the group code button, so after a successful
    /// check that button becomes non-interactive.
    /// </summary>
    private void hidePanelGroupCode()
    {
        showGroupCodePanel();
        groupCode.interactable = !groupCode.interactable;
    }

    private void hideErrorIconPanel()
    {
        error.SetActive(false);
    }

    public void closeInfo()
    {
        Destroy(gameObject);
    }
    
    void Update()
    {
        //Con el panel del código de grupo abierto, Enter no inicia la prueba antes de validar el código
        if (Input.GetKeyDown(KeyCode.Return) && !groupCodePanel.activeSelf)
        {
            startTest();
        }
        // Escape leaves the screen without starting the test.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            closeInfo();
        }
    }
}
