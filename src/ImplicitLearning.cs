/*
 * Runs a position judgement task over REPETICIONES (20) trials. Each trial hides the stimulus
 * image and waits one second. It then shows the image at a random horizontal offset and enables
 * four answer buttons, each covering one band of offsets left or right of centre. A press colours
 * the stimulus green or red, stores "ALINEADO" or "NO ALINEADO" in respuestaUsuario and enables
 * continue. The next continuar call, from the button or the Space key, saves that answer into
 * score. While indice is still 0, the buttons instead run a preliminary round that colours the
 * matching preset image; after the last trial the answers go to a ResultsManager and the object
 * destroys itself.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class ImplicitLearning : MonoBehaviour {

    public Image stimuli;
    public Text info;

    public Button right1Button;
    public Button right2Button;
    public Button left1Button;
    public Button left2Button;
    public Button continueButton;

    public Image preset1;
    public Image preset2;
    public Image preset3;
    public Image preset4;

    /// <summary>
    /// Trial counter: 0 during the preliminary round, then 1..REPETICIONES while trials run;
    /// continuar increments it after saving the trial just finished.
    /// </summary>
    private int indice;
    private List<ImplicitLearningScore> score;
    private ImplicitLearningScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag;

    private string selectedItem;
    private string stimuliConstruct;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Implicit Learning";

    private Color32 wrongAns = new Color32(219, 50, 54, 255);
    private Color32 correctAns = new Color32(60, 186, 84, 255);

    private OperacionesLogicasGenerales olg;
    private string diccionario = "123456789";
    private int soundIndex;
    private string idiomaVoz;
    public List<AudioSource> voces;

    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;
    
    /// <summary>
    /// Horizontal offset of the current stimulus in local UI units; continuar keeps it outside
    /// -3..3, and the four press handlers classify it by band.
    /// </summary>
    private int location;

    // Use this for initialization
    void Start() {
        newImplicitLearning();
        SessionToken.experiment = experimentName;
    }

    public void newImplicitLearning() {
        selectedItem = "";
        stimuliConstruct = "";
        olg = new OperacionesLogicasGenerales();
        score = new List<ImplicitLearningScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        indice = 0;
        testFlag = true;
        location = 0;
    }

    public void continuar()
    {
        info.text = "";

        // Locks the four answer buttons until setStimuli reveals the stimulus. blockButtonsForTest
        // also enables continue, so the next line disables it again to stop a second continuar
        // before the trial is answered.
        blockButtonsForTest(true);
        continueButton.interactable = false;
        print("Here we go");
        // Resets the red or green feedback from the last answer so the new stimulus appears white.
        stimuli.color = Color.white;
        stimuli.gameObject.SetActive(false);

        // Hides the preset reference images, which the press handlers only use while indice is 0.
        preset1.gameObject.SetActive(false);
        preset2.gameObject.SetActive(false);
        preset3.gameObject.SetActive(false);
        preset4.gameObject.SetActive(false);
        
        // The first call ends the preliminary round and has nothing to save. Later calls save the
        // answer from the trial just finished, under that trial's indice.
        if (indice != 0)
        {
            meScore = new ImplicitLearningScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            score.Add(meScore);
        }

        // Integer Random.Range excludes the maximum, so the draw is -169..168. The loop redraws
        // any value within 3 of centre: 2 is rejected while -4 or 4 is kept, so every trial falls
        // in one answer band.
        location = UnityEngine.Random.Range(-169, 169);
        while (location < 4 && location > -4)
        {
            location = UnityEngine.Random.Range(-169, 169);
        }
        // The stimulus appears one second later; the answer buttons stay locked until then.
        Invoke("setStimuli", 1);
        indice++;

        // With 20 repetitions, the call that moves indice from 20 to 21 has just saved trial 20,
        // so score holds 20 entries here.
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                String[] me = new String[3];
                me[0] = score[i].Indice.ToString();
                me[1] = score[i].RespuestaUsuario;
                me[2] = "False";

                // The third column is True only when the saved answer is exactly "ALINEADO", that
                // is, when the pressed button's band contained the stimulus offset.
                if (me[1].Equals("ALINEADO"))
                {
                    me[2] = "True";
                }
                renderScore.Add(me);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            // The results panel is parented under the object tagged TestParent, not under this
            // object, which is destroyed right after.
            GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);

            closeNowImplicitLearning();
        }
    }

    public void closeNowImplicitLearning()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Called through Invoke from continuar: moves the stimulus to (location, 40) and unlocks the
    /// answer buttons, which also disables continue.
    /// </summary>
    void setStimuli()
    {
        stimuli.gameObject.SetActive(true);
        stimuli.GetComponent<RectTransform>().localPosition = new Vector2(location, 40);
        blockButtonsForTest(false);
    }

    /// <summary>
    /// When indice is 0, marks preset2 green and disables only this button, so each button can be
    /// tried once. In a trial, locks the buttons, which enables continue, and accepts only offsets
    /// -169..-63. For example, -100 gives ALINEADO and -30 gives NO ALINEADO.
    /// </summary>
    public void left1Pressed()
    {
        if (indice == 0)
        {
            preset2.color = correctAns;
            left1Button.interactable = false;
        }
        else
        {
            blockButtonsForTest(true);

            if (location <= -63 && location >= -169)
            {
                stimuli.color = correctAns;
                respuestaUsuario = "ALINEADO";
            }
            else
            {
                stimuli.color = wrongAns;
                respuestaUsuario = "NO ALINEADO";
            } 
        }
        
    }


    /// <summary>
    /// Same pattern as left1Pressed, pairing with preset1 when indice is 0 and accepting offsets
    /// -62..-4.
    /// </summary>
    public void left2Pressed()
    {
        if (indice == 0)
        {
            preset1.color = correctAns;
            left2Button.interactable = false;
        }
        else
        {
            blockButtonsForTest(true);

            if (location <= -4 && location >= -62)
            {
                stimuli.color = correctAns;
                respuestaUsuario = "ALINEADO";
            }
            else
            {
                stimuli.color = wrongAns;
                respuestaUsuario = "NO ALINEADO";
            } 
        }
        
    }

    /// <summary>
    /// Same pattern, pairing with preset4 when indice is 0 and accepting offsets 63..169.
    /// </summary>
    public void right1Pressed()
    {
        if (indice == 0)
        {
            preset4.color = correctAns;
            right1Button.interactable = false;
        }
        else
        {
            blockButtonsForTest(true);

            if (location >= 63 && location <= 169)
            {
                stimuli.color = correctAns;
                respuestaUsuario = "ALINEADO";
            }
            else
            {
                stimuli.color = wrongAns;
                respuestaUsuario = "NO ALINEADO";
            } 
        }
        
    }

    /// <summary>
    /// Same pattern, pairing with preset3 and accepting offsets 4..62; the four bands together
    /// cover every offset continuar can draw.
    /// </summary>
    public void right2Pressed()
    {
        if (indice == 0)
        {
            preset3.color = correctAns;
            right2Button.interactable = false;
        }
        else
        {
            blockButtonsForTest(true);

            if (location >= 4 && location <= 62)
            {
                stimuli.color = correctAns;
                respuestaUsuario = "ALINEADO";
            }
            else
            {
                stimuli.color = wrongAns;
                respuestaUsuario = "NO ALINEADO";
            } 
        }
        
    }

    /// <summary>
    /// Opens a PopPauseMenu under TestParent, passing the experiment name wrapped in the configured
    /// pause text, plus this object.
    /// </summary>
    public void pauseExperiment()
    {
        GameObject pause = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        pause.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    void showNumber()
    {
        if (stimuliConstruct.Length == 7)
        {
            CancelInvoke();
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
            stimuliConstruct = stimuliConstruct + selectedItem;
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

    /// <summary>
    /// Answer buttons and continue are always set to opposite states: true enables only continue,
    /// false enables only the four answer buttons.
    /// </summary>
    private void blockButtonsForTest(Boolean blocked)
    {
        left1Button.interactable = !blocked;
        left2Button.interactable = !blocked;
        right1Button.interactable = !blocked;
        right2Button.interactable = !blocked;
        continueButton.interactable = blocked;
    }

    void speechNow(int indexVoice)
    {
        voces[indexVoice].Play();
    }

    // Update is called once per frame
    void Update() {
        // Space acts as the continue button, but only while continue is interactable, so it cannot
        // skip an unanswered trial.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if(continueButton.interactable == true)
                {
                    continuar();
                }
                
            }
        }
    }


}
