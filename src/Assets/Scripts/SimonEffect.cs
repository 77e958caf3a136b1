/*
 * Runs a colour-response task of REPETICIONES trials. After each continue the stimul square turns
 * black, and after a random 1 to 3 s delay it becomes red or blue and moves left or right of
 * centre, with colour and side drawn independently. A repeating 0.01 s timer measures seconds
 * since the stimulus appeared. An answer of red or blue, by button or by the C and M keys, stops
 * the timer. Each later continue stores the previous trial's answers and time; after the last
 * trial the rows go to a ResultsManager under the TestParent object and this object destroys
 * itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SimonEffect : MonoBehaviour {
    public readonly int REPETICIONES = 20;

    public GameObject stimul;
    public Text info;
    public Button redButton;
    public Button blueButton;
    public Button continueButton;
    private string experimentName = "Simon Effect";

    //Data save
    private List<simonEffectScores> score;
    private simonEffectScores seScore;

    //RenderIn
    private List<String> renderHeader;
    private List<String[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    private Boolean testFlag;

    //Experiment
    private double tiempo;
    /// <summary>
    /// Time.time at stimulus onset; increaseTime subtracts it to get tiempo.
    /// </summary>
    private float inicio;
    private int indice;
    private String respuestaUsuario;
    private String respuestaCorrecta;
    // Use this for initialization
    void Start () {
        newSimonEffect();
        SessionToken.experiment = experimentName;
    }

    public void newSimonEffect() {
        info.text = "Presione continuar para iniciar";
        testFlag = true;
        
        blockButtonsForTest(true);
        indice = 0;
        tiempo = 0;
        seScore = new simonEffectScores();
        score = new List<simonEffectScores>();
        renderScore = new List<String[]>();
        renderHeader = new List<String>();
    }

    public void continuar() {
        // Only continue is disabled here. The answer buttons stay blocked from the previous answer
        // until disparadorIteracion enables them, so nothing can be pressed during the delay.
        continueButton.interactable = false;
        if (indice <= REPETICIONES)
        {
            Image image = stimul.GetComponent<Image>();
            image.color = new Color32(0, 0, 0, 255);
            
            // The delay is a random float from 1 to 3 seconds. Invoke finds the method by its name
            // string, so renaming disparadorIteracion means changing this string too.
            Invoke("disparadorIteracion",UnityEngine.Random.Range(1f, 3f));
            if (indice != 0) {
                seScore = new simonEffectScores();
                seScore.setIndice(indice);
                seScore.setRespuestaUsuario(respuestaUsuario);
                seScore.setRespuestaCorrecta(respuestaCorrecta);
                seScore.setTiempo(tiempo);
                score.Add(seScore);//Guarda el resultado de la iteración!
                // After trial 20 is stored, indice becomes 21 and the recursive call builds the
                // results.
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }
            indice++;
        }else{
            for (int j = 0; j < score.Count; j++) {

                String[] row = new String[5];
                row[0] = score[j].getIndice().ToString();
                row[1] = score[j].getRespuestaUsuario();
                row[2] = score[j].getRespuestaCorrecta();
                row[3] = score[j].getTiempo().ToString();
                // True when the answer matches the colour shown, compared as the strings ROJO and
                // AZUL.
                if (score[j].getRespuestaUsuario().Equals(score[j].getRespuestaCorrecta())) {
                    row[4] = "True";
                    
                } else {
                    row[4] = "False";
                }
               
                renderScore.Add(row);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Tiempo");



            GameObject testParent_ = GameObject.FindWithTag("TestParent");
            GameObject buildObject_ = Instantiate(experimentScores, testParent_.transform);
            ResultsManager rm = buildObject_.GetComponent<ResultsManager>();
            rm.newExperimentResult(renderScore, renderHeader, REPETICIONES);

            closeNowSimonEffect();
        }
    }

    public void closeNowSimonEffect() {
        Destroy(this.gameObject);
    }

    private void disparadorIteracion() {
        blockButtonsForTest(false);
        tiempo = 0;
        inicio = Time.time;
        // Starts increaseTime at once and then every 0.01 s; the answer handlers stop it with
        // CancelInvoke.
        InvokeRepeating("increaseTime", 0f, .01f);
        Boolean IzqDer = UnityEngine.Random.value > .5f;
        // Side and distance do not depend on the colour chosen below. Random.Range with ints
        // excludes the upper bound, so the distance is 120 to 199.
        int distancia = UnityEngine.Random.Range(120, 200);
        if (UnityEngine.Random.value > .5f)
        {
            Image image = stimul.GetComponent<Image>();
            image.color = new Color32(255, 0, 0, 255);
            respuestaCorrecta = "ROJO";
        }
        else
        {
            Image image = stimul.GetComponent<Image>();
            image.color = new Color32(0, 0, 255, 255);
           
            respuestaCorrecta = "AZUL";
        }
        if (IzqDer)
        {
            // Left placement uses the negative distance, e.g. 150 puts the stimulus at x = -150 in
            // its parent's local space.
            int distanciaNegativa = distancia * -1;
            stimul.transform.localPosition = new Vector2(distanciaNegativa, 0);
        }
        else
        {
            stimul.transform.localPosition = new Vector2(distancia, 0);
        }

    }

    private void increaseTime() {
        // tiempo changes only on timer ticks, so the stored value is the one from the last tick
        // before the answer.
        tiempo = Time.time - inicio;
        info.text = tiempo.ToString();
    }

    public void redButtonPressed() {
        respuestaUsuario = "ROJO";
        blockButtonsForTest(true);
        // CancelInvoke without arguments stops every pending Invoke on this component, which at
        // this point is the increaseTime timer.
        CancelInvoke();
    }

    public void blueButtonPressed() {
        respuestaUsuario = "AZUL";
        blockButtonsForTest(true);
        CancelInvoke();
    }

    private void blockButtonsForTest(Boolean blocked) {

        redButton.interactable = !blocked;
        blueButton.interactable = !blocked;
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

            if (Input.GetKeyDown(KeyCode.C) && redButton.interactable)
            {
                redButtonPressed();
            }

            if (Input.GetKeyDown(KeyCode.M) && blueButton.interactable)
            {
                blueButtonPressed();
            }
        }
    }

    public void pauseExperiment()
    {
        GameObject testParent_ = GameObject.FindWithTag("TestParent");
        GameObject buildObject_ = Instantiate(popUpPause, testParent_.transform);
        PopPauseMenu pp = buildObject_.GetComponent<PopPauseMenu>();
        pp.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }
}
