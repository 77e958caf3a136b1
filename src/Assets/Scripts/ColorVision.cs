/*
 * Runs a colour-plate test. Each continuar call reads and clears the answer typed for the plate
 * just shown. It then picks a plate index not shown before, sets the expected number and shows
 * that sprite. Answers are typed on an on-screen keyboard bound to the responses field, and the
 * keyboard is destroyed together with this object. When the plates are done, the rows go to
 * ResultsManager with a count of REPETICIONES + 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * Color vision experiment. Shows colour plates and records
 * the number that the user can see in each one.
 */
public class ColorVision : MonoBehaviour {

	// Text that will present each stimuli.
	public Text stimuli;
	public GameObject keyBoard;
	private GameObject keyBoardInstance;
	private List<InputField> inputs;
	public InputField responses;

	// Button that will continue to the next trial.
	public Button continueButton;

	/// <summary>
	/// Trace: calls with indice 0 to 5 each show a plate, so six plates are shown. The call with
	/// indice 6 records the sixth answer and builds the results, which matches the six cases in
	/// setRespuestaCorrecta.
	/// </summary>
	public readonly int REPETICIONES = 5;

	// Test Variables.
	private int indice;
	List<ColorVisionScore> score;
	ColorVisionScore meScore;

	List<string> renderHeader;
	List<string[]> renderScore;

	// Object to instantiate when the test ends.
	public GameObject experimentScores;

	public GameObject popUpPause;
	public bool testFlag;
	string experimentName = "Color Vision";

	// Test Variables
	public Sprite[] imagenesColorVision;
	public Image render;
	public Text info;
	string selectedItem;
	string stimuliConstruct;
	OperacionesLogicasGenerales olg;
	string diccionario = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	int soundIndex;
	public List<AudioSource> numeros;
	string respuestaUsuario;
	string respuestaCorrecta;

	string tipoestimulo;

	int longInt;

	/// <summary>
	/// Collects every plate index already shown; it is passed to olg's no-repeat picker.
	/// </summary>
	List<int> lastChoices;

	// Use this for initialization
	void Start () {
		newSerialPosition ();
		SessionToken.experiment = experimentName;
	}

	/* Initialize the test state and the on screen keyboard.
	 */
	public void newSerialPosition(){

		lastChoices = new List<int> ();
		selectedItem = ""; stimuliConstruct = "";
		info.text = "Presione continuar e indique el número que puede observar en la imagen. Si no puede ver un número, deje el campo vacío.";
		olg = new OperacionesLogicasGenerales();
		score = new List<ColorVisionScore>();renderScore = new List<string[]> ();
		inputs = new List<InputField>();
		renderHeader = new List<string>();
		inputs.Add (responses);
		keyBoardInstance = Instantiate(keyBoard, gameObject.transform);
		keyBoardInstance.GetComponent<KeyBoard> ().newKeyBoard (inputs, false, false,false);
		// The keyboard stays locked until the first continuar call shows a plate.
		keyBoardInstance.GetComponent<KeyBoard> ().blockKeyboard (true);
		indice = 0; testFlag = true;longInt = 7;
	}
		
	/* This function will be called to set to the next image.
	 * And also to get the score of the current one.
	 */
	public void continuar(){
		keyBoardInstance.GetComponent<KeyBoard> ().blockKeyboard (false);
		print ("Here we go");
		if (indice != 0) {
			// The field is read and then cleared, so the next plate starts with an empty answer.
			respuestaUsuario = responses.text;
			responses.text = "";
			meScore = new ColorVisionScore();
			meScore.Indice = indice;
			meScore.RespuestaUsuario = respuestaUsuario;
			meScore.RespuestaCorrecta = respuestaCorrecta;
			score.Add (meScore);
		}

		if (indice <= REPETICIONES) {
			int selection = olg.getPredefinedRandomNoRepeatNumbers(0, 6, lastChoices);
			lastChoices.Add (selection);
			setRespuestaCorrecta (selection);
			render.sprite = imagenesColorVision [selection];
			indice++;
		} else {
			print ("Terminamos!");
			print ("");
			for (int i = 0; i < score.Count; i++) {
				string[] registry = new string[4];
				registry [0] = score [i].Indice.ToString();
				registry [1] = score [i].RespuestaUsuario;
				registry [2] = score [i].RespuestaCorrecta;
				registry[3] = "False";
				// Exact string equality decides correctness, so extra spaces count as wrong. For
				// plate 5 an empty field counts as right.
				if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta) )
				{
					registry [3] = "True";
				}
				if (!score [i].RespuestaUsuario.Equals (score [i].RespuestaCorrecta)) {
					registry [3] = "False";
				}
				renderScore.Add (registry);
			}

			renderHeader.Add ("Índice");
			renderHeader.Add ("Respuesta usuario");
			renderHeader.Add ("Respuesta correcta");


			Instantiate (experimentScores,GameObject.FindWithTag ("TestParent").transform).GetComponent<ResultsManager> ().newExperimentResult(renderScore, renderHeader, REPETICIONES + 1);
			closeNowSerialPosition ();
		}
	}

	/// <summary>
	/// Maps each plate index to the number expected for it, so imagenesColorVision must be in the
	/// same order. Case 5 expects an empty answer, matching the instructions to leave the field
	/// empty when no number is visible.
	/// </summary>
	private void setRespuestaCorrecta(int selection){
		switch (selection) {

		case 0:
			respuestaCorrecta = "12";
			break;

		case 1:
			respuestaCorrecta = "29";
			break;

		case 2:
			respuestaCorrecta = "15";
			break;

		case 3:
			respuestaCorrecta = "97";
			break;

		case 4:
			respuestaCorrecta = "16";
			break;

		case 5:
			respuestaCorrecta = "";
			break;
		}
	}

	public void closeNowSerialPosition (){
		Destroy(keyBoardInstance);
		Destroy(this.gameObject);
	}

	/* Open the pause pop up for this experiment.
	 */
	public void pauseExperiment(){
		Instantiate (popUpPause, GameObject.FindWithTag ("TestParent").transform).GetComponent<PopPauseMenu> ().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
	}

	private void showNumber(){
		if (stimuliConstruct.Length == longInt) {
			CancelInvoke ();
			stimuli.text = "";
			print (stimuliConstruct);
			respuestaCorrecta = stimuliConstruct;
			stimuliConstruct = "";
			tipoestimulo = "LETRAS";
			keyBoardInstance.GetComponent<KeyBoard> ().blockKeyboard (false);
			continueButton.interactable = true;
		} else {
			selectedItem = olg.getPredefinedNoRepeatRandom (diccionario, stimuliConstruct);
			stimuliConstruct += selectedItem;
			stimuli.text = selectedItem;

		}
	} 

	void constructTheStimuli(){
		for (int i = 0; i < longInt; i++) {
			selectedItem = olg.getPredefinedNoRepeatRandom (diccionario, stimuliConstruct);
			stimuliConstruct += selectedItem;
		}
		InvokeRepeating ("sayNumber", 1, 1);
	}

	/// <summary>
	/// Each call plays the clip for the digit at soundIndex: "1" uses numeros[0] and so on up to
	/// "9" with numeros[8], and any other character plays nothing. Once longInt digits have played,
	/// it stops the timer, stores the string as the expected answer and resets the counter.
	/// </summary>
	private void sayNumber(){
		if (soundIndex >= longInt) {
			CancelInvoke ();
			stimuli.text = "";
			respuestaCorrecta = stimuliConstruct;
			stimuliConstruct = "";
			soundIndex = 0;
			tipoestimulo = "VOZ";
			keyBoardInstance.GetComponent<KeyBoard> ().blockKeyboard (false);
			continueButton.interactable = true;
		} else {
			switch (stimuliConstruct [soundIndex].ToString()) {
			case "1":
				numeros [0].Play ();
				break;
			case "2":
				numeros [1].Play ();
				break;
			case "3":
				numeros [2].Play ();
				break;
			case "4":
				numeros [3].Play ();
				break;
			case "5":
				numeros [4].Play ();
				break;
			case "6":
				numeros [5].Play ();
				break;
			case "7":
				numeros [6].Play ();
				break;
			case "8":
				numeros [7].Play ();
				break;
			case "9":
				numeros [8].Play ();
				break;
			}
			soundIndex++;
		}
	}
		
	// Update is called once per frame
	void Update () {
		// Check if the test is active.
		if (testFlag) {

			// Check if space were pressed.
			if (Input.GetKeyDown ("space")) {
				// Space acts only when the continue button itself could be pressed.
				if (continueButton.interactable) {
					continuar ();
				}
			}
		}
	}
}
