using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each trial presents seven digits, either shown one per second in stimuli or played one per
/// second from the numeros clips. The player types them back through the on-screen keyboard.
/// </summary>
public class ModalityEffect : MonoBehaviour
{
    //Mojón para indicar las repeticiones
    public readonly int REPETICIONES = 20;
    string experimentName = "Modality Effect";
    /// <summary>
    /// Digit pool for the stimuli. sayNumber maps digit n to numeros[n - 1].
    /// </summary>
    string diccionario = "123456789";
    //Mojón para el teclado
    public GameObject keyBoard;
    //Mojón para guardar el teclado
    private GameObject keyBoardInstance;
    //Mojón para las entradas
    private List<InputField> inputs;
    //Mojón para la entrada 
    public InputField responses;
    //Mojón para guardar los estimulos
    public Text stimuli;
    //Mojón para el botón continuar
    public Button continueButton;
    //Mojón para mostrar info
    public Text info;
    //Mojón para establecer el índice 
    private int indice;
    //Mojón para guardar las puntuaciones
    private List<ModalityEffectScore> score;
    //Mojón para guardar la puntuación
    private ModalityEffectScore meScore;
    //Mojón para los encabezados de los datos a mostrar
    private List<string> renderHeader;
    //Mojón para la construcción de los datos a mostrar
    private List<string[]> renderScore;
    //Mojón para los datos de los experimentos
    public GameObject experimentScores;
    //Mojón para pausar el experimento
    public GameObject popUpPause;
    //flag para pausar y despausar dependiendo del estado de pausa
    public bool testFlag;
    //Mojón para la celda seleccionada
    private string selectedItem;
    //Mojón para la construccion del estimulo
    private string stimuliConstruct;
    //Mojón para funciones de aleatoriedad
    private OperacionesLogicasGenerales olg;
    //Mojón para el índice de los sonidos
    private int soundIndex;
    //Mojón para los fuentes de sonido
    public List<AudioSource> numeros;
    //Mojón para las respuestas
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;


    // Start is called before the first frame update
    void Start()
    {
        newModalityEffect();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// The keyboard starts locked and is unlocked only when a stimulus sequence ends.
    /// </summary>
    public void newModalityEffect()
    {
        selectedItem = "";
        stimuliConstruct = "";
        info.text = ConfGeneral.modalityEffect;
        olg = new OperacionesLogicasGenerales();
        score = new List<ModalityEffectScore>();
        renderScore = new List<string[]>();
        inputs = new List<InputField>();
        renderHeader = new List<string>();
        inputs.Add(responses);
        keyBoardInstance = Instantiate(keyBoard, gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, false, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        indice = 0;
        testFlag = true;
    }

    /// <summary>
    /// Unlike MetacontrastMasking, a new trial is started before the end check. With indice 0
    /// nothing is recorded. The call that moves indice past REPETICIONES records the last answer
    /// and shows the results, so REPETICIONES rows are stored.
    /// </summary>
    public void continuar()
    {
        // Continue and the keyboard stay locked until showNumber or sayNumber ends the sequence.
        continueButton.interactable = false;
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        print("Here we go");
        stimuli.text = "+";

        if (indice != 0)
        {
            // Clears the field so the next answer starts empty.
            respuestaUsuario = responses.text;
            responses.text = "";
            meScore = new ModalityEffectScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            meScore.Tipoestimulos = tipoestimulo;
            score.Add(meScore);

        }

        // An independent coin flip per trial, so the split between visual and audio trials is not
        // fixed.
        if (Random.value > 0.5f)
        {
            // Digits appear at 1 to 7 s. The eighth call, at 8 s, ends the sequence.
            InvokeRepeating("showNumber", 1f, 1f);
            print("Printed");
        }
        else
        {
            constructTheStimuli();
            print("Said");
        }

        indice++;
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                string[] temp = new string[5];
                temp[0] = score[i].Indice.ToString();
                temp[1] = score[i].RespuestaUsuario;
                temp[2] = score[i].RespuestaCorrecta;
                temp[3] = score[i].Tipoestimulos;
                temp[4] = "False";
                // Counts as correct only when compararCadenaCompleta matches and both strings have
                // the same length. The length test overrides the comparison.
                if (olg.compararCadenaCompleta(score[i].RespuestaUsuario, score[i].RespuestaCorrecta))
                {
                    temp[4] = "True";
                }
                if (score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    temp[4] = "False";
                }
                print(temp[4]);

                renderScore.Add(temp);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            // This column holds "LETRAS" for on-screen trials and "VOZ" for audio ones.
            renderHeader.Add("estimulo sonoro");
            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowModalityEffect();
        }
    }

    #region Cerrar
    public void closeNowModalityEffect()
    {
        Destroy(keyBoardInstance);
        Destroy(gameObject);
    }
    #endregion
    #region Pausar experimento
    public void pauseExperiment()
    {
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }
    #endregion


    #region Mostrar Numeros
    private void showNumber()
    {

        //Si es mayor a la cantidad de caracteres que queremos mostrar, cancelo el cllanmado a la función y dejo en blanco el texto.
        if (stimuliConstruct.Length == 7)
        {
            // CancelInvoke with no arguments stops every pending Invoke on this component.
            // Clearing stimuliConstruct lets the next trial start empty.
            CancelInvoke();
            stimuli.text = "";
            print("" + stimuliConstruct);
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            tipoestimulo = "LETRAS";
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;

        }
        else
        {
            // Only the newest digit is displayed. stimuliConstruct keeps the whole sequence for
            // scoring.
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
            stimuli.text = selectedItem;
        }
    }
    #endregion

    #region Construccion estimulos sonoros
    /// <summary>
    /// Builds the full seven-digit answer first, and sayNumber then plays it back.
    /// </summary>
    private void constructTheStimuli()
    {
        for (int i = 0; i < 7; i++)
        {
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
        }
        InvokeRepeating("sayNumber", 1f, 1f);
    }
    #endregion

    #region Reproducir estimulos sonoros
    /// <summary>
    /// Plays one digit per second starting at 1 s. The call after the seventh clip ends the
    /// sequence and resets soundIndex, so the next audio trial starts from the first digit.
    /// </summary>
    private void sayNumber()
    {
        //Si es mayor a la cantidad de caracteres que queremos mostrar, cancelo el cllanmado a la función y dejo en blanco el texto.
        if (soundIndex >= 7)
        {
            CancelInvoke();
            stimuli.text = "";
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            soundIndex = 0;
            tipoestimulo = "VOZ";
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            continueButton.interactable = true;
        }
        else
        {
            // numeros must hold nine clips ordered for the digits 1 to 9.
            switch (stimuliConstruct[soundIndex].ToString())
            {
                case "1":
                    numeros[0].Play();
                    break;
                case "2":
                    numeros[1].Play();
                    break;
                case "3":
                    numeros[2].Play();
                    break;
                case "4":
                    numeros[3].Play();
                    break;
                case "5":
                    numeros[4].Play();
                    break;
                case "6":
                    numeros[5].Play();
                    break;
                case "7":
                    numeros[6].Play();
                    break;
                case "8":
                    numeros[7].Play();
                    break;
                case "9":
                    numeros[8].Play();
                    break;
            }
            soundIndex++;
        }
    }
    #endregion
    void Update()
    {
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
        }
    }

}
