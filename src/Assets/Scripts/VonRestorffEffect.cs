/*
 * Runs a letter-span memory test over REPETICIONES trials. Each continuar call, from the continue
 * button or Space, stores the typed answer for the previous trial and starts showNumber on a
 * one-second repeat. showNumber shows one letter per tick in red or white until longInt letters
 * have been shown. It then blanks the display, keeps the sequence as the correct answer and
 * unlocks the on-screen keyboard and the continue button. After the last trial the rows are scored
 * and sent to a results panel, and both the keyboard instance and the component are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VonRestorffEffect : MonoBehaviour
{
    public GameObject keyBoard;
    private GameObject keyBoardInstance;

    private List<InputField> inputs;
    public InputField responses;

    public Text stimuli;
    public Button continueButton;
    public Text info;

    private int indice;

    private List<VonRestorffEffectScore> score;
    private VonRestorffEffectScore meScore;

    //Lista para mostrar los resultados.

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    private string experimentName = "Von Restorff Effect";

    private string selectedItem;

    public readonly int REPETICIONES = 20;

    private string stimuliConstruct;

    /// <summary>
    /// Pool of characters passed to getPredefinedNoRepeatRandom for each new letter.
    /// </summary>
    private string diccionario = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    //Objetos de logica y renderizado constante en memoria.
    private OperacionesLogicasGenerales olg;

    private Color32 red = new Color32(255, 0, 0, 255);
    private Color32 white = new Color32(255, 255, 255, 255);

    private int soundIndex;
    public List<AudioSource> numeros;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string tipoestimulo;
    /// <summary>
    /// Sequence length, set to 7 in newVonRestorffEffect. Both showNumber and sayNumber stop on it.
    /// </summary>
    private int longInt;

    void Start()
    {
        newVonRestorffEffect();
        SessionToken.experiment = this.experimentName;
    }//end start

    /// <summary>
    /// Creates the keyboard under this object with responses as its only field. The keyboard starts
    /// locked, so typing is possible only after a sequence ends.
    /// </summary>
    public void newVonRestorffEffect()
    {
        this.selectedItem = "";
        this.stimuliConstruct = "";
        this.info.text = "Intente memorizar todas las letras.";
        //Al test le creo la logica que voy a utilizar.
        olg = new OperacionesLogicasGenerales();
        //Inicializar parametros para scores
		score = new List<VonRestorffEffectScore> ();
        this.renderScore = new List<string[]>();
        //Esto es para el teclado que hace pop-up.
        this.inputs = new List<InputField>();
        //Esto es para poder mostrar los resultados del experimento.
        this.renderHeader = new List<string>();

        this.inputs.Add(this.responses);
        this.keyBoardInstance = Instantiate(this.keyBoard, this.gameObject.transform);
        this.keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(this.inputs, false, true, false);
        this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        this.indice = 0;
        this.testFlag = true;
		longInt = 7; //SET LONG INT.
    }

    /// <summary>
    /// Trace: the press at indice 0 stores nothing and starts trial 1. Presses at indice 1 to 20
    /// store trials 1 to 20. The press that makes indice 21 also builds the results, giving 20
    /// rows.
    /// </summary>
    public void continuar()
    {
        // Locks input while letters are shown, so nothing can be typed or submitted mid-sequence.
        this.continueButton.interactable = false;
        this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        print("Here we go");
        if (indice != 0)
        {
            respuestaUsuario = responses.text;
            // Clears the field so the next trial's answer starts empty.
            responses.text = "";
            this.meScore = new VonRestorffEffectScore();
            this.meScore.Indice = indice;
            this.meScore.RespuestaUsuario = respuestaUsuario;
            this.meScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(this.meScore);
        }
        // First tick after 1 s, then one every second. showNumber cancels the repeat itself.
        InvokeRepeating("showNumber", 1f,1f);
        print("Printed");
        indice++;

        //Terminamos.
        if (this.indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");
            for (int i = 0; i < this.score.Count; i++)
            {
                string[] arrayaux = new string[4];
                arrayaux[0] = this.score[i].Indice.ToString();
                arrayaux[1] = this.score[i].RespuestaUsuario;
                arrayaux[2] = this.score[i].RespuestaCorrecta;

                arrayaux[3] = "False";
                // A row is "True" only when compararCadenaCompleta agrees and the lengths match.
                // The length check runs last and overrides, so "ABC" against "ABCD" is always
                // "False".
                if (this.olg.compararCadenaCompleta(this.score[i].RespuestaUsuario, this.score[i].RespuestaCorrecta))
                {
                    arrayaux[3] = "True";
                }
                if (score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    arrayaux[3] = "False";
                }
                this.renderScore.Add(arrayaux);
            }
            this.renderHeader.Add("Índice");
            this.renderHeader.Add("Respuesta usuario");
            this.renderHeader.Add("Respuesta correcta");

            Instantiate(this.experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>()
              .newExperimentResult(this.renderScore, this.renderHeader, REPETICIONES);
            closeNowVonRestorffEffect();
        }
    }

    /// <summary>
    /// Removes the keyboard instance and then this object.
    /// </summary>
    public void closeNowVonRestorffEffect()
    {
        Destroy(this.keyBoardInstance);
        Destroy(this.gameObject);
    }

    public void pauseExperiment()
    {
        Instantiate(this.popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>()
              .newPausePopUp(ConfGeneral.pauseTextPart1 + this.experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Runs once per second. With longInt 7, ticks 1 to 7 each show a letter and tick 8 ends the
    /// trial, so the last letter stays visible for one second.
    /// </summary>
    private void showNumber()
    {
		
		//FORZAMIENTO
		if(stimuliConstruct.Length == longInt)
		{
			// CancelInvoke without arguments stops every pending Invoke on this component,
			// including this repeat.
			this.CancelInvoke();
			stimuli.text = "";
			print(stimuliConstruct);
			respuestaCorrecta = stimuliConstruct;
			stimuliConstruct = "";
			this.tipoestimulo = "LETRAS";
			this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
			this.continueButton.interactable = true;
		}
		else
		{
			// Red by default, switched to white when Random.value exceeds 0.5, about half the
			// time.
			stimuli.color = this.red;
			if (UnityEngine.Random.value > 0.5f)
			{
				stimuli.color = this.white;
			}
			// Passes the sequence built so far along with the pool, then appends the pick to it.
			this.selectedItem = this.olg.getPredefinedNoRepeatRandom(this.diccionario, this.stimuliConstruct);
			this.stimuliConstruct += this.selectedItem;
			stimuli.text = this.selectedItem;
		}
    }

    /// <summary>
    /// Builds the full longInt-length sequence at once, then plays it through sayNumber at one
    /// entry per second.
    /// </summary>
    private void constructTheStimuli()
    {
        //FORZAMIENTO
        for (int i = 0; i < this.longInt; i++)
        {
            this.selectedItem = this.olg.getPredefinedNoRepeatRandom(this.diccionario, this.stimuliConstruct);
            this.stimuliConstruct += this.selectedItem;
        }
        this.InvokeRepeating("sayNumber", 1f,1f);
    }

    private void sayNumber()
    {
        // After longInt ticks, ends the trial like showNumber but marks it "VOZ", and resets
        // soundIndex for the next sequence.
        if(this.soundIndex>= this.longInt)
        {
            this.CancelInvoke();
            this.stimuli.text = "";
            this.respuestaCorrecta = this.stimuliConstruct;
            this.stimuliConstruct = "";
            this.soundIndex = 0;
            this.tipoestimulo = "VOZ";
            this.keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            this.continueButton.interactable = true;
        }
        else
        {
            // Characters 1 to 9 play numeros[digit - 1]. Any other character plays nothing but
            // still uses up a tick.
            switch (this.stimuliConstruct[this.soundIndex].ToString()){
                case "1":
                    this.numeros[0].Play();
                    break;
                case "2":
                    this.numeros[1].Play();
                    break;
                case "3":
                    this.numeros[2].Play();
                    break;
                case "4":
                    this.numeros[3].Play();
                    break;
                case "5":
                    this.numeros[4].Play();
                    break;
                case "6":
                    this.numeros[5].Play();
                    break;
                case "7":
                    this.numeros[6].Play();
                    break;
                case "8":
                    this.numeros[7].Play();
                    break;
                case "9":
                    this.numeros[8].Play();
                    break;
                default:
                    break;
            }
            this.soundIndex++;
        }
    }

    // Update is called once per frame
    void Update()
    {
		// Space submits only while continue is interactable, which is after a sequence has
		// finished.
		if (this.testFlag && Input.GetKeyDown(KeyCode.Space))
        {
            if (this.continueButton.interactable == true)
            {
                this.continuar();
            }
        }
    }//end update
}
