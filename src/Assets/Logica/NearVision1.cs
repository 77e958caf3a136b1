/*
 * Asks once whether the user can read every line of text, including the smallest. The answer comes
 * from the two buttons or the C and M keys. Either answer calls continuar at once, which builds a
 * single result row, hands it to a ResultsManager created under the TestParent object and destroys
 * this component, so each instance records exactly one response. NearVision1Score is a plain
 * holder for an index, an answer and a sample.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NearVision1 : MonoBehaviour
{
    public Button pauseButton, esPalabraButton, noEsPalabraButton;
    public Text info;

    private int indice;   //Se utiliza para contar el numero de estimulos presentados al usuario.

    private List<NearVision1Score> score;
    private NearVision1Score gIScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores, popUpPause;

    public bool testFlag;

    OperacionesLogicasGenerales olg;
    int lastNumber;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Near Vision 1";

    string respuestaCorrecta, respuestaUsuario, muestra;

    List<string> words;

    void Start()
    {
        newNearVision1();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// The lists are recreated before populateWords runs, so calling this again does not duplicate
    /// the word list.
    /// </summary>
    public void newNearVision1()
    {
        indice = 0;
        lastNumber = 0;

        score = new List<NearVision1Score>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        olg = new OperacionesLogicasGenerales();
        words = new List<string>();

        testFlag = true;

        respuestaUsuario = "";

        info.text = "¿Puede leer todas las líneas de texto incluyendo las mas pequeñas?.";

        populateWords();

    }

    public void pauseExperiment()
    {
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// The loop body runs exactly once and produces one row made of index "1", the raw answer and
    /// an analysis label.
    /// </summary>
    public void continuar()
    {
        print("Terminamos!");

        print("");

        for (int i = 0; i < 1; i++)
        {
            string[] auxScore = { "1", respuestaUsuario, "Vision < 40CM"};

            // Only "SI" gives the label "Vision > 40CM". "NO", or an empty answer if continuar is
            // called directly, keeps "Vision < 40CM".
            if(respuestaUsuario.Equals("SI"))
            {
                auxScore[2] = "Vision > 40CM";
            }
            renderScore.Add(auxScore);
        }

        renderHeader.Add("Índice");
        renderHeader.Add("Respuesta usuario");
        renderHeader.Add("Análisis ");



        // The count argument is 1 because only one row is produced.
        Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, 1);
        // The component is destroyed right after the results are handed over, so later clicks or
        // key presses cannot add rows.
        closeNowNearVision1();
    }
        /*
     * Populacion de palabras.
     */
    private void populateWords()
    {
        words.Add("Congelado");
        words.Add("Verdaderamente");
        words.Add("Vejez");
        words.Add("Húmedo");
        words.Add("Silla");
        words.Add("Beber");
        words.Add("Enfermero");
        words.Add("Perder");
        words.Add("Estirar");
        words.Add("Cuadrado");
        words.Add("Mar");
        words.Add("Judío");
        words.Add("Debidamente");
        words.Add("Vino");
        words.Add("Carne");
        words.Add("Tren");
        words.Add("Calle");
        words.Add("Encerrar");
        words.Add("Conejo");
        words.Add("Valioso");
        words.Add("Desbordar");
        words.Add("Pitonizado");
        words.Add("Pragmento");
        words.Add("Vortar");
        words.Add("Temporante");
        words.Add("Desextremar");
        words.Add("Calerante");
        words.Add("Glameante");
        words.Add("Inperdido");
        words.Add("Liñantropo");
        words.Add("Corplejo");
        words.Add("Variblezcó");
        words.Add("Pelamente");
        words.Add("Billetar");
        words.Add("Relagado");
        words.Add("Inaviso");
    }

    public void closeNowNearVision1()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Records "NO" and immediately ends the test through continuar, with no separate confirm step.
    /// </summary>
    public void noEsPalabra()
    {
        respuestaUsuario = "NO";
        continuar();
    }

    /// <summary>
    /// Records "SI" and immediately ends the test the same way.
    /// </summary>
    public void esPalabra()
    {
        respuestaUsuario = "SI";
        continuar();
    }

    void Update()
    {
        // C maps to "SI" and M to "NO", and each key works only while its button is interactable.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (esPalabraButton.interactable == true)
                {
                    esPalabra();
                }
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                if (noEsPalabraButton.interactable == true)
                {
                    noEsPalabra();
                }
            }
        }
    }
}

public class NearVision1Score
{
    private int indice;
    private string respuestaUsuario;
    private string muestra;

    public int Indice
    {
        get
        {
            return indice;
        }

        set
        {
            indice = value;
        }
    }

    public string RespuestaUsuario
    {
        get
        {
            return respuestaUsuario;
        }

        set
        {
            respuestaUsuario = value;
        }
    }

    public string Muestra
    {
        get
        {
            return muestra;
        }

        set
        {
            muestra = value;
        }
    }
}
