/*
 * Runs a letter-span memory task: each trial flashes seven letters one per second, then unlocks an
 * on-screen keyboard so the participant can type them back. newSerialPosition prepares the lists
 * and a blocked keyboard bound to the responses field but shows nothing yet. Each continuar call,
 * made by Update on Space, saves the previous trial's typed and shown sequences and starts the
 * next presentation through InvokeRepeating. showNumber builds the sequence while showing it, then
 * stores it as the correct answer and re-enables input. After twenty recorded trials the answers
 * are scored and sent to a ResultsManager popup, and the object is destroyed.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SerialPosition : MonoBehaviour
{

    public readonly int REPETICIONES = 20;
    /// <summary>
    /// Letters the stimuli are drawn from.
    /// </summary>
    private string diccionario = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    //Declaracion general
    private string experimentName = "Serial Position";

    public GameObject keyBoard;
    private GameObject keyBoardInstance;
    private List<InputField> inputs;



    public InputField responses;
    public Text stimuli;
    public Button continueButton;


    public Text info;

    /// <summary>
    /// Number of trials started; while continuar records, it is the 1-based number of the trial
    /// just answered.
    /// </summary>
    private int indice;

    private List<SerialPositionScore> score;
    private SerialPositionScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;

    public GameObject popUpPause;

    public bool testFlag;




    private string selectedItem;
    private string stimuliConstruct;

    private OperacionesLogicasGenerales olg;



    /// <summary>
    /// Position of the next character to play in sayNumber; reset to 0 when a played sequence ends.
    /// </summary>
    private int soundIndex;

    /// <summary>
    /// Clips for the digits 1 to 9 in order: element 0 is played for "1", element 8 for "9".
    /// </summary>
    public List<AudioSource> numeros;


    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;

    /// <summary>
    /// Sequence length; showNumber and sayNumber both stop once this many characters have been
    /// handled.
    /// </summary>
    private int longInt;

    // Start is called before the first frame update
    void Start()
    {
        newSerialPosition();
        SessionToken.experiment = experimentName;

    }

    public void newSerialPosition()
    {
        selectedItem = "";
        stimuliConstruct = "";

        info.text = "Intente memorizar todas las letras.";

        olg = new OperacionesLogicasGenerales();


        score = new List<SerialPositionScore>();
        renderScore = new List<string[]>();
        inputs = new List<InputField>();
        renderHeader = new List<string>();
        inputs.Add(responses);

        // The keyboard is created as a child of this object and fed the responses field; it stays
        // blocked until a sequence has been shown.
        keyBoardInstance = Instantiate(keyBoard, this.gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, true, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);

        indice = 0;
        testFlag = true;

        // Seven letters per trial.
        longInt = 7;


    }

    /// <summary>
    /// Disabling the button and keyboard first prevents typing, or another call through Update,
    /// during presentation, since Update also checks continueButton.interactable.
    /// </summary>
    public void continuar()
    {

        continueButton.interactable = false;
		keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);

		print("Here we go");
        
        // The first call has no answer to save; later calls pair the typed text with the sequence
        // showNumber stored for that trial.
        if (indice != 0)
        {
            respuestaUsuario = responses.text;
            responses.text = "";
            meScore = new SerialPositionScore();

            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
         


            score.Add(meScore);
        }
        // The first letter appears after 1 s, then one per second; the eighth tick ends the
        // presentation, about 8 s after this call.
        InvokeRepeating("showNumber", 1f, 1f);
        print("Printed");
       


        indice++;
        
        // Trace: calls run with indice 0 to 20 before the increment; the 21st call records trial
        // 20, raises indice to 21 and ends the test, so 20 trials are scored.
        if (indice > REPETICIONES)
        {


            print("Terminamos!");
            print("");


            for (int i = 0; i < score.Count; i++)
            {
                string[] asRStrs = new string[4];
                asRStrs[0] = score[i].Indice.ToString();
                asRStrs[1] = score[i].RespuestaUsuario;
                asRStrs[2] = score[i].RespuestaCorrecta;
                asRStrs[3] = "False";
                // A row is "True" only when compararCadenaCompleta accepts the pair and the
                // lengths also match. The length check overrides, so "ABC" against "ABCDEFG" is
                // "False" whatever the comparison returns.
                if (olg.compararCadenaCompleta(score[i].RespuestaUsuario, score[i].RespuestaCorrecta))
                {
                    asRStrs[3] = "True";
                }
                if (score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    asRStrs[3] = "False";
                }

                renderScore.Add(asRStrs);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");

            GameObject popUpTemp = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            // REPETICIONES is passed as the number of items.
            popUpTemp.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowSerialPosition();



        }

    }

    public void closeNowSerialPosition()
    {

        // The keyboard instance is destroyed explicitly as well as through its parent.
        Destroy(keyBoardInstance);
        Destroy(this.gameObject);
    }

    public void pauseExperiment()
    {
        GameObject popUpTemp = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        popUpTemp.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Called every second by InvokeRepeating. Each tick either appends and shows one new letter
    /// or, once seven are collected, stops the repetition, clears the display, stores the sequence
    /// as respuestaCorrecta and enables answering. stimuliConstruct is emptied so the next trial
    /// starts fresh.
    /// </summary>
    private void showNumber()
    {
        if (stimuliConstruct.Length == longInt)
        {
            CancelInvoke();
            stimuli.text = "";
            print(stimuliConstruct);
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";
            tipoestimulo = "LETRAS";
			keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
			continueButton.interactable = true;
		}
        else
        {
            // The letters already shown are passed in along with the alphabet.
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
            stimuli.text = selectedItem;
        }
    }



    /// <summary>
    /// Builds the full sequence at once and then plays it through sayNumber, instead of showing it
    /// letter by letter.
    /// </summary>
    private void constructTheStimuli()
    {
        for (int i = 0; i < longInt; i++)
        {

            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
        
        }

        InvokeRepeating("sayNumber", 1f, 1f);

    }

    /// <summary>
    /// Called every second; plays one clip per character of the sequence and, after longInt ticks,
    /// finishes like showNumber but tags the trial "VOZ".
    /// </summary>
    private void sayNumber()
    {
        
        if (soundIndex >= longInt)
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
            // Only the characters 1 to 9 have a clip; any other character, such as a letter from
            // diccionario, plays nothing but still uses a tick.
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
				default:
                    break;
            }
                
         
            soundIndex++;



        }
    }



    // Update is called once per frame
    void Update()
    {

        // Space acts as the continue button only while that button is interactable.
        if (testFlag && Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
        {
            
            continuar();
        }


    }
}





/// <summary>
/// Data holder for one trial: its number, the typed text and the shown sequence.
/// </summary>
public class SerialPositionScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
