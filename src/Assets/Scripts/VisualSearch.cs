/*
 * Runs a present-or-absent search test over REPETICIONES trials. continuar, triggered by the
 * continue button or Space, scores the previous trial and spawns a new field inside the renderer
 * image: 250 distractors plus, about half the time, one target. The user answers with the detected
 * and not-detected buttons or the C and M keys, which records the answer and clears the field.
 * blockButtonsForTest switches between the answering and continuing states. The static
 * qtyCollision counter is read and zeroed one second after each field appears, and that sample is
 * stored with the trial. After the last trial the rows go to a results panel and the object
 * destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VisualSearch : MonoBehaviour
{

    public Button pauseButton;
    public Button detectadoButton;
    public Button noDetectadoButton;
    public Button continueButton;
    public Text info;

    /// <summary>
    /// Count of trials started. At 0 there is nothing to score yet.
    /// </summary>
    private int indice;

    private List<VisualSearchScores> score;
    private VisualSearchScores vsScore;

    //Lista para mostrar los resultados.

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    private string experimentName = "Visual Search";

    //Objetos de logica y renderizado constante en memoria.
    private OperacionesLogicasGenerales olg;

    public Image renderer;
    public GameObject squareCircle;
    private List<GameObject> listaestimulos;
    private int lastNumber;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    /// <summary>
    /// Static, so it is shared by every instance. This class only reads and zeroes it in
    /// countDelayed and never increments it.
    /// </summary>
    public static int qtyCollision;
    private int collisionCounterTrial;

    /// <summary>
    /// Number of scored trials, also passed to the results panel.
    /// </summary>
    public readonly int REPETICIONES = 20;

    // Use this for initialization
    void Start()
    {
        newSignalDetection();
        SessionToken.experiment = this.experimentName;
    }//end start

    //Inicialmente creo un nuevo test de signal detection.
    public void newSignalDetection()
    {
        // Starts in the continuing state: answer buttons locked and continue open, so the first
        // press spawns trial 1 with nothing to score.
        this.collisionCounterTrial = 0;
        this.indice = 0;

        //Inicializar parametros para scores
        score = new List<VisualSearchScores>();
        //Inicializar parametros para los resultados.
        this.renderHeader = new List<string>();
        this.renderScore = new List<string[]>();

        //Inicializar parametros logicos.
        olg = new OperacionesLogicasGenerales();
        this.lastNumber = 0;
        
        //Empieza bloqueado.
        this.blockButtonsForTest(true);
        // Enables the keyboard shortcuts in Update.
        this.testFlag = true;
        this.info.text = "Verifique la existencia de un estimulo circular.";
        this.listaestimulos = new List<GameObject>();
    }

    /// <summary>
    /// Trace with REPETICIONES 20: presses at indice 0 to 19 spawn trials 1 to 20. The press at
    /// indice 20 scores trial 20, raises indice to 21 and re-enters, which reaches the results
    /// branch. The result is exactly 20 rows.
    /// </summary>
    public void continuar()
    {
        this.blockButtonsForTest(false);

        if (this.indice <= REPETICIONES)
        {
            // respuestaUsuario is set before this point because continue is locked until an answer
            // is given.
            if (this.indice != 0)
            {
                this.vsScore = new VisualSearchScores();
                this.vsScore.Indice = this.indice;
                this.vsScore.RespuestaUsuario = this.respuestaUsuario;
                this.vsScore.RespuestaCorrecta = this.respuestaCorrecta;
                // "SI" when the one-second sample saw any collision, "NO" when it saw none, and
                // "N/A" when no target was shown.
                string presence = "NO";
                if(this.collisionCounterTrial > 0)
                {
                    presence = "SI";
                }
                if (this.respuestaCorrecta.Equals("NO DETECTADO"))
                {
                    presence = "N/A";
                }
                this.vsScore.PresenciaColision = presence;
                score.Add(this.vsScore);
                // After the last trial, moves indice past the limit and re-enters so the results
                // branch runs. The return stops a 21st field from being spawned.
                if (this.indice == REPETICIONES) { this.indice++; this.continuar(); return; }
            }

            //Aqui creamos el estimulo si se genera el estimulo :3
            bool creaEstimulo = UnityEngine.Random.value > 0.5f;
            this.respuestaCorrecta = "NO DETECTADO";
            if (creaEstimulo)
            {
                this.respuestaCorrecta = "DETECTADO";
                GameObject aux = Instantiate(this.squareCircle, this.renderer.transform);
                aux.GetComponent<SquareCircle>().newSquareCircle(false);
                // The int Range overload excludes the upper bound, so local x runs from -268 to
                // 267 and y from -136 to 135 inside the renderer.
                aux.GetComponent<Transform>().localPosition = new Vector2(UnityEngine.Random.Range(-268, 268), UnityEngine.Random.Range(-136, 136));
                this.listaestimulos.Add(aux);
            }
            //Siempre hay estimulos en pantalla.
            for (int stars = 0; stars < 250; stars++)
            {
                GameObject aux2 = Instantiate(this.squareCircle, this.renderer.transform);
                aux2.GetComponent<SquareCircle>().newSquareCircle(true);
                aux2.GetComponent<Transform>().localPosition = new Vector2(UnityEngine.Random.Range(-268, 268), UnityEngine.Random.Range(-136, 136));
                this.listaestimulos.Add(aux2);
            }
            // Samples the collision counter one second after spawning, however long the user takes
            // to answer.
            this.Invoke("countDelayed", 1f);
            this.indice++;

        }
        else
        {
            print("Terminamos!");
            print("");
            // One row per scored trial with five columns. The last column is "True" only when the
            // answer string equals the correct one exactly.
            for (int i = 0; i < this.score.Count; i++) {
                string[] arrayaux = new string[5];
                arrayaux[0] = score[i].Indice.ToString();
                arrayaux[1] = score[i].RespuestaUsuario;
                arrayaux[2] = score[i].RespuestaCorrecta;
                arrayaux[3] = score[i].PresenciaColision;
                arrayaux[4] = "False";
                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                {
                    arrayaux[4] = "True";
                }
                this.renderScore.Add(arrayaux);
            }

            this.renderHeader.Add("Índice");
            this.renderHeader.Add("Respuesta usuario");
            this.renderHeader.Add("Respuesta correcta");
            this.renderHeader.Add("Colisión");

            Instantiate(this.experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>()
              .newExperimentResult(this.renderScore, this.renderHeader, REPETICIONES);
            closeNowSignalDetection();
        }
    }

    /// <summary>
    /// Moves the shared count into this trial and zeroes it, so the next sample counts from 0.
    /// </summary>
    private void countDelayed()
    {
        collisionCounterTrial = VisualSearch.qtyCollision;
        VisualSearch.qtyCollision = 0;
    }

    public void closeNowSignalDetection()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Records the answer, switches to the continuing state and clears the field. notDetected does
    /// the same with the other answer.
    /// </summary>
    public void detectedPressed()
    {
        this.respuestaUsuario = "DETECTADO";
        this.blockButtonsForTest(true);
        delStimuli();
    }//End pressed responses.

    public void notDetected()
    {
        this.respuestaUsuario = "NO DETECTADO";
        this.blockButtonsForTest(true);
        this.delStimuli();
    }

    /// <summary>
    /// Destroys every spawned object and empties the list, so the next field starts from nothing.
    /// </summary>
    private void delStimuli()
    {
        for (int i = 0; i < listaestimulos.Count; i++)
        {
            Destroy(listaestimulos[i]);
        }
        listaestimulos.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        // C, M and Space act only when their button is interactable, so the keys follow the same
        // lock as the buttons.
        if (this.testFlag)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (this.detectadoButton.interactable == true)
                {
                    this.detectedPressed();
                }
            }

            if (Input.GetKeyDown(KeyCode.M))
            {
                if (this.noDetectadoButton.interactable == true)
                {
                    this.notDetected();
                }
            }

            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (this.continueButton.interactable == true)
                {
                    this.continuar();
                }
            }
        }
    }//end update

    public void pauseExperiment()
    {
        Instantiate(this.popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>()
              .newPausePopUp(ConfGeneral.pauseTextPart1 + this.experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// true means answers are locked and continue is open; false is the reverse. Exactly one of the
    /// two states is active at any time.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        this.detectadoButton.interactable = !blocked;
        this.noDetectadoButton.interactable = !blocked;
        this.continueButton.interactable = blocked;
    }
}
