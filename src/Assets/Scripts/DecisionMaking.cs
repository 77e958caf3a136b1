/*
 * Runs a short questionnaire of five fixed Spanish-language scenarios, shown one at a time. Each
 * Yes or No answer, from the on-screen buttons or the C and M keys, is stored with the question's
 * position. continuar is the single step function: it records the answer to the question on screen
 * and shows the next one. After the last answer it builds result rows, opens the results view
 * under the object tagged TestParent and destroys this component's game object. newDecisionMaking
 * must run first, because it creates the lists and loads the questions that continuar reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DecisionMaking : MonoBehaviour
{
    public readonly int REPETICIONES = 20;

    private string experimentName = "Decision Making";

    public Button pauseButton;

    public Button yesButton;
    public Button noButton;
    public Text info;

    /// <summary>
    /// Counts continuar calls: 0 before anything is shown, then the 1-based number of the question
    /// on screen, so it doubles as the recorded question number.
    /// </summary>
    int indice;

    List<DecisionMakingScore> score;

    DecisionMakingScore gIScore;

    List<string> renderHeader;
    List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    OperacionesLogicasGenerales olg;

    public Text stimuli;
    List<string> words;

    int lastColor;
    string respuestaCorrecta;
    string respuestaUsuario;

    void Start()
    {
        newDecisionMaking();
        SessionToken.experiment = experimentName;
    }

    public void newDecisionMaking()
    {

        indice = 0;
        lastColor = 0;

        score = new List<DecisionMakingScore>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();

        words = new List<string>();
        olg = new OperacionesLogicasGenerales();
        testFlag = true;
        respuestaUsuario = "";

        info.text = "Responda Si o No según sea su criterio.";

        // addQuestions must run before continuar, which reads words. With indice 0 this first call
        // records nothing, shows words[0] and moves indice to 1.
        addQuestions();

        continuar();

    }

    public void pauseExperiment()
    {
        // FindWithTag returns null when no object carries the TestParent tag, and .transform then
        // throws. The pop-up receives this game object along with the message text.
        GameObject obj = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        obj.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    void addQuestions()
    {
        words.Add("Imagine que esta a punto de comprar una chaqueta avaluada en $250.000 pesos, más una calculadora avaluada por $30.000 mil pesos. Si el cajero muy amablemente le informa que en otra sucursal del almacén se encuentra la misma calculadora por $10.000 pesos menos, ¿usted decidiría comprarla? teniendo en cuenta que la otra sucursal esta a 20 minutos de la ubicación que se encuentra en este momento.");
        words.Add("Imagine que ha pagado una función de teatro que ha esperado ver, cuyo precio de entrada costo $21.000 mil pesos. Al entrar al teatro caminando por los pasillos, usted se da cuenta de que ha perdido la boleta de entrada, no tiene forma de encontrarla fácilmente y que no hay prueba de su compra por haberla pagado en persona. ¿Usted pagaría de nuevo para ver la función?");
        words.Add("¿Aceptaría una apuesta que le ofrece un 10% de probabilidad de ganar $95.000 pesos, que también considera un 90% de probabilidades de perder $5000 pesos?");
        words.Add("Imagine que su ciudad esta al borde de una catástrofe a causa de una enfermedad extremadamente contagiosa y masiva la cual se espera que inicialmente acabe con la vida de 600 personas. El programa científico del que usted hace parte propone dos posibles caminos para evitar que se siga propagando, sin embargo, estos traen consigo ciertas consecuencias. \r\n 1) El programa denominado con la letra A afirma que de las 600 solo morirán 200. \r\n 2) El programa denominado con la letra B afirma que habrá un tercio de probabilidades de que las iniciales 600 personas no mueran así evitando la propagación, pero también 2 tercios de probabilidad de que las mismas 600 personas mueran sin que se siga propagando la enfermedad. \r\n \r\n ¿Cuál es su elección? 1) = Si, 2) = No");
        words.Add("¿Pagaría por un billete de lotería cuyo valor es de $5000 mil pesos, que le ofrece un 10% de probabilidad de $100.000 mil pesos y un 90% de no ganar nada?");


    }

    public void continuar()
    {

        // Skipped on the setup call, so no answer is stored before a question was shown. With five
        // questions, the click at indice 1 stores question 1 and the click at indice 5 stores
        // question 5.
        if (indice != 0)
        {
            
            gIScore = new DecisionMakingScore();
            gIScore.Indice = indice;
            gIScore.RespuestaUsuario = respuestaUsuario;
            score.Add(gIScore);

        }

        // Guards words[indice]: after the fifth answer, indice equals words.Count and no question
        // is left to show.
        if (indice != words.Count)
        {
            stimuli.text = words[indice];

        }


        // Reached on the call that records the last answer, so the rows are built from score only
        // once.
        if (indice >= words.Count)
        {
            print("Terminamos!");
            print("");

            for (int z = 0; z < score.Count; z++)
            {

                string[] values = new string[3];
                values[0] = score[z].Indice + "";
                values[1] = score[z].RespuestaUsuario;
                // Every row carries the same constant third cell; answers are not judged against
                // anything.
                values[2] = "True";
                
                renderScore.Add(values);
            }

            renderHeader.Add("Pregunta");
            renderHeader.Add("Respuesta usuario");
            
            GameObject obj = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            // words.Count, 5 here, is passed as the number of items.
            obj.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, words.Count);
            closeNowDecisionMaking();
        }
        // Destroy only takes effect at the end of the frame, so this increment still runs after
        // the final call.
        indice++;
    }

    public void closeNowDecisionMaking()
    {
        Destroy(this.gameObject);
    }

    public void yesButtonPressed()
    {
        respuestaUsuario = "SI";
        continuar();
    }

    public void noButtonPressed()
    {
        respuestaUsuario = "NO";
        continuar();
    }

    void Update()
    {
        // C answers Yes and M answers No, but only while the matching button is interactable, so
        // the keys follow the same enabling as clicks.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (yesButton.interactable)
                {
                    yesButtonPressed();
                }
            }

            if (Input.GetKeyDown(KeyCode.M))
            {
                if (noButton.interactable)
                {
                    noButtonPressed();
                }
            }
        }

    }


}
