/*
 * Runs a DA/GA identification task. Each call to continuar records the answer to the trial just
 * heard and picks one of the two voice clips at random. It plays that clip after a one-second
 * delay, and the DA/GA buttons are enabled only once the clip has started. Buttons and the keys c,
 * m, r and space lead into the same methods. After REPETICIONES answered trials, the records
 * become string rows that go to a ResultsManager instantiated under the TestParent object, and
 * this object then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * Categorical perception identification experiment.
 * The user hears a syllable and answers if it was DA or GA.
 */
public class CategoricalPerception_Identification : MonoBehaviour {

	// Text that will present each stimuli.
	public Text stimuli;

	// Button that will continue to the next trial.
	public Button continueButton;
	public Button daButton;
	public Button gaButton;
	public Button repeatButton;

	// How many times will this be repeated.
	public readonly int REPETICIONES = 20;

	// Test Variables.
	private int indice;
	/// <summary>
	/// One entry per answered trial, appended in order by continuar.
	/// </summary>
	List<CategoricalPerception_IdentificationScore> score;
	CategoricalPerception_IdentificationScore meScore;

	List<string> renderHeader;
	List<string[]> renderScore;

	// Object to instantiate when the test ends.
	public GameObject experimentScores;

	public GameObject popUpPause;
	public bool testFlag;
	string experimentName = "Categorical Perception-Identification";

	// Test Variables
	string selectedItem;
	string stimuliConstruct;
	OperacionesLogicasGenerales olg;
	string diccionario = "123456789";

	int soundIndex;
	string idiomaVoz;
	public List<AudioSource> voces;

	string respuestaUsuario;
	string respuestaCorrecta;
	string tipoestimulo;

	int longInt;

	// Use this for initialization
	void Start () {
		newCategoricalPerception_Identification ();
		SessionToken.experiment = experimentName;
	}

	/* Initialize the test state.
	 */
	public void newCategoricalPerception_Identification(){
		selectedItem = ""; stimuliConstruct = ""; olg = new OperacionesLogicasGenerales();
		score = new List<CategoricalPerception_IdentificationScore>();renderScore = new List<string[]> ();renderHeader = new List<string>();
		indice = 0; testFlag = true;longInt = 7;
		// The answer buttons stay disabled until playSound has run, and repeat stays disabled
		// until the first trial starts.
		repeatButton.interactable = false;daButton.interactable = false;gaButton.interactable = false;
	}
		
	/* This function will be called to set to the next trial.
	 * And also to get the score of the current one.
	 */
	public void continuar(){
		repeatButton.interactable = true;
		continueButton.interactable = false;
		print ("Here we go");
		// An indice of 0 means no sound has been played yet, so there is no answer to record.
		if (indice != 0) {
			meScore = new CategoricalPerception_IdentificationScore();
			meScore.Indice = indice;
			meScore.RespuestaUsuario = respuestaUsuario;
			meScore.RespuestaCorrecta = respuestaCorrecta;
			score.Add (meScore);
		}

		soundIndex = 0;
		// Random.value lies between 0 and 1, so each clip is chosen about half the time. Index 0
		// is scored as DA and index 1 as GA, so voces must hold the DA clip first.
		if (UnityEngine.Random.value > 0.5f) {
			soundIndex = 1;
		}
			

		respuestaCorrecta = "GA";
		if (soundIndex == 0) {
			respuestaCorrecta = "DA";
		}

		playGaDa ();
		indice++;
		// This check comes after indice++, so the last answer is recorded before the results are
		// built.
		if (indice > REPETICIONES) {
			print ("Terminamos!");
			print ("");
			for (int i = 0; i < score.Count; i++) {
				string[] registry = new string[4];
				registry [0] = score [i].Indice.ToString();
				registry [1] = score [i].RespuestaUsuario;
				registry [2] = score [i].RespuestaCorrecta;
				// The fourth column is "True" only when the user's answer string exactly equals
				// the expected one.
				registry[3] = "False";
				if (registry[1].Equals(registry[2]))
				{
					registry[3] = "True";
				}
				renderScore.Add (registry);
			}

			renderHeader.Add ("Índice");
			renderHeader.Add ("Respuesta usuario");
			renderHeader.Add ("Respuesta correcta");


			// The rows and header go to the results object together with the trial count.
			Instantiate (experimentScores,GameObject.FindWithTag ("TestParent").transform).GetComponent<ResultsManager> ().newExperimentResult(renderScore, renderHeader, REPETICIONES);
			closeNowCategoricalPerception_Identification ();
		}
	}

	public void closeNowCategoricalPerception_Identification (){
		Destroy(this.gameObject);
	}

	public void daPressed(){
		respuestaUsuario = "DA";
		// Disabling both buttons stops a second answer for the same trial before the next clip
		// plays.
		gaButton.interactable = false; daButton.interactable = false;
		continuar ();
	}

	public void gaPressed (){
		respuestaUsuario = "GA";
		gaButton.interactable = false; daButton.interactable = false;
		continuar ();
	}

	public void repeatPressed(){
		// Repeat is allowed once per trial; continuar enables it again.
		repeatButton.interactable = false;
		playGaDa ();
	}

	public void playGaDa (){
		// Invoke calls playSound by name one second later, using whatever soundIndex continuar
		// last set.
		Invoke ("playSound", 1.0f);
	}

	private void playSound(){
		voces [soundIndex].Play ();
		// Answers become possible only once the clip has started.
		daButton.interactable = true; gaButton.interactable = true;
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
			continueButton.interactable = true;
		} else {
			print("Printed");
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

	void speechNow(int indexVoice){
		voces [indexVoice].Play ();
	}
		
	// Update is called once per frame
	void Update () {
		// Each key checks that its button is interactable, so the keyboard cannot act when the
		// matching button is disabled.
		if (testFlag) {
			if (Input.GetKeyDown ("space")) {
				if (continueButton.interactable) {
					continuar ();
				}
			}

			if (Input.GetKeyDown ("c")) {
				if (daButton.interactable) {
					daPressed ();
				}
			}

			if (Input.GetKeyDown ("m")) {
				if (gaButton.interactable) {
					gaPressed ();
				}
			}

			if (Input.GetKeyDown ("r")) {
				if (repeatButton.interactable) {
					repeatPressed ();
				}
			}
		}
	}
}
