/*
 * Presents twelve written scenarios one at a time and records the likelihood label chosen for
 * each. Each of the eight answer handlers stores its label and calls continuar. continuar saves
 * the answer for the scenario on screen, shows the next one, and after the last one sends every
 * row to a ResultsManager and destroys this object. newTypicalReasoning fills the list and calls
 * continuar once, so the first scenario appears without recording an answer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Windows;
using System.Linq;
using Mono.Data.Sqlite;
using System.Security.Cryptography;
using UnityEngine.Networking;

public class TypicalReasoning : MonoBehaviour
{

    /// <summary>
    /// The run's length comes from words.Count rather than from this value.
    /// </summary>
    public readonly int REPETICIONES = 20;

    private string experimentName = "Typical Reasoning";

    public Button pauseButton;

    //Buttons
    public Button imposibleButton, nadaProbableButton, muyPocoProbable, pocoProbable, probablemente, quizasSi, muyProbable, totalmenteCierto;
    public Text info;

    private int indice;
    private List<TypicalReasoningScore> score;
    private TypicalReasoningScore gIScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    private OperacionesLogicasGenerales olg;

    public Text stimuli;
    /// <summary>
    /// Scenario texts in display order; indice into this list drives the whole run.
    /// </summary>
    private List<string> words;


    private int lastColor;
    private string respuestaCorrecta, respuestaUsuario;


    // Use this for initialization
    void Start()
    {
        newTypicalReasoning();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// After the questions are loaded, continuar is called with indice 0. That call only displays
    /// the first scenario and advances indice to 1.
    /// </summary>
    public void newTypicalReasoning()
    {
        indice = 0;
        lastColor = 0;
        
        score = new List<TypicalReasoningScore>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        words = new List<string>();
        olg = new OperacionesLogicasGenerales();

        testFlag = true;

        respuestaUsuario = "";

        info.text = "Responda cada pregunta acorde a su juicio propio";

        addQuestions();
        continuar();

    }


    public void pauseExperiment()
    {
        Instantiate(popUpPause,
        GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// Insertion order sets the display order and the 1-based number stored in each row.
    /// </summary>
    private void addQuestions()
    {
        words.Add("Jonathan tiene 42 años, ama la química. Lee revistas científicas y \r\n" +
            " Está interesado en la investigación. \r\n" +
            " \r\n" +
            "¿Que tan probable es que Johnatan juegue ajedrez como pasatiempo?" );

        words.Add("Miguel tiene 45 años, tiene una licenciatura en ciencias políticas. \r\n" +
            "Fue coronel de la fuerza armada, \r\n" +
            " \r\n" +
            " Habla Ruso y Árabe Fluidamente. \r\n" +
            " ¿Qué tan probable es que Miguel cultive flores como pasatiempo?" );

        words.Add("Ricardo tiene 27 años, solamente se graduó de la escuela. \r\n" +
            "Ama ir a museos y exhibiciones y vestirse de forma extravagante en eventos sociales. \r\n" +
            " ¿Qué tan probable es que Ricardo sea Fotógrafo?" );

        words.Add("Ana es reservada y un tanto tímida, pero disfruta trabajar con niños.\r\n" +
            " Ella siempre disfruta la escuela, particularmente las clases que tienen que ver con artesanía. \r\n" +
            " ¿Qué tan probable es que a Ana le gusta nadar como pasatiempo?" );

        words.Add("Jaime inició su trabajo en cuanto termino la escuela secundaria. \r\n" +
            " Con frecuencia habla en su radio de frecuencia ciudadana, y va a los eventos deportivos que puede. \r\n" +
            " ¿Qué tan probable es que Jaime sea conductor de camión y que juegue Softball como pasatiempo?" );

        words.Add("Mario tiene 19 años, fue expulsado de la secundaria. Ha trabajado desde entonces, ama montar en su motocicleta e ir al futbol. \r\n" +
            " ¿Qué tan probable es que Mario sea un mecánico automotriz juegue bolos como pasatiempo?" );

        words.Add("Carolina tiene 34 años, y es muy ambiciosa. Habla francés, Alemán y Español Con Fluidez,\r\n" +
            " Esta interesada en eventos políticos actuales. \r\n" +
            " ¿Qué tan probable es que Carolina sea corresponsal extranjera y que lea poesía como pasatiempo?" );

        words.Add("Jim tiene 40 años y está un poco pasado de peso. Ama el bueno vinos, y tiene una extensa colección de libros de cocina.\r\n" +
            " ¿Qué tan probable es que Jim sea un Chef profesional Quien Boxea como pasatiempo?" );

        words.Add("Linda era licenciada en Filosofía. Es brillante y atenta con los problemas de discriminación y justicia.\r\n" +
            " \r\n" +
            " ¿Qué tan probable es que Linda sea Cajera?" );

        words.Add("Laura se especializo en ingles, ama ir al teatro y leer poesia.\r\n" +
            "También esta interesada en la literatura francesa. \r\n" +
            "¿Que tan probable es que Laura sea estilista?" );

        words.Add("Ricardo tiene 50 años, ama su trabajo, pero no es tan bien apreciado por sus colegas.\r\n" +
            " Es soltero, Tímido, y no disfruta ir a eventos sociales. \r\n" +
            " ¿Qué tan probable es que Ricardo es un ingeniero quien juega voleibol como pasatiempo?" );

        words.Add("Helena tiene 26 años y es una persona muy sociable.\r\n" +
           "No esta interesada en la política, pero ama comprar ropa nueva y mirar revistas para chicas. \r\n" +
           "¿Que tan probable es que Helena se haya graduado como estudiante quien va con frecuencia a eventos de modelaje?" );



    }


    /// <summary>
    /// When scoring, indice is 1-based. After scenario k (words[k-1]) is answered, the call sees
    /// indice k, records it, shows words[k] and moves on to k+1.
    /// </summary>
    public void continuar()
    {
        // Skipped on the opening call, which happens before any answer exists.
        if (indice != 0)
        {
            gIScore = new TypicalReasoningScore();



            gIScore.Indice = indice;
            gIScore.RespuestaUsuario = respuestaUsuario;

            score.Add(gIScore);

        }


        // Guards the list index: when indice equals the count, the last scenario has just been
        // answered and nothing remains to show.
        if (indice != words.Count)
        {
            stimuli.text = words[indice];
        }

        // With twelve scenarios this runs on the call where indice is 12, after twelve answers
        // have been recorded.
        if (indice >= words.Count)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                // The third column is always True because these answers are not marked right or
                // wrong.
                renderScore.Add(new string[] { score[i].Indice.ToString(), score[i].RespuestaUsuario, "True" });
            }

            renderHeader.Add("Pregunta");
            renderHeader.Add("Respuesta usuario");

            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, words.Count);

            closeNowTypicalReasoning();


        }

    
        indice = indice + 1;

    }

    public void closeNowTypicalReasoning()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Each handler stores a fixed label and advances, so one press both answers the current
    /// scenario and shows the next.
    /// </summary>
    public void imposibleButtonPressed()
    {
        respuestaUsuario = "IMPOSIBLE";
        continuar();
    }

    public void nadaProbableButtonPressed()
    {
        respuestaUsuario = "NADA PROBABLE";
        continuar();
    }

    public void muyPocoProbableButtonPressed()
    {
        respuestaUsuario = "MUY POCO PROBABLE";
        continuar();
    }

    public void pocoProbableButtonPressed()
    {
        respuestaUsuario = "POCO PROBABLE";
        continuar();
    }

    public void probablementeButtonPressed()
    {
        respuestaUsuario = "PROBABLEMENTE";
        continuar();
    }

    public void quizasSiButtonPressed()
    {
        respuestaUsuario = "QUIZAS SI";
        continuar();
    }

    public void muyProbableButtonPressed()
    {
        respuestaUsuario = "MUY PROBABLE";
        continuar();
    }

    public void totalmenteCiertoButtonPressed()
    {
        respuestaUsuario = "TOTALMENTE CIERTO";
        continuar();
    }


    /// <summary>
    /// Answers arrive only through the button handlers; this Update reads no keys.
    /// </summary>
    void Update()
    {
        if (testFlag)
        {
            
        }
    }
}

/// <summary>
/// Record of one answered scenario; RespuestaCorrecta is not assigned in this file.
/// </summary>
public class TypicalReasoningScore
{

    private int indice;
    private string respuestaCorrecta, respuestaUsuario;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
