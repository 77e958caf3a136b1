/*
 * Runs a digit-matching task of REPETICIONES trials. After each continue the screen stays blank
 * for 2 s, shows a red digit string for 3 s, then a blue one for 3 s, then clears and enables the
 * PERTENECE and NO PERTENECE answers (buttons or C and M keys). The correct answer comes from
 * olg.buscarMatching on the two strings, each built by randomizeStimuli from diccionario. Every
 * continue after the first stores the previous trial. Once indice passes REPETICIONES, the rows go
 * to a ResultsManager under the TestParent object and this object destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SternbergSearch : MonoBehaviour
{
    public readonly int REPETICIONES = 20;
    private string experimentName = "Sternberg Search";
    /// <summary>
    /// Characters the samples are built from.
    /// </summary>
    private string diccionario = "123456789";
    public Button continueButton;
    public Button perteneceButton;
    public Button noPerteneceButton;
    public Text info;
    private int indice;
    private List<SternbergSearchScore> score;
    private SternbergSearchScore meScore;

    //RenderIn
    private List<String> renderHeader;
    private List<String[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    public Boolean testFlag;

    private String primerRespuesta;
    private String segundaRespuesta;
    private String muestraestimulo;
    /// <summary>
    /// Length of the latest sample. Each new length is requested with the previous one, so the blue
    /// sample's call receives the red sample's length.
    /// </summary>
    private int longStimuli;
    public Text stimuli;

    private Color32 red = new Color32(255, 0, 0, 255);

    private Color32 blue = new Color32(0, 0, 255, 255);

    private OperacionesLogicasGenerales olg;

    private String respuestaUsuario;
    private String respuestaCorrecta;

    // Use this for initialization
    void Start()
    {
        newSternbergSearch();
        SessionToken.experiment = experimentName;
    }
    public void newSternbergSearch() {
        longStimuli = 0;
        muestraestimulo = "";
        olg = new OperacionesLogicasGenerales();
        info.text = "Encuentre similitudes en el texto Rojo respecto al texto Azul";
        score = new List<SternbergSearchScore>();
        renderScore = new List<String[]>();
        renderHeader = new List<String>();
        blockButtonsForTest(true);
        testFlag = true;
    }

    public void continuar()
    {
        continueButton.interactable = false;
        print("Here we go");
        // The first press has nothing to store; every later press stores the trial answered just
        // before it.
        if (indice != 0)
        {
            meScore = new SternbergSearchScore();

            meScore.Indice=indice;
            meScore.RespuestaUsuario= respuestaUsuario;
            meScore.RespuestaCorrecta=respuestaCorrecta;
            // Both samples are kept joined by a dash, e.g. 372 and 15 become 372-15.
            meScore.Muestras= primerRespuesta+"-"+ segundaRespuesta;
            score.Add(meScore);
        }
        stimuli.text = "";
        // Blank for 2 s before the first sample. The display timing then continues through
        // name-based Invoke calls in showFirstStimuli and showSecondStimuli.
        Invoke("showFirstStimuli",2f);
        indice++;
        

        // indice is raised before this test, so the press with indice 20 stores trial 20, reaches
        // 21 and builds the results.
        if (indice > REPETICIONES)
        {

            print("Terminamos!");
            print("");
            for (int j = 0; j < score.Count; j++)
            {
                String[] row = new String[5];
                row[0] = score[j].Indice.ToString();
                row[1] = score[j].RespuestaUsuario;
                row[2] = score[j].RespuestaCorrecta;
                row[3] = score[j].Muestras;
                row[4] = "False";
                // True when the given answer string equals the correct one.
                if (score[j].RespuestaUsuario.Equals(score[j].RespuestaCorrecta))
                {
                    row[4] = "True";
                }
                renderScore.Add(row);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Muestras");

            GameObject testParent_ = GameObject.FindWithTag("TestParent");
            GameObject buildObject_ = Instantiate(experimentScores, testParent_.transform);
            ResultsManager rm = buildObject_.GetComponent<ResultsManager>();
            rm.newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowSternbergSearch();
        }
    }

    public void closeNowSternbergSearch() {
        Destroy(this.gameObject);
    }

    private void showFirstStimuli() {
        stimuli.color = red;
        primerRespuesta = randomizeStimuli();
        stimuli.text = primerRespuesta;
        Invoke("showSecondStimuli",3f);
    }

    private void showSecondStimuli() {
        stimuli.color = blue;
        segundaRespuesta = randomizeStimuli();
        stimuli.text = segundaRespuesta;
        Invoke("hideSecondStimuli",3f);
    }

    private void hideSecondStimuli() {
        respuestaCorrecta = "NO PERTENECE";
        // The correct answer is fixed only after both samples were shown, and the answer buttons
        // open only here, so no answer can be given while the samples are displayed.
        if (olg.buscarMatching(primerRespuesta,segundaRespuesta)) {
            respuestaCorrecta = "PERTENECE";
        }
        stimuli.text = "";
        blockButtonsForTest(false);
    }

    public void pauseExperiment()
    {
        GameObject testParent_ = GameObject.FindWithTag("TestParent");
        GameObject buildObject_ = Instantiate(popUpPause, testParent_.transform);
        PopPauseMenu pp = buildObject_.GetComponent<PopPauseMenu>();
        pp.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    public void pertenece() {
        respuestaUsuario = "PERTENECE";
        blockButtonsForTest(true);
    }

    public void noPertenece() {
        respuestaUsuario = "NO PERTENECE";
        blockButtonsForTest(true);
    }

    private String randomizeStimuli() {
        // The length comes from getRandomNoRepeat with bounds 1 and 7 and the previous length.
        longStimuli = olg.getRandomNoRepeat(1,7,longStimuli);
        muestraestimulo = "";
        for (int i = 0; i < longStimuli;i++) {
            // Appends one result per unit of longStimuli, passing the dictionary and the string
            // built so far.
            muestraestimulo += olg.getPredefinedNoRepeatRandom(diccionario, muestraestimulo);
        }
        return muestraestimulo;
    }

    private void blockButtonsForTest(Boolean blocked)
    {
        
        perteneceButton.interactable = !blocked;
        noPerteneceButton.interactable = !blocked;
        // The answer buttons and continue are always set opposite, which enforces
        // answer-then-continue.
        continueButton.interactable = blocked;

    }

    //RESPONDER POR TECLADO
    void Update()
    {
        if (testFlag)
        {
            // Space, C and M act only while the matching button is interactable.
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }

            if (Input.GetKeyDown(KeyCode.C) && perteneceButton.interactable)
            {
                pertenece();
            }

            if (Input.GetKeyDown(KeyCode.M) && noPerteneceButton.interactable)
            {
                noPertenece();
            }
        }
    }
}
