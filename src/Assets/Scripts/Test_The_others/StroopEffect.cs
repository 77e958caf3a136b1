/*
 * Runs a three-phase Stroop task of 60 trials. Each press of Continue (or Space) scores the trial
 * just answered and then shows the next stimulus. Trials 1–21 show a word in white and ask for the
 * word, trials 22–41 show "XXXX" in a color and ask for the color, and trials 42–60 show a word in
 * an independently chosen color and ask for the color. The color buttons (or the C, M and B keys)
 * only store the answer and swap which controls are interactive, so answering and advancing
 * alternate. After trial 60 the rows go to a new ResultsManager instance and this object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Windows;
using Mono.Data.Sqlite;
using System.Security.Cryptography;
using UnityEngine.Networking;

public class StroopEffect : MonoBehaviour
{
    /// <summary>
    /// Total number of trials; continuar keeps presenting while indice is at most this value and
    /// builds the results once indice passes it.
    /// </summary>
    public readonly int REPETICIONES = 60;
    public Text stimul;
    public Text info;
    public Button redButton, blueButton, greenButton, continueButton;
    public GameObject experimentScores, popUpPause;


    private string stimulConstruct = "", experimentName = "Stroop Effect";
    /// <summary>
    /// indice counts the trials shown so far and is also the 1-based number of the trial on screen;
    /// fase chooses how the next stimulus is built.
    /// </summary>
    private int aciertos, fallas, indice, blocks, fase;
    private double stimulTime, testTime;
    private string  respUsuario;
    private bool testFlag;
    private int maxLenght;
    private List<StroopEffectScores> score;
    private StroopEffectScores seScore;

    private string respuestaUsuario, respuestaCorrecta;

    private List<string> renderHeader;
    private List<string[]> renderScore;



    // Use this for initialization
    void Start()
    {
       
        newStroopEffect();
        SessionToken.experiment = experimentName;

    }
    
    /// <summary>
    /// Resets the counters and lists and leaves only Continue enabled, so the first continuar call
    /// starts trial 1 without scoring anything.
    /// </summary>
    public void newStroopEffect()
    {
       
        fase = 1;
        testFlag = true;
        indice = 0;

        seScore = new StroopEffectScores();
        score = new List<StroopEffectScores>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();

        info.text = "Experimento de palabras: Seleccione la opción según el \"TEXTO\" escrito. \r\n" +
           "PARA INICIAR PRESIONE CONTINUAR";

        blockButtonsForTest(true);

        stimul.text = "----";
        
    }

    /// <summary>
    /// Each answer handler stores a fixed label and re-blocks the color buttons, which enables
    /// Continue, so one answer is taken per trial.
    /// </summary>
    public void redButtonPressed()
    {
        respuestaUsuario = "ROJO";
        blockButtonsForTest(true);
    }

    public void blueButtonPressed()
    {
        respuestaUsuario = "AZUL";
        blockButtonsForTest(true);
    }

    public void greenButtonPressed()
    {
        respuestaUsuario = "VERDE";
        blockButtonsForTest(true);
    }

    /// <summary>
    /// Disabling Continue first stops Space from advancing a second time before an answer is given.
    /// </summary>
    public void continuar()
    {
        continueButton.interactable = false;

         

        // For indice 0 to 60 a trial is scored, shown, or both; indice 61 is reached only through
        // the recursive call below and builds the results.
        if (indice <= REPETICIONES)
        {
            blockButtonsForTest(false);

            // The three checks run in order and the last true one wins: indice 0–20 keeps phase 1,
            // 21–40 sets phase 2, and 41 or more sets phase 3.
            if (indice >= 0)
            {
                fase = 1;
                info.text = "Primera sección - Experimentó de palabras: Seleccione la opción según el \"TEXTO\" escrito";
            }

            if (indice >= 21)
            {
                fase = 2;
                info.text = "Experimento de colores: Seleccione la opción según el \"COLOR\" del texto" ;

                // Only on the first trial of a new phase, a 3-second forced pause blocks every
                // control while the new instructions animate.
                if(indice == 21)
                    forcePauseOne();
            }

            if (indice >= 41)
            {
                fase = 3;
                info.text = "Experimento de palabras y colores: Seleccione el \"COLOR\" y no la palabra.";

                if (indice == 41)
                    forcePauseOne();

            }

            // indice 0 means nothing has been shown yet, so there is no trial to score.
            if ( indice != 0)
            {
                seScore = new StroopEffectScores();
                seScore.Indice = indice;                
                seScore.RespuestaUsuario = respuestaUsuario;
                seScore.RespuestaCorrecta = respuestaCorrecta;

                // The label describes the trial being closed, which was shown before indice
                // advanced. For example, at indice 21 the trial was built as a words trial, so it
                // is labeled PALABRAS even though fase is already 2.
                switch (indice <= 21 ? 1 : indice <= 41 ? 2 : 3) //la fase del ensayo que termina
                {
                    case 1:
                        seScore.Fase = "PALABRAS";
                        break;
                    case 2:
                        seScore.Fase = "COLORES";
                        break;
                    case 3:
                        seScore.Fase = "PALABRAS Y COLORES";
                        break;
                }
                
          

                seScore.Correcto = false;
                seScore.Correcto |= respuestaUsuario.Equals(respuestaCorrecta);

                score.Add(seScore);
                // After trial 60 is scored no new stimulus is needed; raising indice to 61 and
                // recursing goes straight to the results branch.
                if (indice == REPETICIONES) { indice++; continuar(); return; }

            }


            indice = indice + 1;
            
            switch(fase) {

                case 1:
                    // Phase 1 resets the text to white so that only the word carries the answer.
                    setTextColorStimuli(new Color32(255, 255, 255, 255));
                    testDePalabras();
                    
                break;

                case 2:
                    // Phase 2 hides the word, so the color set by testDeColores is the only cue
                    // and also the expected answer.
                    setTextStimuli("XXXX");
                    testDeColores();
                break;

                case 3:
                    // testDeColores runs second and overwrites respuestaCorrecta, so the color is
                    // what gets scored: "ROJO" drawn in green expects VERDE.
                    testDePalabras();
                    testDeColores();
                break;

            }
            
        }
        else
        {
            // Each row holds the index, phase, user answer, correct answer and correctness flag.
            for (int i = 0; i < score.Count; i++)
            {
                renderScore.Add(new string[] { score[i].Indice.ToString() ,  score[i].Fase, score[i].RespuestaUsuario, score[i].RespuestaCorrecta, score[i].Correcto.ToString() });
            }


            renderHeader.Add("Índice");
            renderHeader.Add("Fase");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");


            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);

            closeNowStroopEffect();
        }

    }

    /// <summary>
    /// Disables every button, including Continue; endForcePause enables the color buttons again
    /// after 3 seconds.
    /// </summary>
    private void forcePauseOne()
    {
        blockButtonsForTest(true);
        continueButton.interactable = false;
        info.GetComponent<Animation>().Play();
        Invoke("endForcePause", 3f);
    }

    private void endForcePause()
    {
        blockButtonsForTest(false);
    }

    private void testDePalabras()
    {
        string[] words = { "ROJO", "VERDE", "AZUL" };
        int rand1 = UnityEngine.Random.Range(0, words.Length);
        setTextStimuli(words[rand1]);
        respuestaCorrecta = words[rand1];
    }

    /// <summary>
    /// The colors and words arrays follow the same order (red, green, blue), so one random index
    /// gives both the shown color and its name. Integer Random.Range excludes the upper bound, so
    /// the index is 0, 1 or 2.
    /// </summary>
    private void testDeColores()
    {
        Color32[] colors = { new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255) };
        int rand2 = UnityEngine.Random.Range(0, colors.Length);
        string[] words = { "ROJO", "VERDE", "AZUL" };
        respuestaCorrecta = words[rand2];
        setTextColorStimuli(colors[rand2]);
    }


    private void setTextStimuli(String phrase)
    {
        stimul.text = phrase;
    }

    private void setTextColorStimuli(Color32 color)
    {
        stimul.color = color;
    }
    


    public void closeNowStroopEffect()
    {        
        Destroy(gameObject);
    }

    public void pauseExperiment()
    {
        Instantiate(popUpPause,
        GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// true enables only Continue and false enables only the three color buttons, so the two groups
    /// are never interactive together.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        redButton.interactable = !blocked;
        blueButton.interactable = !blocked;
        greenButton.interactable = !blocked;
        continueButton.interactable = blocked;
    }
    

    /// <summary>
    /// Each shortcut checks its button's interactable state, so the keys follow the same
    /// answer/continue alternation as the buttons.
    /// </summary>
    void Update()
    {
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }

            if (Input.GetKeyDown(KeyCode.C) && redButton.interactable)
            {
                redButtonPressed();
            }

            if (Input.GetKeyDown(KeyCode.M) && blueButton.interactable)
            {
                blueButtonPressed();
            }

            if (Input.GetKeyDown(KeyCode.B) && greenButton.interactable)
            {
                greenButtonPressed();
            }

        }
    }
}

/// <summary>
/// Plain record of one scored Stroop trial.
/// </summary>
public class StroopEffectScores
{

    private int indice;
    private string respuestaUsuario, respuestaCorrecta;
    private string fase;
    private bool correcto;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public string Fase { get => fase; set => fase = value; }
    public bool Correcto { get => correcto; set => correcto = value; }
}
