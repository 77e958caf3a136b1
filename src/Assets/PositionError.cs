/*
 * Runs a serial-recall task with letters. Each trial shows seven letters from a seven-letter pool,
 * one per second, then unlocks an on-screen keyboard so the user can type them in order. continuar
 * saves the previous typed answer in upper case and starts the showNumber timer. After
 * REPETICIONES recorded trials, it builds True/False result rows, shows them through a
 * ResultsManager and destroys itself and the keyboard. The keyboard and continue button stay
 * locked while a sequence plays and unlock together when it ends; sayNumber ends a sequence the
 * same way but plays sounds instead of showing letters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PositionError : MonoBehaviour
{

    public GameObject keyBoard;
    private GameObject keyBoardInstance;
    private List<InputField> inputs;

    public InputField responses;
    public Text stimuli;
    public Button continueButton;
    public Text info;
    public readonly int REPETICIONES = 20;
    private int indice;
    private List<PositionErrorScore> score;
    private PositionErrorScore meScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;
    private string experimentName = "Position Error";
    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag;

    /// <summary>
    /// Letter pool. It holds seven letters, the same as the sequence length in showNumber, so a
    /// sequence without repeats uses each letter once.
    /// </summary>
    string diccionario = "FKLMQRX";
    string selectedItem;
    string stimuliConstruct;
    OperacionesLogicasGenerales olg;

    /// <summary>
    /// Position of the next character to play in sayNumber. It is reset to 0 when that sequence
    /// ends.
    /// </summary>
    int soundIndex = 0;
    /// <summary>
    /// Audio sources indexed by digit minus one. sayNumber needs nine entries to play '9'.
    /// </summary>
    public List<AudioSource> numeros;

    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;

    void Start()
    {
        newPositionError();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Creates the keyboard as a child of this object, bound to the single responses field, and
    /// locks it until the first sequence has been shown.
    /// </summary>
    public void newPositionError()
    {
        selectedItem = "";
        stimuliConstruct = "";
        info.text = "Seleccione las letras respetando el orden en el que fueron mostradas";
        olg = new OperacionesLogicasGenerales();
        score = new List<PositionErrorScore>();
        renderScore = new List<string[]>();
        inputs = new List<InputField>();
        renderHeader = new List<string>();
        inputs.Add(responses);
        keyBoardInstance = Instantiate(keyBoard, this.gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, true, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        indice = 0;
        testFlag = true;
    }

    public void continuar()
    {
        continueButton.interactable = false;
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        print("Here we go");
        // The first call only starts trial 1 and saves nothing. Later calls take the typed text,
        // clear the field for the next trial and store the answer in upper case to match the
        // upper-case pool.
        if (indice != 0)
        {
            respuestaUsuario = responses.text;
            responses.text = "";
             
            meScore = new PositionErrorScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario.ToUpper();
            meScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(meScore);
        }

        // Runs showNumber once a second, starting after one second. Letters appear at 1 through 7
        // seconds, and at 8 seconds the length check ends the sequence.
        InvokeRepeating("showNumber", 1.0f, 1.0f);
       
        print("Printed");
        indice += 1;
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                string[] temp = { score[i].Indice.ToString(),
                                        score[i].RespuestaUsuario,
                                        score[i].RespuestaCorrecta,
                                        "False"};
                // Case-sensitive exact match; the answer was converted to upper case when stored.
                // A length mismatch also forces False.
                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                {
                    temp[3] = "True";
                }
                if (score[i].RespuestaUsuario.Length!=score[i].RespuestaCorrecta.Length)
                {
                    temp[3] = "False";
                }

                renderScore.Add(temp);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowPositionError();
        }
    }

    public void closeNowPositionError()
    {
        Destroy(keyBoardInstance);
        Destroy(this.gameObject);
    }
    public void pauseExperiment()
    {
        GameObject tempPhopup = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        tempPhopup.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Each tick shows one new letter, passing the letters so far as the exclusion string. Once
    /// seven are collected, the next tick stops the timer, stores them as the correct answer and
    /// unlocks the keyboard and continue button.
    /// </summary>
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
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;
            return;
        }
        selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
        stimuliConstruct += selectedItem;
        stimuli.text = selectedItem;
    }
    /// <summary>
    /// Builds the whole seven-character sequence at once, then plays it through sayNumber, one
    /// character per second.
    /// </summary>
    private void constructTheStimuli()
    {
        for (int i = 0; i < 7; i++)
        {
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
        }
        InvokeRepeating("sayNumber", 1.0f, 1.0f);
    }

    private void sayNumber()
    {
        if (soundIndex >= 7)
        {
            CancelInvoke();
            stimuli.text = "";
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            soundIndex = 0;
            tipoestimulo = "VOZ";
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;
            return;
        }
        // A digit character d plays numeros[d - 1]. Any other character plays nothing, but
        // soundIndex still advances, so the sequence still ends after seven ticks.
        switch (stimuliConstruct[soundIndex].ToString())
        {
            case "1":
                numeros[0].Play();
                break;
            case "2":
                numeros[1].Play();
                break;
            case "3":
                numeros[2].Play();
                break;
            case "4":
                numeros[3].Play();
                break;
            case "5":
                numeros[4].Play();
                break;
            case "6":
                numeros[5].Play();
                break;
            case "7":
                numeros[6].Play();
                break;
            case "8":
                numeros[7].Play();
                break;
            case "9":
                numeros[8].Play();
                break;
        }
        soundIndex++;
    }

    // Update is called once per frame
    void Update()
    {
        // Space acts as the continue button and is ignored while that button is locked during a
        // sequence.
        if (testFlag && Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
        {
            continuar();
        }

    }
}
