/*
 * Runs a detection task of REPETICIONES trials. Each press of continue records the previous
 * trial's answers and shows a new sprite from listaDeestimulos, which counts as containing the
 * target when its index is above 7. The participant answers with the buttons or the C and M keys.
 * blockButtonsForTest keeps the answer buttons and continue in opposite states, so each trial
 * needs one answer before the next continue. After the last trial the scores become string rows
 * for a ResultsManager instantiated under the object tagged TestParent, and this object destroys
 * itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignalDetection : MonoBehaviour
{
    public readonly int REPETICIONES = 20;
    private string experimentName = "Signal Detection";

    public Button pauseButton;
    public Button detectadoButton;
    public Button noDetectadoButton;
    public Button continueButton;
    public Text info;
    /// <summary>
    /// Trial counter: 0 before the first stimulus, then the number of the trial on screen. For
    /// example, continuar with indice 5 records trial 5 and shows trial 6.
    /// </summary>
    private int indice;
    private List<SignalDetectionScores> score;
    private SignalDetectionScores sdScore;

    //RenderIn
    private List<String> renderHeader;
    private List<String[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    public Boolean testFlag;


    private OperacionesLogicasGenerales olg;

    public List<Sprite> listaDeestimulos;
    public Image renderer;

    /// <summary>
    /// Index of the sprite on screen. It is passed back to getRandomNoRepeat as its third argument
    /// and offset by 7 when the target image is revealed.
    /// </summary>
    private int lastNumber;
    
    private String respuestaUsuario;
    private String respuestaCorrecta;
    /// <summary>
    /// True only while a target stimulus (index above 7) is unanswered. The first answer clears it,
    /// so the sprite swap happens at most once per trial.
    /// </summary>
    private Boolean showCorrect;

    // Use this for initialization
    void Start()
    {
        newSignalDetection();
        SessionToken.experiment = experimentName;
    }
    public void newSignalDetection()
    {
        indice = 0;
        score = new List<SignalDetectionScores>();
        renderHeader = new List<String>();
        renderScore = new List<String[]>();
        olg = new OperacionesLogicasGenerales();
        lastNumber = 0;
        // Black tint at start. An Image multiplies its sprite by this colour, and continuar
        // switches it to white when the first stimulus appears.
        renderer.color = new Color32(0,0,0,255);
        showCorrect = false;

        blockButtonsForTest(true);
        testFlag = true;
        info.text = "Encuentre patrones lineales en la imagen.";
    }

    public void continuar()
    {
        // Enables the answer buttons and disables continue, so continue stays unusable until
        // detectedPressed or notDetected runs.
        blockButtonsForTest(false);
        if(indice <= REPETICIONES){
            if (indice != 0)
            {
                sdScore = new SignalDetectionScores();

                sdScore.Indice = indice;
                sdScore.RespuestaUsuario = respuestaUsuario;
                sdScore.RespuestaCorrecta = respuestaCorrecta;
               
                score.Add(sdScore);
                // After trial 20 is stored, raising indice to 21 and recursing sends the call into
                // the results branch instead of showing a 21st stimulus.
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }

            renderer.color = new Color32(255, 255, 255, 255);

            lastNumber =  olg.getRandomNoRepeat(0, 14, lastNumber);
            respuestaCorrecta = "NO DETECTADO";
            // Indices above 7 are treated as target images: 9 gives DETECTADO, 3 gives NO
            // DETECTADO.
            if (lastNumber > 7)
            {
                respuestaCorrecta = "DETECTADO";
                showCorrect = true;
            }
            print(lastNumber+" Selected");
            renderer.sprite = listaDeestimulos[lastNumber];
            indice++;
        }else{
            print("Terminamos!");
            print("");
            for (int j = 0; j < score.Count; j++)
            {

                String[] row = new String[4];
                row[0] = score[j].Indice.ToString();
                row[1] = score[j].RespuestaUsuario;
                row[2] = score[j].RespuestaCorrecta;
                // The last column becomes True when the user's answer string equals the correct
                // one.
                row[3] = "False";
                if (score[j].RespuestaUsuario.Equals(score[j].RespuestaCorrecta))
                {
                    row[3] = "True";
                }
             
                renderScore.Add(row);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
           


            // Results are shown by a new experimentScores instance parented under the TestParent
            // object, after which this component is destroyed.
            GameObject testParent_ = GameObject.FindWithTag("TestParent");
            GameObject buildObject_ = Instantiate(experimentScores, testParent_.transform);
            ResultsManager rm = buildObject_.GetComponent<ResultsManager>();
            rm.newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowSignalDetection();
        }
    }

    public void closeNowSignalDetection() {
        Destroy(this.gameObject);
    }

    public void detectedPressed() {
        respuestaUsuario = "DETECTADO";
        if (showCorrect)
        {
            // Shows the sprite 7 places further on, e.g. index 9 shows entry 16, so the list needs
            // an entry at index + 7 for every target index.
            renderer.sprite = listaDeestimulos[lastNumber+7];
            showCorrect = false;
        }
        blockButtonsForTest(true);
    }

    public void notDetected()
    {
        respuestaUsuario = "NO DETECTADO";
        if (showCorrect)
        {
            renderer.sprite = listaDeestimulos[lastNumber + 7];
            showCorrect = false;
        }
        blockButtonsForTest(true);
    }

    //RESPONDER POR TECLADO
    void Update()
    {
        if (testFlag)
        {
            // C, M and Space act only when the matching button is interactable, so the keyboard
            // follows the same turn order as the buttons.
            if (Input.GetKeyDown(KeyCode.C) && detectadoButton.interactable)
            {
                detectedPressed();
            }

            if (Input.GetKeyDown(KeyCode.M) && noDetectadoButton.interactable)
            {
                notDetected();
            }

            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
        }
    }

    public void pauseExperiment() {
        GameObject testParent_ = GameObject.FindWithTag("TestParent");
        GameObject buildObject_ = Instantiate(popUpPause, testParent_.transform);
        PopPauseMenu pp = buildObject_.GetComponent<PopPauseMenu>();
        // The pause pop-up receives a message built from ConfGeneral text around experimentName,
        // plus this experiment's game object.
        pp.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    private void blockButtonsForTest(Boolean blocked) {

        detectadoButton.interactable = !blocked;
        noDetectadoButton.interactable = !blocked;
        continueButton.interactable = blocked;
        
    }

}
