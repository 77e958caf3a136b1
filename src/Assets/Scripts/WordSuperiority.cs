/*
 * Runs a forced-choice word-completion test over REPETICIONES trials. populate fills two parallel
 * lists: word frames with a blank, and at the same index two candidate letters, the first of which
 * is scored as correct. continuar, from the continue button or Space, accepts a single typed
 * letter that is one of the current candidates. It records that letter, picks a new frame and
 * shows a "+", then after 3 s flashes the frame for 0.04 s before masking it with XXXX and listing
 * both letters in random order. An invalid answer only plays the increase animation. After the
 * last trial the rows go to a results panel and the object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class WordSuperiority : MonoBehaviour
{
    public GameObject keyBoard;
    private GameObject keyBoardInstance;

    private List<InputField> inputs;
    public InputField responses;

    public Text stimuli;
    public Button continueButton;
    public Text info;

    private int indice;
    public readonly int REPETICIONES = 20;
    private List<WordSuperiorityScore> score;
    private WordSuperiorityScore meScore;

    //Objetos de logica y renderizado constante en memoria.
    private OperacionesLogicasGenerales olg;

    //Lista para mostrar los resultados.
    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    private string experimentName = "Word Superiority";

    /// <summary>
    /// Parallel to listaOpciones: listaestimulos[i] is answered from listaOpciones[i], so both must
    /// keep the same order and length.
    /// </summary>
    private List<string> listaestimulos;
    private List<string> listaOpciones;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string estimulo;
    /// <summary>
    /// Current index into both lists.
    /// </summary>
    private int opcionestimulo;
    private string pregunta;

    /// <summary>
    /// Gate for continuar. It starts true so the first press needs no answer, and it is false after
    /// each new frame until a valid letter is typed.
    /// </summary>
    private bool permiso;

    /// <summary>
    /// When true, the correct (first) letter is shown first in the prompt.
    /// </summary>
    private bool orden;
    public Animation increase;
    void Start()
    {
        newWordSuperiority();
        SessionToken.experiment = this.experimentName;
    }//end start

    //Inicialmente creo un nuevo test.
    public void newWordSuperiority()
    {
        //Al test le creo la logica que voy a utilizar.
        olg = new OperacionesLogicasGenerales();
        //Inicializar parametros para scores
        this.meScore = new WordSuperiorityScore();
        score = new List<WordSuperiorityScore>();
        //Inicializar parametros para los resultados.
        this.renderScore = new List<string[]>();
        //Esto es para el teclado que hace pop-up.
        this.inputs = new List<InputField>();
        //Esto es para poder mostrar los resultados del experimento.
        this.renderHeader = new List<string>();
        // Template whose underscores sit at indices 10 and 14, which hideStimuli overwrites.
        // Counting "Opciones: " gives 10 characters before the first blank.
        this.pregunta = "Opciones: _ o _";
        //Para el estimulo.
        this.listaestimulos = new List<string>();
        this.listaOpciones = new List<string>();
        this.info.text = "Presione continuar para iniciar y observe con atencion el signo (+)";
        this.indice = 0;
        this.opcionestimulo = 0;
        this.stimuli.text = "+";
        this.populate();
        // Lets the first press start a trial without a typed answer.
        this.permiso = true;
        this.testFlag = true;
        this.inputs.Add(this.responses);
        this.keyBoardInstance = Instantiate(this.keyBoard, this.gameObject.transform);
        this.keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(this.inputs, false, true, false);
        // Locked until hideStimuli, so no letter can be typed before the frame is masked.
        this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
    }

    public void continuar()
    {
        // string.Contains(string) is ordinal and case-sensitive. With options "TR", "T" passes,
        // while "t", "TR" or "X" fail and leave permiso false.
        if (this.responses.text.Length == 1 && this.listaOpciones[this.opcionestimulo].Contains(this.responses.text))
        {
            this.permiso = true;
        }

        if (this.permiso)
        {
            this.respuestaUsuario = this.responses.text;
            // The first character of the pair is the correct answer. On the first press this value
            // is read but not stored, because indice is 0.
            this.respuestaCorrecta = this.listaOpciones[this.opcionestimulo][0].ToString();

            this.continueButton.interactable = false;
            this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
            print("Here we go");
            if (indice != 0)
            {
                this.meScore = new WordSuperiorityScore();
                this.meScore.Indice = this.indice;
                this.meScore.RespuestaUsuario = this.respuestaUsuario;
                this.meScore.RespuestaCorrecta = this.respuestaCorrecta;
                this.meScore.EstimuloOriginal = this.estimulo;
                score.Add(this.meScore);
            }

            //Se genera un nuevo estimulo:
            this.opcionestimulo = this.olg.getRandomNoRepeat(0, this.listaestimulos.Count, this.opcionestimulo);
            this.estimulo = this.listaestimulos[this.opcionestimulo];
            this.info.text = "";
            this.stimuli.text = "+";
            this.responses.text = "";
            Invoke("renderStimuli", 3f);
            this.orden = UnityEngine.Random.value > 0.5f;
            this.permiso = false;
            // The press at indice 0 stores nothing. Presses at indice 1 to 20 store trials 1 to
            // 20, and the one that makes indice 21 builds the results, giving 20 rows.
            indice++;
            //Terminamos.
            if (this.indice > REPETICIONES)
            {
                print("Terminamos!");
                print("");
                for (int i = 0; i < this.score.Count; i++)
                {
                    string[] arrayaux = new string[5];
                    arrayaux[0] = this.score[i].Indice.ToString();
                    arrayaux[1] = this.score[i].RespuestaUsuario;
                    arrayaux[2] = this.score[i].RespuestaCorrecta;
                    arrayaux[3] = this.score[i].EstimuloOriginal;
                    arrayaux[4] = "False";
                    // Exact, case-sensitive comparison with the first letter of the pair.
                    if (this.score[i].RespuestaUsuario.Equals(this.score[i].RespuestaCorrecta))
                    {
                        arrayaux[4] = "True";
                    }
                    this.renderScore.Add(arrayaux);
                }
                this.renderHeader.Add("Índice");
                this.renderHeader.Add("Respuesta usuario");
                this.renderHeader.Add("Respuesta correcta");
                this.renderHeader.Add("estimulo original");

                Instantiate(this.experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>()
                  .newExperimentResult(this.renderScore, this.renderHeader, REPETICIONES);
                closeNowWordSuperiority();
            }
        }
        else
        {
            // The only reaction to a rejected answer; no state changes.
            this.increase.Play();
        }
    }

    /// <summary>
    /// Shows the frame for a nominal 0.04 s. Invoke fires on a frame, so the actual visible time
    /// depends on frame timing.
    /// </summary>
    private void renderStimuli()
    {
        this.stimuli.text = this.estimulo;
        Invoke("hideStimuli", 0.04f);
    }

    /// <summary>
    /// Masks the frame, fills both blanks of the template in the order chosen by orden, and unlocks
    /// answering.
    /// </summary>
    private void hideStimuli()
    {
        this.stimuli.text = "XXXX";

        StringBuilder aux = new StringBuilder(this.pregunta);
        if (this.orden)
        {
            aux[10] = this.listaOpciones[this.opcionestimulo][0];
            aux[14] = this.listaOpciones[this.opcionestimulo][1];
        }
        else
        {
            aux[10] = this.listaOpciones[this.opcionestimulo][1];
            aux[14] = this.listaOpciones[this.opcionestimulo][0];
        }
        this.info.text = aux.ToString();
        this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
        this.continueButton.interactable = true;
    }

    public void pauseExperiment()
    {
        Instantiate(this.popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>()
              .newPausePopUp(ConfGeneral.pauseTextPart1 + this.experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    private void validateResponse()
    {
    }

    public void closeNowWordSuperiority()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Order matters because the two lists are matched by index. Frames can repeat with different
    /// pairs, for example "CA_A" at index 1 with "SD" and at index 9 with "MF".
    /// </summary>
    private void populate()
    {
        //Aqui voy a meter todos los estispuli que necesito.
        this.listaestimulos.Add("GA_O");
        this.listaestimulos.Add("CA_A");
        this.listaestimulos.Add("MO_A");
        this.listaestimulos.Add("BO_A");
        this.listaestimulos.Add("TO_A");

        this.listaestimulos.Add("TE_A");
        this.listaestimulos.Add("BO_A");
        this.listaestimulos.Add("PE_A");
        this.listaestimulos.Add("RA_A");
        this.listaestimulos.Add("CA_A");

        this.listaestimulos.Add("S_PA");
        this.listaestimulos.Add("_ETA");
        this.listaestimulos.Add("VE_A");
        this.listaestimulos.Add("_ASA");
        this.listaestimulos.Add("LUN_");

        this.listaestimulos.Add("GOM_");
        this.listaestimulos.Add("TO_O");
        this.listaestimulos.Add("C_JA");
        this.listaestimulos.Add("MAN_");
        this.listaestimulos.Add("F_OR");

        this.listaOpciones.Add("TR");
        this.listaOpciones.Add("SD");
        this.listaOpciones.Add("RG");
        this.listaOpciones.Add("CP");
        this.listaOpciones.Add("GR");

        this.listaOpciones.Add("MZ");
        this.listaOpciones.Add("DE");
        this.listaOpciones.Add("RF");
        this.listaOpciones.Add("RH");
        this.listaOpciones.Add("MF");

        this.listaOpciones.Add("OI");
        this.listaOpciones.Add("ML");
        this.listaOpciones.Add("LF");
        this.listaOpciones.Add("CD");
        this.listaOpciones.Add("AU");

        this.listaOpciones.Add("AM");
        this.listaOpciones.Add("RZ");
        this.listaOpciones.Add("AJ");
        this.listaOpciones.Add("OP");
        this.listaOpciones.Add("LO");
    }

    // Update is called once per frame
    void Update()
    {
        // Space submits only while continue is interactable, that is, after hideStimuli has run.
        if (this.testFlag && Input.GetKeyDown(KeyCode.Space))
        {
            if (this.continueButton.interactable == true)
            {
                this.continuar();
            }
        }

    }//end update
}
