/*
 * Asks the astigmatism question twice, once per eye: the start text covers one eye, and the first
 * answer switches the text to the other. Each answer comes from a button or the C and M keys, sets
 * respuestaUsuario to 'SI' or 'NO' and calls continuar, which adds one result row. The second
 * answer opens a ResultsManager popup with two rows and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Astigmatism : MonoBehaviour
{
    //número de repeticiones
    public readonly int REPETICIONES = 20;
    //nombre del experimento
    private string experimentName = "Astigmatism";

    public Button pauseButton;
    public Button esPalabraButton;
    public Button noEsPalabraButton;
    public Text info;
    /// <summary>
    /// Counts the answers given; continuar increments it before building the row, so it is 1 for
    /// the first eye and 2 for the second.
    /// </summary>
    private int indice;
    private List<AstigmatismScore> score;
    private AstigmatismScore gIScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;

    //flags
    public bool testFlag;
    private OperacionesLogicasGenerales olg;
    //datos para generar el estímulo aleatorio
    private int lastNumber;
    //datos para guardar en el score
    private string respuestaCorrecta;
    private string respuestaUsuario;
    private string muestra;
    //datos de estímulos
    private List<string> words;

    private void Start()
    {
        newAstigmatism();
        SessionToken.experiment = experimentName;
    }

    public void newAstigmatism()
    {
        indice = 0;
        lastNumber = 0;
        score = new List<AstigmatismScore>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        olg = new OperacionesLogicasGenerales();
        words = new List<string>();
        testFlag = true;
        respuestaUsuario = "";
        info.text = "Cubra su ojo izquierdo sin presionarlo. ¿Puede ver un conjunto de líneas (1-2-3-4-5-6-7) que sea más oscura o más nítida que las demás?";

        populateWords();

    }

    /// <summary>
    /// Opens the pause popup under the TestParent object, passing this game object and the pause
    /// message built around the experiment name.
    /// </summary>
    public void pauseExperiment()
    {
        GameObject pausa = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        PopPauseMenu pauseMenu = pausa.GetComponent<PopPauseMenu>();
        pauseMenu.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// Runs on each answer: it sets the prompt for the second eye, then records the answer just
    /// given.
    /// </summary>
    public void continuar()
    {
        info.text = "Ahora cubra su ojo derecho sin presionarlo. ¿Puede ver un conjunto de líneas (1-2-3-4-5-6-7) que sea más oscura o más nítida que las demás?";
        print("Terminamos!");
        print("");
        indice++;
        // Builds exactly one row per answer. The first row is labelled 'Ojo Izquierdo' and later
        // ones 'Ojo Derecho'; 'NO' gives 'Sin Astigmatismo' with flag True, and any other answer
        // gives 'Astigmatismo posible' with flag False.
        for (int i = 0; i < 1; i++)
        {
            string[] aux = new string[5];
            aux[0] = indice.ToString();
            aux[1] = respuestaUsuario;
            aux[2] = "Astigmatismo posible";
            aux[3] = "Ojo Derecho";
            aux[4] = "False";
            if (indice == 1) {
                aux[3] = "Ojo Izquierdo";
            }
            if (respuestaUsuario.Equals("NO")) {
                aux[2] = "Sin Astigmatismo";
                aux[4] = "True";
            }
            renderScore.Add(aux);
        }

        // The header names four columns, so the fifth, the True/False flag, has no header; the row
        // count passed as 2 matches the two rows built.
        if (indice == 2)
        {
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Análisis ");
            renderHeader.Add("Ojo Analizado");
            GameObject resultados = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            ResultsManager render = resultados.GetComponent<ResultsManager>();
            render.newExperimentResult(renderScore, renderHeader, 2);
            closeNowAstigmatism();
        }
    }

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

    public void closeNowAstigmatism()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The 'NO' answer; the M key triggers it while its button is interactable.
    /// </summary>
    public void noEsPalabra() {
        respuestaUsuario = "NO";
        continuar();
    }

    /// <summary>
    /// The 'SI' answer, also reached with the C key.
    /// </summary>
    public void esPalabra() {
        respuestaUsuario = "SI";
        continuar();
    }

    private void Update()
    {
        if (testFlag) //only if theres a test running
        {
            // Keys act only while the matching button is interactable, the same gate the UI
            // applies to clicks.
            if (Input.GetKeyDown(KeyCode.C) && esPalabraButton.interactable)
            {
                esPalabra();
            }
            if (Input.GetKeyDown(KeyCode.M) && noEsPalabraButton.interactable)
            {
                noEsPalabra();
            }
            
        }
    }
}

public class AstigmatismScore {
    private int indice;
    private string respuestaUsuario;
    private string muestra;

    public int Indice {
        get { return indice; }
        set { indice = value; }
    }

    public string RespuestaUsuario {
        get { return respuestaUsuario; }
        set { respuestaUsuario = value; }
    }

    public string Muestra
    {
        get { return muestra; }
        set { muestra = value; }
    }
}
