 /*
  * Runs a word-pair judgement task over REPETICIONES (20) trials. continuar saves the previous
  * answer, and two seconds later a random entry from a fixed list of 30 prompts is shown for three
  * seconds. The prompt is then cleared and two answer buttons, or the C and M keys, record
  * VERDADERO or FALSO, which re-enables continue. The expected answer depends only on the chosen
  * entry's position in the list. After the last trial each answer is compared with the expected
  * one, and the rows go to a ResultsManager before the object destroys itself.
  */
 using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class LevelsOfProcessing : MonoBehaviour {

    public Button continueButton;
    public Text stimuli;

    public Button perteneceButton;
    public Button noPerteneceButton;
    public Text info;

    private int indice;
    private List<LevelsOfProcessingScore> score;
    private LevelsOfProcessingScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag;

    private string primerRespuesta;
    private string segundaRespuesta;
    private string muestraestimulo;
    private int longStimuli;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Levels of Processing";

    private List<string> diccionarioDePalabra;
    private int elementoElegido;

    private OperacionesLogicasGenerales olg;
    private string diccionario = "123456789";
    private Color32 red = new Color32(255, 0, 0, 255);
    private Color32 blue = new Color32(0, 0, 255, 255);

    private string respuestaUsuario;
    private string respuestaCorrecta;

    // Use this for initialization
    void Start()
    {
        newLevelsOfProcessing();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Starts with the answer buttons locked and continue enabled, so the first step must be
    /// continuar; the prompt list is rebuilt on each call.
    /// </summary>
    public void newLevelsOfProcessing()
    {
        longStimuli = 0;
        muestraestimulo = "";
        olg = new OperacionesLogicasGenerales();
        info.text = "Responda según lo solicitado. Si \"rima\", el texto \"cabe\" en LETRAS o las palabras son \"sinonimo\".";
        score = new List<LevelsOfProcessingScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        blockButtonsForTest(true);
        testFlag = true;
        diccionarioDePalabra = new List<string>();
        populateDiccionarioPalabras();
    }

    public void continuar()
    {
        continueButton.interactable = false;
        print("Here we go");

        // The first call has nothing to save; later calls store the answer, the expected answer
        // and the prompt shown in the trial just finished.
        if (indice != 0)
        {
            meScore = new LevelsOfProcessingScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            meScore.Muestras = primerRespuesta;
            score.Add(meScore);
        }

        stimuli.text = "";
        // Clears the previous prompt; the next one appears two seconds later.
        Invoke("showFirstStimuli", 2);
        indice++;

        // Reached when indice moves to 21 after trial 20 is saved, so score holds 20 entries.
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++)
            {
                String[] me = new String[5];
                me[0] = score[i].Indice.ToString();
                me[1] = score[i].RespuestaUsuario;
                me[2] = score[i].RespuestaCorrecta;
                me[3] = score[i].Muestras;
                // The default stays False unless the user's VERDADERO or FALSO exactly matches the
                // expected string.
                me[4] = "False";
                //Cadena completa correcta.
                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                {
                    me[4] = "True";
                }
                renderScore.Add(me);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Muestras");
            GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);

            closeNowLevelsOfProcessing();
        }
    }

    public void closeNowLevelsOfProcessing()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Draws with replacement, so prompts can repeat across trials. The index is kept in
    /// elementoElegido so that showSecondStimuli can derive the expected answer from it.
    /// </summary>
    void showFirstStimuli()
    {
        elementoElegido = randomizeStimuli();
        stimuli.text = diccionarioDePalabra[elementoElegido];
        primerRespuesta = diccionarioDePalabra[elementoElegido];
        Invoke("showSecondStimuli", 3);
        
    }

    /// <summary>
    /// The expected answer comes from list position: indices 15..29 give VERDADERO and 0..14 give
    /// FALSO. Index 17 ("Brillar -- SINONIMO -- Relucir") is VERDADERO, while index 6 ("Brillar --
    /// RIMA -- Relucir") is FALSO.
    /// </summary>
    void showSecondStimuli()
    {
        respuestaCorrecta = "FALSO";
        if(elementoElegido >= 15)
        {
            respuestaCorrecta = "VERDADERO";
        }
        stimuli.text = "";
        // Answer buttons are enabled only after the prompt disappears; this also disables
        // continue.
        blockButtonsForTest(false);
    }

    public void pauseExperiment()
    {
        GameObject pause = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        pause.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Records VERDADERO and locks the answer buttons, which enables continue; Update also calls
    /// this on the C key.
    /// </summary>
    public void pertenece()
    {
        respuestaUsuario = "VERDADERO";
        blockButtonsForTest(true);
    }

    /// <summary>
    /// Records FALSO and locks the answer buttons, which enables continue; Update also calls this
    /// on the M key.
    /// </summary>
    public void noPertenece()
    {
        respuestaUsuario = "FALSO";
        blockButtonsForTest(true);
    }

    private int randomizeStimuli()
    {
        // Integer Random.Range excludes the upper bound, giving 0..Count-1, which is 0..29 with
        // the 30 entries.
        return UnityEngine.Random.Range(0, diccionarioDePalabra.Count);
    }

    /// <summary>
    /// Answer buttons and continue are always set to opposite states.
    /// </summary>
    private void blockButtonsForTest(Boolean blocked)
    {
        perteneceButton.interactable = !blocked;
        noPerteneceButton.interactable = !blocked;
        continueButton.interactable = blocked;
    }

    /// <summary>
    /// Order matters here: showSecondStimuli counts the first 15 entries as FALSO and the last 15
    /// as VERDADERO, so reordering or inserting entries changes the expected answers.
    /// </summary>
    private void populateDiccionarioPalabras()
    {
        diccionarioDePalabra.Add("Puente -- RIMA -- Rotar");
        diccionarioDePalabra.Add("Plomo -- LETRAS -- CNCNNC");
        diccionarioDePalabra.Add("Reposar -- SINONIMO -- Exaltarse");
        diccionarioDePalabra.Add("Sofocar -- RIMA -- Combatir");
        diccionarioDePalabra.Add("Nivel -- LETRAS -- CNCC");
        diccionarioDePalabra.Add("Provocar -- SINONIMO -- Prolongar");
        diccionarioDePalabra.Add("Brillar -- RIMA -- Relucir");
        diccionarioDePalabra.Add("Espectro -- LETRAS -- CNCCNCNNC");
        diccionarioDePalabra.Add("Hundir -- SINONIMO -- Percatar");
        diccionarioDePalabra.Add("Perfumar -- RIMA -- Radian");
        diccionarioDePalabra.Add("Globo -- LETRAS -- CNCCNC");
        diccionarioDePalabra.Add("Enfocar -- SINONIMO -- Admitir");
        diccionarioDePalabra.Add("Juntos -- RIMA -- Despedir");
        diccionarioDePalabra.Add("Hibrido -- LETRAS -- CNCCNCNNN");
        diccionarioDePalabra.Add("Exponer -- SINONIMO -- Enfundar");
        diccionarioDePalabra.Add("Dardo -- RIMA -- Pardo");
        diccionarioDePalabra.Add("Guante -- LETRAS -- CNNCN");
        diccionarioDePalabra.Add("Brillar -- SINONIMO -- Relucir");
        diccionarioDePalabra.Add("Ordenando -- RIMA -- Esparciendo");
        diccionarioDePalabra.Add("Dos -- LETRAS -- CNC");
        diccionarioDePalabra.Add("Disolver -- SINONIMO -- Diluir");
        diccionarioDePalabra.Add("Dominio -- RIMA -- Aluminio");
        diccionarioDePalabra.Add("Garantizar -- LETRAS -- CNCNNCNCCN");
        diccionarioDePalabra.Add("Exponer -- SINONIMO -- Alegar");
        diccionarioDePalabra.Add("Posponer -- RIMA -- Proponer");
        diccionarioDePalabra.Add("Comenzar -- LETRAS -- CNNCNCNN");
        diccionarioDePalabra.Add("Colisionar -- SINONIMO -- Enfrentar");
        diccionarioDePalabra.Add("Serpiente -- RIMA -- Pertinente");
        diccionarioDePalabra.Add("Capataz -- LETRAS -- CNCNNCN");
        diccionarioDePalabra.Add("Exhalar -- SINONIMO -- Emanar");




    }

    // Update is called once per frame
    void Update() {
        // Space, C and M stand in for continue, pertenece and noPertenece, each only while that
        // button is interactable. The keys therefore cannot answer before the prompt clears or
        // continue before an answer.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if(continueButton.interactable == true)
                {
                    continuar();
                }
                
            }

            if (Input.GetKeyDown(KeyCode.C))
            {
                if(perteneceButton.interactable == true)
                {
                    pertenece();
                }
                
            }

            if (Input.GetKeyDown(KeyCode.M))
            {
                if(noPerteneceButton.interactable == true)
                {
                    noPertenece();
                }
                
            }
        }
    }


}
