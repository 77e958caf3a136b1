/*
 * Runs a Müller-Lyer length-judgment test of REPETICIONES trials: two vertical stimuli get random
 * arrowhead directions, and one is drawn 4 units taller than the other. The user picks the side
 * that looks longer. Continue (button or Space) and the two answer buttons (or C and M) take turns
 * through blockButtonsForTest: continuar draws a trial and unlocks the answers, and an answer
 * stores respuestaUsuario and locks them again. Each continuar after the first saves the previous
 * trial into score. After the last trial, the rows are sent to a ResultsManager created under the
 * TestParent object, and the component destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Muller_LyerIllusion : MonoBehaviour
{
    public Button pauseButton, leftButton, rightButton, continueButton;
    public Text info;

    private int indice;   //Se utiliza para contar el numero de estimulos presentados al usuario.

    private List<Muller_LyerIllusionsScores> score;
    private Muller_LyerIllusionsScores mliScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores, popUpPause;

    public bool testFlag;

    int stimuliSize;
    bool upArrowLeft, upArrowRight, leftCorrect;
    /// <summary>
    /// These flags record whether each stimulus's arrow children are currently turned over. Both
    /// start false, so a stimulus is flipped only when a new draw differs from its present state.
    /// </summary>
    bool leftRotated, rightRotated;

    string respuestaUsuario, respuestaCorrecta;
    string formaestimulos;

    public GameObject leftStimuli, rightStimuli;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Muller-Lyer Illusion";

    void Start()
    {
        newMuller_LyerIllusion();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Clears the counter and lists, hides both stimuli and locks the answer buttons with continue
    /// enabled, so the first continuar starts the first trial.
    /// </summary>
    public void newMuller_LyerIllusion()
    {
        info.text = "Seleccione el estimulo que considere mas largo sin tener en cuenta las puntas.";

        indice = 0;

        score = new List<Muller_LyerIllusionsScores>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();

        testFlag = true;

        respuestaUsuario = "";

        leftStimuli.SetActive(false);
        rightStimuli.SetActive(false);
        blockButtonsForTest(true);
    }

    public void continuar()
    {
        blockButtonsForTest(false);
        leftStimuli.SetActive(true);
        rightStimuli.SetActive(true);

        // Trace: on the first call indice is 0, so nothing is saved, a trial is drawn and indice
        // becomes 1. Each later call saves a trial under the current indice, which makes Indice
        // 1-based. After trial 20 is saved, indice is raised to 21 and continuar calls itself.
        // That call falls into the else branch to build the results and then returns, so no extra
        // trial is drawn.
        if (indice <= REPETICIONES)
        {
            if (indice != 0)
            {
                mliScore = new Muller_LyerIllusionsScores();
                mliScore.Indice = indice;
                mliScore.RespuestaUsuario = respuestaUsuario;
                mliScore.RespuestaCorrecta = respuestaCorrecta;
                mliScore.Formaestimulos = formaestimulos;
                score.Add(mliScore);
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }


            // The integer Random.Range excludes its max, so the base length is 80 to 99. The
            // longer side gets that value and the other gets 4 less, for example 90 against 86.
            stimuliSize = Random.Range(80, 100);
            upArrowLeft = Random.value > 0.5f;
            upArrowRight = Random.value > 0.5f;
            leftCorrect = Random.value > 0.5f;

            // Turning the two children by 180 degrees in opposite directions reverses the
            // arrowheads. Flipping only on a change keeps the drawing in step with upArrowLeft,
            // and formaestimulos records ">-<" when it is true.
            if (upArrowLeft != leftRotated)
            {
                leftStimuli.transform.GetChild(0).gameObject.transform.Rotate(new Vector3(0, 0, -180));
                leftStimuli.transform.GetChild(1).gameObject.transform.Rotate(new Vector3(0, 0, 180));
                leftRotated = upArrowLeft;
            }
            if (upArrowLeft)
            {
                formaestimulos = ">-<";
            }
            else
            {
                formaestimulos = "<->";
            }
            if (upArrowRight != rightRotated)
            {
                rightStimuli.transform.GetChild(0).gameObject.transform.Rotate(new Vector3(0, 0, -180));
                rightStimuli.transform.GetChild(1).gameObject.transform.Rotate(new Vector3(0, 0, 180));
                rightRotated = upArrowRight;
            }
            if (upArrowRight)
            {
                formaestimulos += " / >-<";
            }
            else
            {
                formaestimulos += " / <->";
            }

            // Right is the default and is overwritten only when the draw makes the left stimulus
            // longer.
            respuestaCorrecta = "DERECHO";
            if (leftCorrect)
            {
                leftStimuli.GetComponent<RectTransform>().sizeDelta = new Vector2(5.17f, stimuliSize);
                rightStimuli.GetComponent<RectTransform>().sizeDelta = new Vector2(5.17f, stimuliSize - 4);
                respuestaCorrecta = "IZQUIERDO";
            }
            else
            {
                leftStimuli.GetComponent<RectTransform>().sizeDelta = new Vector2(5.17f, stimuliSize - 4);
                rightStimuli.GetComponent<RectTransform>().sizeDelta = new Vector2(5.17f, stimuliSize);
            }

            indice++;

        }
        else
        {
            print("Terminamos!");

            print("");

            // A trial counts as correct only when the stored answer string exactly equals the
            // correct-side string, and the fifth column holds "True" or "False" as text.
            for (int i = 0; i < score.Count; i++)
            {
                string[] auxScore = { score[i].Indice.ToString(), score[i].RespuestaUsuario, score[i].RespuestaCorrecta, score[i].Formaestimulos, "False" };

                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                {
                    auxScore[4] = "True";
                }
                renderScore.Add(auxScore);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Forma del estimulo");

            // REPETICIONES is passed to the results view as the trial count.
            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowMulle_LyerIllusion();
        }
    }

    public void closeNowMulle_LyerIllusion()
    {
        Destroy(gameObject);
    }


    public void leftButtonPressed()
    {
        respuestaUsuario = "IZQUIERDO";
        blockButtonsForTest(true);
    }

    public void rightButtonPressed()
    {
        respuestaUsuario = "DERECHO";
        blockButtonsForTest(true);
    }

    public void pauseExperiment()
    {
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// True disables left and right and enables continue, and false does the reverse, so only one
    /// step of the cycle can be taken at a time.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        leftButton.interactable = !blocked;
        rightButton.interactable = !blocked;
        continueButton.interactable = blocked;
    }

    void Update()
    {
        // Each key acts only while its matching button is interactable, so the keyboard obeys the
        // same lock as the on-screen buttons.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                if (leftButton.interactable == true)
                {
                    leftButtonPressed();
                }  
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                if(rightButton.interactable == true)
                {
                    rightButtonPressed();
                }
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (continueButton.interactable == true)
                {
                    continuar();
                }
            }
        }
    }
}

public class Muller_LyerIllusionsScores
{
    private int indice;
    private string respuestaCorrecta;
    private string respuestaUsuario;
    private string formaestimulos;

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

    public string RespuestaCorrecta
    {
        get
        {
            return respuestaCorrecta;
        }

        set
        {
            respuestaCorrecta = value;
        }
    }

    public string Formaestimulos { get => formaestimulos; set => formaestimulos = value; }
}
