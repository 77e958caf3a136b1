/*
 * Runs a nine-tone absolute identification test. In a first phase each tone button just plays its
 * tone; then come REPETICIONES trials in which a tone is played and the participant names it with
 * a button. Each press of continue saves the previous trial's answer, picks the next tone index
 * into longInt, schedules playTone a second later and sets respuestaCorrecta from that index.
 * Button interactability enforces the order continue, listen, answer, continue. After the last
 * trial the saved answers become rows for a ResultsManager popup, a JSON body is posted, and the
 * object destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.Networking;

public class AbsoluteIdentification : MonoBehaviour
{
    //número de repeticiones
    public readonly int REPETICIONES = 20;
    //nombre del experimento
    private string experimentName = "Absolute Identification";
    // diccionario con los números
    private string diccionario = "123456789";
    public Text stimuli;
    public Text indexText;
    public Button continueButton,tone1Button,tone2Button, tone3Button, tone4Button, tone5Button, tone6Button, tone7Button, tone8Button, tone9Button;
    /// <summary>
    /// Zero during the familiarization phase, where tone buttons only play sounds; from 1 to
    /// REPETICIONES it is the number of the trial in progress, and it reaches REPETICIONES + 1 on
    /// the press that ends the test.
    /// </summary>
    private int indice;
    private List<AbsoluteIdentificationScore> score;
    private AbsoluteIdentificationScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag;
    //datos para calcular el porcentaje aleatorio
    private string selectedItem;
    private string stimuliConstruct;
    //objeto que llama a recursos aleatorios
    private OperacionesLogicasGenerales olg;
    //datos para guardar en el score
    private int soundIndex;
    private string idiomaVoz;
    public List<AudioSource> voces;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;

    private string json = "{\r\n    'cod_uniq_group_res': '123456789',\r\n    'cod_grupo_docente': 'N/A',\r\n    'correo_usuario_res': 'participant@lab.example',\r\n    'auth':{\r\n        'user':'operator@lab.example',\r\n        'password':'<PASSWORD>'\r\n    },\r\n    'custom_exp': true,\r\n    'test_code': 1,\r\n    'results': [\r\n        [\r\n            1,\r\n            'TONO 8',\r\n            'TONO 7'\r\n        ],\r\n        [\r\n            2,\r\n            'TONO 3',\r\n            'TONO 3'\r\n        ],\r\n        [\r\n            3,\r\n            'TONO 5',\r\n            'TONO 6'\r\n        ],\r\n        [\r\n            4,\r\n            'TONO 2',\r\n            'TONO 5'\r\n        ],\r\n        [\r\n            5,\r\n            'TONO 1',\r\n            'TONO 1'\r\n        ],\r\n        [\r\n            6,\r\n            'TONO 8',\r\n            'TONO 8'\r\n        ],\r\n        [\r\n            7,\r\n            'TONO 2',\r\n            'TONO 2'\r\n        ],\r\n        [\r\n            8,\r\n            'TONO 3',\r\n            'TONO 4'\r\n        ],\r\n        [\r\n            9,\r\n            'TONO 2',\r\n            'TONO 5'\r\n        ],\r\n        [\r\n            10,\r\n            'TONO 6',\r\n            'TONO 5'\r\n        ],\r\n        [\r\n            11,\r\n            'TONO 8',\r\n            'TONO 7'\r\n        ],\r\n        [\r\n            12,\r\n            'TONO 3',\r\n            'TONO 3'\r\n        ],\r\n        [\r\n            13,\r\n            'TONO 5',\r\n            'TONO 6'\r\n        ],\r\n        [\r\n            14,\r\n            'TONO 2',\r\n            'TONO 5'\r\n        ],\r\n        [\r\n            15,\r\n            'TONO 1',\r\n            'TONO 1'\r\n        ],\r\n        [\r\n            16,\r\n            'TONO 8',\r\n            'TONO 8'\r\n        ],\r\n        [\r\n            17,\r\n            'TONO 2',\r\n            'TONO 2'\r\n        ],\r\n        [\r\n            18,\r\n            'TONO 3',\r\n            'TONO 4'\r\n        ],\r\n        [\r\n            19,\r\n            'TONO 2',\r\n            'TONO 5'\r\n        ],\r\n        [\r\n            20,\r\n            'TONO 6',\r\n            'TONO 5'\r\n        ]\r\n    ]\r\n}";
    
    /// <summary>
    /// Index of the current tone in voces and the basis for respuestaCorrecta; playTone and
    /// setCorrectAnswer both read it, and it is passed back into getRandomNoRepeat as the previous
    /// pick.
    /// </summary>
    private int longInt;
    private void Start()
    {
        newAbsoluteIdentification();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Resets all per-run state so the object starts in the familiarization phase; longInt begins
    /// at 7 and is handed to the first getRandomNoRepeat call.
    /// </summary>
    public void newAbsoluteIdentification()
    {
        selectedItem = "";
        stimuliConstruct = "";
        olg = new OperacionesLogicasGenerales();
        score = new List<AbsoluteIdentificationScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        stimuli.text = "Primero vamos a relacionar los tonos con cada uno de los botones. Por favor presione cada uno de los tonos y presione \"continuar\" cuando se sienta listo.";
        indice = 0;
        testFlag = true;
        longInt = 7;
    }

    public void continuar() 
    {
        // The counter is set from indice before it is incremented, so the first press shows 1/20.
        indexText.text = (indice + 1).ToString() + "/" + REPETICIONES;

        // Blocking the tone buttons also enables continue inside blockButtonsForTest, so continue
        // has to be disabled again straight after, until playTone reopens the answers.
        blockButtonsForTest(true);
        continueButton.interactable = false;
        
        print("Here we go");
        stimuli.text = "Indique el tono que ha escuchado.";

        //guardar el score anterior
        if(indice != 0) {
            // Runs from the second press on: a trial's answer is stored on the following press,
            // because the participant answers between presses, and the familiarization press has
            // nothing to save.
            meScore = new AbsoluteIdentificationScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(meScore);
        }
        
            // Passes 0, the length 9 of diccionario and the previous index to getRandomNoRepeat;
            // setCorrectAnswer reads the new longInt now, and playTone reads it one second later.
            longInt = olg.getRandomNoRepeat(0, diccionario.Length, longInt);
            Invoke("playTone", 1);
            setCorrectAnswer();
            indice++;

        /////////////experiment end
        if (indice > REPETICIONES) { //number of repetitions
            // Trace with 20 repetitions: press 1 moves indice from 0 to 1 without saving, and
            // press 21 saves trial 20 and moves indice to 21, which ends the test with 20 scores.
            // CancelInvoke drops the tone scheduled by that final press.
            CancelInvoke();
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++)
            {
                string[] aux = new string[4];
                aux[0] = score[i].Indice.ToString();
                aux[1] = score[i].RespuestaUsuario;
                aux[2] = score[i].RespuestaCorrecta;
                // The fourth column is a correctness flag with no header; it becomes True only
                // when the chosen tone label equals the correct one.
                aux[3] = "False";
                if(aux[1].Equals(aux[2]))
                {
                    aux[3] = "True";
                }
                renderScore.Add(aux);
            }
            // Sends the body held in the json field; the request runs in a coroutine, so the popup
            // and destruction below do not wait for it.
            doPost();
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            GameObject resultados = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            ResultsManager render = resultados.GetComponent<ResultsManager>();
            render.newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowAbsoluteIdentification();
            
        }

    }

    public void tone1Pressed()
    {
        // With indice 0 the button previews its own tone. During a trial it records the answer and
        // blocks all tone buttons, which also enables continue, so each trial takes one answer.
        if (indice == 0)
        {
            playTone(0);
        }
        else
        {
            respuestaUsuario = "TONO 1";
            blockButtonsForTest(true);
        }
        
    }

    public void tone2Pressed()
    {
        if (indice == 0)
        {
            playTone(1);
        }
        else
        {
            respuestaUsuario = "TONO 2";
            blockButtonsForTest(true);
        }
        
    }

    public void tone3Pressed()
    {
        if (indice == 0)
        {
            playTone(2);
        }
        else
        {
            respuestaUsuario = "TONO 3";
            blockButtonsForTest(true);
        }
        
    }

    public void tone4Pressed()
    {
        if (indice == 0)
        {
            playTone(3);
        }
        else
        {
            respuestaUsuario = "TONO 4";
            blockButtonsForTest(true);
        }
        
    }

    public void tone5Pressed()
    {
        if (indice == 0)
        {
            playTone(4);
        }
        else
        {
            respuestaUsuario = "TONO 5";
            blockButtonsForTest(true);
        }
        
    }

    public void tone6Pressed()
    {
        if (indice == 0)
        {
            playTone(5);
        }
        else
        {
            respuestaUsuario = "TONO 6";
            blockButtonsForTest(true);
        }
       
    }

    public void tone7Pressed()
    {
        if (indice == 0)
        {
            playTone(6);
        }
        else
        {
            respuestaUsuario = "TONO 7";
            blockButtonsForTest(true);
        }
        
    }

    public void tone8Pressed()
    {
        if (indice == 0)
        {
            playTone(7);
        }
        else
        {
            respuestaUsuario = "TONO 8";
            blockButtonsForTest(true);
        }
        
    }

    public void tone9Pressed()
    {
        if (indice == 0)
        {
            playTone(8);
        }
        else
        {
            respuestaUsuario = "TONO 9";
            blockButtonsForTest(true);
        }
        
    }

    public void closeNowAbsoluteIdentification()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Invoked one second after continue: it plays the selected tone and unblocks the tone buttons,
    /// which disables continue until an answer is given.
    /// </summary>
    private void playTone()
    {
        voces[longInt].Play();
        blockButtonsForTest(false);
    }

    /// <summary>
    /// Called only from the tone buttons in the familiarization phase; it plays a voice by index
    /// without changing any button state.
    /// </summary>
    private void playTone(int index)
    {
        voces[index].Play();
    }

    /// <summary>
    /// Maps tone index 0 to 8 onto the labels 'TONO 1' to 'TONO 9', so longInt 4 gives 'TONO 5';
    /// any other value leaves the previous respuestaCorrecta in place.
    /// </summary>
    private void setCorrectAnswer()
    {
        switch (longInt)
        {
            case 0: respuestaCorrecta = "TONO 1"; break;
            case 1: respuestaCorrecta = "TONO 2"; break;
            case 2: respuestaCorrecta = "TONO 3"; break;
            case 3: respuestaCorrecta = "TONO 4"; break;
            case 4: respuestaCorrecta = "TONO 5"; break;
            case 5: respuestaCorrecta = "TONO 6"; break;
            case 6: respuestaCorrecta = "TONO 7"; break;
            case 7: respuestaCorrecta = "TONO 8"; break;
            case 8: respuestaCorrecta = "TONO 9"; break;
            default: break;
        }
    }

    /// <summary>
    /// Opens the pause popup under the TestParent object and gives it this game object, along with
    /// the message built from ConfGeneral around the experiment name.
    /// </summary>
    public void pauseExperiment()
    {
        GameObject pausa = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        PopPauseMenu pauseMenu = pausa.GetComponent<PopPauseMenu>();
        pauseMenu.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    private void showNumber()
    {
        if (stimuliConstruct.Length == 7)
        {
            CancelInvoke();
            stimuli.text = "";
            print(stimuliConstruct);
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            tipoestimulo = "LETRAS";
            continueButton.interactable = true;
        }
        else
        {
            print("Printed");
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
            stimuli.text = selectedItem;
        }
    }

    private void constructTheStimuli()
    {
        for (int i = 0; i < 7; i++)
        {
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
        }
        InvokeRepeating("sayNumber", 1, 1);
    }

    private void speechNow(int indexVoice)
    {
        voces[indexVoice].Play();
    }

    /// <summary>
    /// The tone buttons and continue always get opposite states, so the UI alternates between
    /// waiting for an answer and waiting for continue.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        tone1Button.interactable = !blocked;
        tone2Button.interactable = !blocked;
        tone3Button.interactable = !blocked;
        tone4Button.interactable = !blocked;
        tone5Button.interactable = !blocked;
        tone6Button.interactable = !blocked;
        tone7Button.interactable = !blocked;
        tone8Button.interactable = !blocked;
        tone9Button.interactable = !blocked;
        continueButton.interactable = blocked;
    }

    private void Update()
    {
        if (testFlag) //only if theres a test running
        {
            // Space works like the continue button only while that button is interactable, so the
            // keyboard cannot skip the listen and answer steps.
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
            
        }
    }

    private void doPost()
    {
        string url = "https://lab.example/Wundts-lab/services/mono_data/wl_res_absolute_ide_wr.php";

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Accept", "*/*");
        headers.Add("Content-Type", "text/json");
        headers.Add("Accept-Encoding", "gzip, deflate");
        headers.Add("User-Agent", "runscope/0.1");

        UnityWebRequest www = new UnityWebRequest(url, "POST");
        // Swapping single quotes for double quotes turns the field's text into standard JSON
        // before it is encoded as UTF-8 for the raw upload handler.
        string jsonAux = json.Replace("'", "\"");
        byte[] postData = System.Text.Encoding.UTF8.GetBytes(jsonAux);
        www.uploadHandler = new UploadHandlerRaw(postData);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        www.SetRequestHeader("Accept", "*/*");
        www.SetRequestHeader("Accept-Encoding", "gzip, deflate");
        www.SetRequestHeader("User-Agent", "runscope/0.1");

        StartCoroutine(WaitForRequest(www));
    }

    /// <summary>
    /// Waits for the request to finish and logs the HTTP status; on error it also logs the error
    /// text and the response body. The request is disposed in both cases.
    /// </summary>
    IEnumerator WaitForRequest(UnityWebRequest www)
    {
        yield return www.SendWebRequest();

        if (www.error == null)
        {
            Debug.Log(www.responseCode);
        }
        else
        {
            Debug.Log(www.responseCode);
            Debug.Log(www.error);
            Debug.Log(www.downloadHandler.text);
        }
        www.Dispose();
    }
}

/// <summary>
/// Holds one trial's index and the user's and correct tone labels; continuar reads these to build
/// the result rows.
/// </summary>
public class AbsoluteIdentificationScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string idiomaVoz;

    public int Indice
    {
        get { return indice; }
        set { indice = value; }
    }

    public string RespuestaUsuario
    {
        get { return respuestaUsuario; }
        set { respuestaUsuario = value; }
    }
    public string RespuestaCorrecta
    {
        get { return respuestaCorrecta; }
        set { respuestaCorrecta = value; }
    }
    public string IdiomaVoz
    {
        get { return idiomaVoz; }
        set { idiomaVoz = value;}
    }
}
