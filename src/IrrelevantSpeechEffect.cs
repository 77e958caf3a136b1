/*
 * Runs a serial recall task over REPETICIONES (20) trials. Each continuar call saves the previous
 * typed answer, plays one of the clips in voces, and starts showNumber, which shows one digit per
 * second until seven have appeared. Those digits become the correct answer. The on-screen keyboard
 * and continue button unlock only after the sequence, so the answer is typed into responses from
 * memory. After the last trial each saved answer is compared with its sequence, and the rows go to
 * a ResultsManager before the object and its keyboard are destroyed.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class IrrelevantSpeechEffect : MonoBehaviour
{

    public GameObject keyBoard;
    private GameObject keyBoardInstance;
    private List<InputField> inputs;

    public InputField responses;
    public Text stimuli;
    public Button continueButton;
    public Text info;

    private int indice;
    private List<IrrelevantSpeechEffectScore> score;
    private IrrelevantSpeechEffectScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag;

    private string selectedItem;
    private string stimuliConstruct;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Irrelevant Speech Effect";

    private OperacionesLogicasGenerales olg;
    private string diccionario = "123456789";
    private int soundIndex;
    private string idiomaVoz;
    public List<AudioSource> voces;

    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;

    private int longInt;

    private void Start()
    {
        newIrrelevantSpeechEffect();
        SessionToken.experiment = experimentName;
    }

    public void newIrrelevantSpeechEffect()
    {
        selectedItem = "";
        stimuliConstruct = "";
        info.text = "";
        olg = new OperacionesLogicasGenerales();
        score = new List<IrrelevantSpeechEffectScore>();
        renderScore = new List<string[]>();
        inputs = new List<InputField>();
        renderHeader = new List<string>();
        inputs.Add(responses);
        // The keyboard gets only the responses field, no layout switching, the numeric layout and
        // no enter key. It stays locked until the first digit sequence ends.
        keyBoardInstance = Instantiate(keyBoard, this.gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, false, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        indice = 0;
        testFlag = true;
        longInt = 7;
    }

    public void continuar()
    {
        continueButton.interactable = false;
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        print("Here we go");

        // The first call starts trial 1 with nothing to save. Later calls store the text typed in
        // the trial just finished, with its digit sequence and voice label, then clear the field
        // for the next trial.
        if (indice != 0)
        {
            respuestaUsuario = responses.text;
            responses.text = "";
            meScore = new IrrelevantSpeechEffectScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            meScore.IdiomaVoz = idiomaVoz;
            score.Add(meScore);
        }

        // showNumber runs every second starting one second from now; the seventh digit appears at
        // about 7 s and the following tick ends the sequence.
        InvokeRepeating("showNumber", 1, 1);
        // The helper receives the previous soundIndex along with the range. The switch maps
        // indices 0, 1 and 2 to the label saved with the trial, and the same index selects the
        // clip in voces.
        soundIndex = olg.getRandomNoRepeat(0, 3, soundIndex);
        switch (soundIndex)
        {
            case 0:
                idiomaVoz = "Espanol";
                break;
            case 1:
                idiomaVoz = "Ingles";
                break;
            case 2:
                idiomaVoz = "Frances";
                break;
        }
        speechNow(soundIndex);
        indice++;

        // Reached on the call that moves indice to 21, after trial 20 has been saved, so score
        // holds 20 entries.
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                String[] me = new String[5];
                me[0] = score[i].Indice.ToString();
                me[1] = score[i].RespuestaUsuario;
                me[2] = score[i].RespuestaCorrecta;
                me[3] = score[i].IdiomaVoz;
                me[4] = "False";
                // An answer is True only if compararCadenaCompleta accepts it and the lengths also
                // match. Typing 4 digits for a 7-digit sequence is False whatever the comparison
                // returned.
                if (olg.compararCadenaCompleta(score[i].RespuestaUsuario, score[i].RespuestaCorrecta))
                {
                    me[4] = "True";
                }
                if(score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    me[4] = "False";
                }
                renderScore.Add(me);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Idioma voz");
            GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);

            closeNowIrrelevantSpeechEffect();
        }
    }

    public void closeNowIrrelevantSpeechEffect()
    {
        Destroy(keyBoardInstance);
        Destroy(this.gameObject);
    }
    
    public void pauseExperiment()
    {
        GameObject pause = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        pause.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Timer callback. Below seven digits, it appends one digit from diccionario, chosen by olg
    /// with the current sequence passed in, and displays that digit alone. At seven, it stops all
    /// invokes on this component, stores the sequence as the correct answer, resets it for the next
    /// trial and unlocks input.
    /// </summary>
    void showNumber()
    {
        if (stimuliConstruct.Length == 7)
        {
            CancelInvoke();
            stimuli.text = "";
            print(stimuliConstruct);
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            tipoestimulo = "LETRAS";
            // Typing only becomes possible after the whole sequence has been shown and cleared
            // from the screen.
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;
        }
        else
        {
            print("Printed");
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct = stimuliConstruct + selectedItem;
            stimuli.text = selectedItem;
        }
    }

    void constructTheStimuli()
    {
        for (int i = 0; i < 7; i++)
        {
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct = stimuliConstruct + selectedItem;
        }
        InvokeRepeating("sayNumber", 1, 1);
    }

    void speechNow(int indexVoice)
    {
        voces[indexVoice].Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Space triggers continuar only while the continue button is interactable, that is, after
        // a sequence has finished.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (continueButton.interactable == true)
                {
                    continuar();
                }

            }
        }
    }


}
