/*
 * Runs a visual masking trial loop: each trial briefly flashes four square stimuli, one of them
 * stretched into a rectangle, and on a random subset of trials flashes the frames just afterwards.
 * continuar drives the loop: it first records the previous trial's answers, then schedules the
 * next flashes with Invoke. The answer buttons (or keys G, B, H, N) store the chosen quadrant and
 * lock input until Continue (or Space) is pressed. After 20 recorded trials, the rows are passed
 * to a ResultsManager and this object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MetacontrastMasking : MonoBehaviour
{
    /// <summary>
    /// Counts recorded trials; it also sets the range for the masking draw, which runs from 0 up to
    /// REPETICIONES + 1.
    /// </summary>
    public readonly int REPETICIONES = 20;
    string experimentName = "Metacontrast Masking";
    /// <summary>
    /// Seconds each flash stays visible; it also sets the gap between stimulus and mask.
    /// </summary>
    float tiempoHide = 0.04f;
    //Mojón para componentes
    public Button pauseButton;
    //Mojón para componentes
    public Button leftUpButton;
    //Mojón para componentes
    public Button leftDownButton;
    //Mojón para componentes
    public Button rightUpButton;
    //Mojón para componentes
    public Button rightDownButton;
    //Mojón para componentes
    public Button continueButton;
    //Mojón para componentes
    public Text info;
    //Mojón para introducir el índice actual
    private int indice;
    //Mojón para introducir las puntuaciones
    private List<MetaconstrastMaskingScore> score;
    //Mojón para introducir la puntuación
    private MetaconstrastMaskingScore mmScore;
    //Mojón para los cabezales de las puntuaciones
    private List<string> renderHeader;
    //Mojón para construir las puntuaciones obtenidas
    private List<string[]> renderScore;
    //Mojón para introducir las puntuaciones finales de los experimentos
    public GameObject experimentScores;
    //Mojón para pausar el experimento
    public GameObject popUpPause;
    //flag para pausar y despausar dependiendo del estado de pausa
    public bool testFlag;
    //Mojón para utilizar funciones de aleatoriedad
    private OperacionesLogicasGenerales olg;
    //Mojón para la respuesta seleccionada
    private int seleccion;
    //Mojón para la respuesta correcta
    private string respuestaCorrecta;
    //Mojón para la respuesta del usuario
    private string respuestaUsuario;
    //Mojón para indicar si ocurre el enmascaramiento
    private string masking;
    //Mojón para no repetir numeros
    private List<int> numerosSeleccionados;
    /// <summary>
    /// Indexes 0–3 are treated as frames and indexes from 4 up as stimuli; seleccion + 4 reaches
    /// index 7, so at least eight entries are needed.
    /// </summary>
    public List<Image> testComponents;

    // Start is called before the first frame update
    void Start()
    {
        // Resets state before the session token gets the experiment name.
        newMetacontrastMasking();
        SessionToken.experiment = experimentName;

    }

    public void newMetacontrastMasking()
    {
        numerosSeleccionados = new List<int>();
        seleccion = 0;
        hideSelectors();
        indice = 0;
        score = new List<MetaconstrastMaskingScore>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        olg = new OperacionesLogicasGenerales();
        // Only Continue is usable at the start, so the first continuar call starts trial 1 without
        // recording anything.
        blockButtonsForTest(true);
        testFlag = true;
        info.text = "Uno (1) de los cuatro (4) estímulos que se presentarán breventente dentro de las casillas no será cuadrado, será rectangular. Debe determinar cuál es para cada ensayo";
    }

    /// <summary>
    /// The first call skips recording, and each later call stores the trial that has just been
    /// answered before it sets up the next one.
    /// </summary>
    public void continuar()
    {
        blockButtonsForTest(false);
        if (indice <= REPETICIONES)
        {
            if (indice != 0)
            {
                mmScore = new MetaconstrastMaskingScore();
                mmScore.Indice = indice;
                mmScore.RespuestaUsuario = respuestaUsuario;
                mmScore.RespuestaCorrecta = respuestaCorrecta;
                mmScore.Enmascarado = masking;
                score.Add(mmScore);
                // After trial 20 is stored, indice becomes 21, so the recursive call takes the
                // else branch and builds the results instead of a trial 21.
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }

            // Sets every stimulus back to square, so only this trial's target is rectangular.
            for (int i = 4; i < testComponents.Count; i++)
            {
                testComponents[i].GetComponent<RectTransform>().sizeDelta = new Vector2(30, 30);
            }

            seleccion = olg.getRandomNoRepeat(0, 4, seleccion);
            // Maps the quadrant value 0–3 to the label compared against respuestaUsuario; the same
            // value, offset by 4, selects the stretched stimulus.
            switch (seleccion)
            {
                case 0:
                    respuestaCorrecta = "IZQ-SUPERIOR";
                    break;
                case 1:
                    respuestaCorrecta = "IZQ-INFERIOR";
                    break;
                case 2:
                    respuestaCorrecta = "DER-SUPERIOR";
                    break;
                case 3:
                    respuestaCorrecta = "DER-INFERIOR";
                    break;
            }
            //Selecciono el objeto para activarlo después
            testComponents[seleccion + 4].GetComponent<RectTransform>().sizeDelta = new Vector2(30, 38);
            // Hides everything before the flashes, which also removes the target shown as feedback
            // for the last answer.
            Invoke("hideSelectors", 0f);
            Invoke("blinkStimuli", 1f);

            masking = "NO PRESENTE";
            if (randomizeMasking())
            {
                // Timing: the stimuli show at 1.00 s and hide at 1.04 s, and the frames show at
                // 1.08 s and hide at 1.12 s.
                Invoke("blinkMarco", 1f + (tiempoHide * 2));
                masking = "PRESENTE";
            }

            indice++;
        }
        else
        {
            print("Terminamos!");
            print("");

            // Each row holds the index, the user answer, the correct answer, the masking label and
            // a True/False match; the header below titles the first four columns.
            for (int i = 0; i < score.Count; i++)
            {
                string[] temp = new string[5];
                temp[0] = score[i].Indice.ToString();
                temp[1] = score[i].RespuestaUsuario;
                temp[2] = score[i].RespuestaCorrecta;
                temp[3] = score[i].Enmascarado;
                temp[4] = "False";
                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                {
                    temp[4] = "True";
                }

                renderScore.Add(temp);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Enmascarado");
            // The results object is parented under TestParent, so it is not removed when this
            // object is destroyed next.
            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowMetacontrastMasking();
        }
    }

    /// <summary>
    /// Each drawn value is appended to numerosSeleccionados and passed back in on later draws; the
    /// list is cleared only in newMetacontrastMasking. An even value masks the trial, so 6 gives
    /// PRESENTE and 7 gives NO PRESENTE.
    /// </summary>
    private bool randomizeMasking()
    {
        int t = olg.getPredefinedRandomNoRepeatNumbers(0, REPETICIONES + 1, numerosSeleccionados);
        numerosSeleccionados.Add(t);

        return (t % 2 == 0) ? true : false;
    }

    #region Cerrar
    public void closeNowMetacontrastMasking()
    {
        Destroy(gameObject);
    }
    #endregion

    #region Parpadear Marco
    private void blinkMarco()
    {
        // Activates the first half of the list, which with eight entries is the four frames at
        // indexes 0–3.
        for (int i = 0; i < testComponents.Count / 2; i++)
        {
            testComponents[i].gameObject.SetActive(true);
        }
        Invoke("hideSelectors", tiempoHide);
    }
    #endregion

    #region Parpadear estimulos
    private void blinkStimuli()
    {
        for (int i = 4; i < testComponents.Count; i++)
        {
            testComponents[i].gameObject.SetActive(true);
        }
        Invoke("hideSelectors", tiempoHide);
    }
    #endregion

    #region Esconder selectores
    /// <summary>
    /// Used at trial start and as the end of each timed flash.
    /// </summary>
    private void hideSelectors()
    {
        for (int i = 0; i < testComponents.Count; i++)
        {
            testComponents[i].gameObject.SetActive(false);
        }
    }
    #endregion

    #region Botones

    public void leftUpPressed()
    {
        respuestaUsuario = "IZQ-SUPERIOR";
        blockButtonsForTest(true);
        exposeElements();
    }

    public void leftDownPressed()
    {
        respuestaUsuario = "IZQ-INFERIOR";
        blockButtonsForTest(true);
        exposeElements();
    }

    public void rightUpPressed()
    {
        respuestaUsuario = "DER-SUPERIOR";
        blockButtonsForTest(true);
        exposeElements();
    }

    public void rightDownPressed()
    {
        respuestaUsuario = "DER-INFERIOR";
        blockButtonsForTest(true);
        exposeElements();
    }

    /// <summary>
    /// Shows only the rectangular target again as feedback once an answer is given.
    /// </summary>
    private void exposeElements()
    {
        testComponents[seleccion + 4].gameObject.SetActive(true);
    }

    #endregion

    #region Controlador
    /// <summary>
    /// Each key counts only while its button is interactable, so the keyboard follows the same
    /// answer/continue lock as the buttons.
    /// </summary>
    void Update()
    {
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.G) && leftUpButton.interactable)
            {
                leftUpPressed();
            }
            if (Input.GetKeyDown(KeyCode.B) && leftDownButton.interactable)
            {
                leftDownPressed();
            }
            if (Input.GetKeyDown(KeyCode.H) && rightUpButton.interactable)
            {
                rightUpPressed();
            }
            if (Input.GetKeyDown(KeyCode.N) && rightDownButton.interactable)
            {
                rightDownPressed();
            }
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
        }
    }
    #endregion

    #region Bloquear
    /// <summary>
    /// Continue is always in the opposite state to the answer buttons, so each trial moves between
    /// exactly two phases: answering and continuing.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        leftUpButton.interactable = !blocked;
        leftDownButton.interactable = !blocked;
        rightUpButton.interactable = !blocked;
        rightDownButton.interactable = !blocked;
        continueButton.interactable = blocked;
    }
    #endregion
    #region Pausar experimento
    public void pauseExperiment()
    {
        // Passes this object to the pause popup.
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);

    }
    #endregion
}
