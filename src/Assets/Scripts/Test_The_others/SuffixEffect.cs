/*
 * Runs a 20-trial spoken digit-span task. Each trial plays a random string of 4 to 6 digits as
 * audio clips, one per second, then unlocks an on-screen keyboard so the participant can type what
 * they heard. continuar saves the typed answer for the previous trial and starts the next one.
 * sayNumber, driven by InvokeRepeating, re-enables input and Continue once every digit has played.
 * After the 20th answer is saved, the answers are compared as strings and handed to a
 * ResultsManager, and the keyboard and this object are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Windows;
using Mono.Data.Sqlite;
using System.Security.Cryptography;
using UnityEngine.Networking;

public class SuffixEffect : MonoBehaviour
{
    public readonly int REPETICIONES = 20;
    public GameObject keyBoard;
    private GameObject keyBoardInstance;
    private List<InputField> inputs;
    public InputField responses;
    private string experimentName = "Suffix Effect";
    public Text stimuli;
    public Image talkingIcon;
    public Button continueButton;
    public Text info;
    private int indice;
    private List<SuffixEffectScore> score;
    private SuffixEffectScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    private string selectedItem;

    /// <summary>
    /// stimuliConstruct collects the digits of the current trial, and diccionario is the pool they
    /// are drawn from.
    /// </summary>
    private string stimuliConstruct, diccionario = "123456789"; //Construct the stimuli acording to data.

    private OperacionesLogicasGenerales olg;

    /// <summary>
    /// Position of the next digit to play; it is reset to 0 when a sequence finishes.
    /// </summary>
    private int soundIndex;

    /// <summary>
    /// The clip for digit d sits at index d-1, following the switch in sayNumber.
    /// </summary>
    public List<AudioSource> numeros;

    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo; //VOZ ó LETRAS

    private int longInt;

    // Use this for initialization
    void Start()
    {
        newSuffixEffect();
        SessionToken.experiment = experimentName;

    }    


    public void newSuffixEffect()
    {
        selectedItem = "";
        stimuliConstruct = "";
        info.text = "";

        olg = new OperacionesLogicasGenerales();
        score = new List<SuffixEffectScore>();
        renderScore = new List<string[]>();
        inputs = new List<InputField>();
        renderHeader = new List<string>();

        inputs.Add(responses);

        // The keyboard is created as a child bound only to the responses field, and it stays
        // locked until the first sequence has played.
        keyBoardInstance = Instantiate(keyBoard, gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, false, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);

        indice = 0;
        testFlag = true;
        longInt = 7;


    }

    public void continuar()
    {

        // Continue and the keyboard are locked so no input is taken while digits play; "+" stays
        // on screen meanwhile.
        continueButton.interactable = false;
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        print("Here we go");
        talkingIcon.gameObject.SetActive(false);
        stimuli.text = "+";

        // The first call has no earlier answer to save. Later calls store the typed text trimmed
        // and clear the field for the next trial.
        if(indice != 0)
        {
            respuestaUsuario = responses.text;
            responses.text = "";
            meScore = new SuffixEffectScore();

            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario.Trim();
            meScore.RespuestaCorrecta = respuestaCorrecta;

            score.Add(meScore);
        }


        // Integer Random.Range excludes the upper bound, so sequences are 4, 5 or 6 digits long.
        longInt = UnityEngine.Random.Range(4, 7);
        constructTheStimuli();
        talkingIcon.gameObject.SetActive(true);
        print("Said");
        // indice now numbers the trial just started; the call that saves trial 20 raises it to 21,
        // which triggers the results.
        indice = indice + 1;

        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                renderScore.Add(new string[] { score[i].Indice.ToString() , score[i].RespuestaUsuario, score[i].RespuestaCorrecta, "False" });

                // A row starts as False, becomes True if the comparer accepts the two strings, and
                // is forced back to False when their lengths differ, so "1234" against "12345"
                // always scores False.
                if(olg.compararCadenaCompleta(score[i].RespuestaUsuario,score[i].RespuestaCorrecta))
                {
                    renderScore[i][3] = "True";
                }


                if(score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    renderScore[i][3] = "False";
                }
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");


            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);

            closeNowSuffixEffect();
        }


    }
    

    /// <summary>
    /// The keyboard instance is destroyed explicitly as well as this object.
    /// </summary>
    public void closeNowSuffixEffect()
    {
        Destroy(keyBoardInstance);     
        Destroy(gameObject);
    }

    public void pauseExperiment()
    {
        Instantiate(popUpPause,
        GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }    

    /// <summary>
    /// Visual counterpart of sayNumber. Each call adds one drawn item and displays it. When the
    /// length reaches longInt it stores the sequence as the answer, marks the type LETRAS and
    /// unlocks input.
    /// </summary>
    private void showNumber()
    {
        if (stimuliConstruct.Length == longInt)
        {
            CancelInvoke();
            stimuli.text = "";
            print(stimuliConstruct);
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            tipoestimulo = "LETRAS";
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;
        }
        else
        {
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct = stimuliConstruct + selectedItem;
            stimuli.text = selectedItem;
        }
    }

    /// <summary>
    /// All digits are drawn first, so the full answer exists before any is played. sayNumber is
    /// then scheduled every second after a one-second delay.
    /// </summary>
    private void constructTheStimuli()
    {
        //Buffer first.
        for (int i = 0; i < longInt; i++)
        {
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct = stimuliConstruct + selectedItem;

        }

        InvokeRepeating("sayNumber", 1f, 1f);

    }

    private void sayNumber()
    {
        // The buffer must be cleared and soundIndex reset here, because the next
        // constructTheStimuli call appends to stimuliConstruct.
        if(soundIndex >= longInt)
        {
            CancelInvoke();
            stimuli.text = "";
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            soundIndex = 0;
            tipoestimulo = "VOZ";
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;
        }
        else
        {
            // Characters outside 1–9 play nothing but still advance soundIndex.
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

            soundIndex = soundIndex + 1;
        }
    }

    /// <summary>
    /// Space advances only while Continue is interactive, which is after the sequence has finished
    /// playing.
    /// </summary>
    void Update()
    {
        if (testFlag) {
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
        }
    }
}

/// <summary>
/// Record of one trial: its number, the trimmed typed answer and the played sequence.
/// </summary>
public class SuffixEffectScore
{

    private int indice;
    private string respuestaUsuario, respuestaCorrecta;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
