/*
 * Runs a cueing task of REPETICIONES trials driven by a chain of Invoke calls. After continue the
 * face sprite turns after 1 to 5 s, its eyes shift left or right after another 1 to 5 s, and a
 * target appears 300 units left or right after a further 0 to 5 s, with gaze and target side drawn
 * independently. A 0.01 s timer starts when the target appears and stops when found is pressed
 * (button or B key); found is enabled as soon as the face turns. Each later continue records the
 * previous trial, and after the last one the rows go to a ResultsManager under the TestParent
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpatialCueing : MonoBehaviour
{
    public readonly int REPETICIONES = 20;
    private string experimentName = "Spatial Cueing";
    public Image activePasiveDistractor;
    public Image stimuli;
    public GameObject eyes;
    public List<Sprite> faces;
    public Button continueButton;
    public Button foundButton;
    public Button pauseButton;

    public Text info;

    private List<SpatialCueingScores> score;
    private SpatialCueingScores scScore;

    //RenderIn
    private List<String> renderHeader;
    private List<String[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    private Boolean testFlag;


    //Experiment
    private double tiempo;
    private float inicio;

    private int indice;
    private String tiempoRespuesta;
    /// <summary>
    /// Gaze and target sides from the latest moveEyes and setRealStimuli calls. They can still hold
    /// an earlier trial's values when those calls never ran, which is why a trial with tiempo 0
    /// stores a dash.
    /// </summary>
    private Boolean izquierdaO;
    private Boolean izquierdaS;

    // Use this for initialization
    void Start()
    {
        newSpatialCueing();
        SessionToken.experiment = experimentName;
    }
    public void newSpatialCueing()
    {
        info.text = "Presione continuar para iniciar";
        blockButtonsForTest(true);
        testFlag = true;
        tiempo = 0;
        indice = 0;
        // x = -10000 serves as the parked position for the target and the eyes between phases.
        stimuli.transform.localPosition = new Vector2(-10000, 0);
        eyes.transform.localPosition = new Vector2(-10000, 0);
        scScore = new SpatialCueingScores();
        score = new List<SpatialCueingScores>();
        renderScore = new List<String[]>();
        renderHeader = new List<String>();
    }

    public void continuar()
    {
        continueButton.interactable = false;
        eyes.transform.localPosition = new Vector2(0, 0);
        // faces[0] is the face before the turn; turnDistractor switches to faces[1].
        activePasiveDistractor.sprite = faces[0];
        eyes.transform.localPosition = new Vector2(-10000, 0);
        stimuli.transform.localPosition = new Vector2(-10000, 0);
        if (indice <= REPETICIONES)
        {
            if (indice != 0) {
                scScore = new SpatialCueingScores();
                scScore.Indice = indice;
                scScore.Tiempo = tiempo;
                scScore.Ojos = "DERECHA";
                if (izquierdaO)
                {
                    scScore.Ojos = "IZQUIERDA";
                }
                scScore.Ubicacionestimulo = "DERECHA";
                if (izquierdaS)
                {
                    scScore.Ubicacionestimulo = "IZQUIERDA";
                }
                // tiempo is 0 when found was pressed before the target appeared, because
                // CancelInvoke then removed the rest of the chain, so the sides are replaced with
                // a dash.
                if (tiempo == 0) {
                    scScore.Ojos = "-";
                    scScore.Ubicacionestimulo = "-";
                }
                scScore.EnTiempo = true;
                // EnTiempo is true only for a positive time: 0.42 s gives True, and an early press
                // with 0 gives False.
                scScore.EnTiempo &=   tiempo > 0 ;
                score.Add(scScore);
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }
            indice++;
            
            // Starts the chain for the next trial. Resetting tiempo after scheduling is harmless
            // because the first callback runs at least 1 s later.
            Invoke("turnDistractor", UnityEngine.Random.Range(1f, 5f));
            tiempo = 0;
        }else{
            for (int j = 0; j < score.Count; j++)
            {
                String[] row = new String[5];
                row[0] = score[j].Indice.ToString();
                row[1] = score[j].Tiempo.ToString();
                row[2] = score[j].Ojos;
                row[3] = score[j].Ubicacionestimulo;
                row[4] = score[j].EnTiempo.ToString();
                renderScore.Add(row);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Tiempo");
            renderHeader.Add("Dirección ojos");
            renderHeader.Add("Ubicación estimulo");

            GameObject testParent_ = GameObject.FindWithTag("TestParent");
            GameObject buildObject_ = Instantiate(experimentScores, testParent_.transform);
            ResultsManager rm = buildObject_.GetComponent<ResultsManager>();
            rm.newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowSpatialCueing();
        }
    }

    public void pauseExperiment()
    {
        GameObject testParent_ = GameObject.FindWithTag("TestParent");
        GameObject buildObject_ = Instantiate(popUpPause, testParent_.transform);
        PopPauseMenu pp = buildObject_.GetComponent<PopPauseMenu>();
        pp.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    private void turnDistractor() {
        activePasiveDistractor.sprite = faces[1];
        // EnableButton
        Invoke("moveEyes",UnityEngine.Random.Range(1f, 5f));
        eyes.transform.localPosition = new Vector2(0, 0);
        // found becomes usable before the eyes move or the target appears, so early presses are
        // possible and are recorded with time 0.
        blockButtonsForTest(false);
    }

    private void moveEyes() {

        izquierdaO = UnityEngine.Random.value > .5f;
        // Gaze is shown as a 3-unit shift of the eyes, negative for left.
        eyes.transform.localPosition = new Vector2(3, 0);
        if (izquierdaO) {
            eyes.transform.localPosition = new Vector2(-3, 0);
        }

        // Target onset follows the gaze shift after 0 to 5 s, so it can come almost at once.
        Invoke("setRealStimuli", UnityEngine.Random.Range(0f, 5f));
    }

    private void setRealStimuli() {
        inicio = Time.time;
        // The timer starts exactly when the target is placed, so tiempo measures reaction from
        // target onset.
        InvokeRepeating("increaseTime", 0f, .01f);
        izquierdaS = UnityEngine.Random.value > .5f;
        stimuli.transform.localPosition = new Vector2(300, 0);
        if (izquierdaS)
        {
            stimuli.transform.localPosition = new Vector2(-300, 0);
        }
    }

    private void increaseTime() {
        tiempo = Time.time - inicio;
        info.text = tiempo.ToString();
    }

    public void closeNowSpatialCueing() {
        Destroy(this.gameObject);
    }

    public void found() {
        // CancelInvoke stops the timer and any still-pending step of the chain, so an early press
        // ends the trial without a target.
        CancelInvoke();
        blockButtonsForTest(true);
        // tiempo is still 0 when no timer tick has happened, so the participant is told the press
        // came too early.
        if (tiempo <= 0) {
            info.text = "Antes de tiempo";
        }
    }

    private void blockButtonsForTest(Boolean blocked)
    {

        // found and continue are always set opposite, so each trial needs one press before
        // continuing.
        foundButton.interactable = !blocked;
        continueButton.interactable = blocked;
        
    }

    //RESPONDER POR TECLADO
    void Update()
    {
        if (testFlag)
        {
            // Space and B act only while the matching button is interactable.
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }

            if (Input.GetKeyDown(KeyCode.B) && foundButton.interactable)
            {
                found();
            }
        }
    }

}
