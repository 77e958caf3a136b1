/*
 * Runs a change-detection task. Each trial alternates two images on repeating timers, sometimes
 * with a distractor image between them, until the user answers same or different. continuar scores
 * the previous trial and builds the next one. blockButtonsForTest switches the screen between
 * answering and continuing and hides the image. After REPETICIONES trials, the rows go to a
 * ResultsManager and this object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ChangeDetection : MonoBehaviour {
	private int aciertos;
	private int fallas;


	private int indice;

	public Image renderer;
	bool testFlag;
	/// <summary>
	/// Trace: the first continuar call, with indice 0, records nothing. Calls with indice 1 to 20
	/// each record a trial. At 20, indice is raised to 21 and continuar recurses into the else
	/// branch that builds the results.
	/// </summary>
	public readonly int REPETICIONES = 20;
	string experimentName = "Change Detection";
	public List<Sprite> imagenesDisponibles = new List<Sprite>();
	public Sprite primerSprite;
	public Sprite segundoSprite;
	public Sprite distractSprite;

	bool diferente;

	string respuestaUsuario;

	ChangeDetectionScore cdScore;
	List<ChangeDetectionScore> score;
	List<string> renderHeader;
	List<string[]> renderScore;

	public Text info;
	public Button sameButton;
	public Button differentButton;
	public Button continueButton;

	// Object to instantiate when the test ends.
	public GameObject experimentScores;
	public GameObject popUpPause;

	void Start(){
		newChangeDetection ();
		SessionToken.experiment = experimentName;
	}

	public void newChangeDetection (){
		aciertos = 0; fallas = 0; indice = 0; info.text = "";
		// Black colour hides the image between trials.
		renderer.color = new Color32 (0, 0, 0, 255);
		cdScore = new ChangeDetectionScore ();
		score = new List<ChangeDetectionScore> ();
		testFlag = true;
		renderScore = new List<string[]>();renderHeader = new List<string>();
		blockButtonsForTest (true);
	}


	public void continuar(){
		blockButtonsForTest (false);
		if (indice <= REPETICIONES) {
			if (indice != 0) {
				cdScore = new ChangeDetectionScore ();
				cdScore.setIndice (indice);
				cdScore.setRespuestaUsuario (respuestaUsuario);
				if (diferente) {
					cdScore.setRespuestaCorrecta ("Diferente");
				} else {
					cdScore.setRespuestaCorrecta ("Misma");
				}

				if (cdScore.getRespuestaUsuario ().Equals (cdScore.getRespuestaCorrecta ())) {
					cdScore.setCorrecto (true);
				} else {
					cdScore.setCorrecto (false);
				}

				score.Add (cdScore);
				// After the last record, the trial setup is skipped and control goes straight to
				// building the results.
				if (indice == REPETICIONES) { indice++; continuar (); return; }

			}

			diferente = false;
			// Stops the previous trial's alternation timers before new ones start.
			CancelInvoke ();
			renderer.color = new Color32 (255, 255, 255, 255);

			List<Sprite> misImagenes = new List<Sprite>();

			bool ponerDistractor = UnityEngine.Random.value > 0.5f;
			// The int overload of Range excludes its upper bound, so the value is 1 to 20. Index 0
			// is the distractor, and indices 21 and above are the changed variants.
			int variableRandomImagenes = UnityEngine.Random.Range (1, 21);
			bool diferenciasparalas = UnityEngine.Random.value > 0.5f;

			if (ponerDistractor) {
				misImagenes.Add (imagenesDisponibles [0]);
			}
			misImagenes.Add (imagenesDisponibles [variableRandomImagenes]);
			if (diferenciasparalas) {
				diferente = true;
				bool noHayNada = true;
				// A variant matches when its name starts with the base index. For example, 7
				// matches the first name whose first character is '7', and 12 needs "12" as the
				// first two characters. A base index of 1 never matches, so it always falls back
				// to the same image.
				for (int i = 21; i < imagenesDisponibles.Count; i++) {
					if (variableRandomImagenes <= 9) {
						if (imagenesDisponibles [i].name [0].ToString ().Equals (variableRandomImagenes.ToString ()) && variableRandomImagenes != 1) {
							misImagenes.Add (imagenesDisponibles [i]);
							noHayNada = false;
							break;
						}
					} else {
						if ((imagenesDisponibles [i].name [0].ToString () + imagenesDisponibles [i].name [1].ToString ())
							.Equals (variableRandomImagenes.ToString ())) {
							misImagenes.Add (imagenesDisponibles [i]);
							noHayNada = false;
							break;
						}
					}

				}
				// When no variant is found, the base image is shown twice and the trial is scored
				// as "Misma", so the expected answer matches what was shown.
				if (noHayNada) {
					misImagenes.Add (imagenesDisponibles [variableRandomImagenes]);
					diferente = false;
				}
			} else {
				misImagenes.Add (imagenesDisponibles [variableRandomImagenes]);
			}

			setImages (misImagenes);
			indice++;
		} else {
			
			for(int i = 0; i < score.Count; i++){
				string[] reader = new string[4];
				reader [0] = score [i].getIndice ().ToString ();
				reader [1] = score [i].getRespuestaUsuario ();
				reader [2] = score [i].getRespuestaCorrecta ();
				reader [3] = score [i].getCorrecto ().ToString ();
				renderScore.Add (reader);
			}

			blockButtonsForTest (true);
			continueButton.interactable = false;

			renderHeader.Add ("Índice");renderHeader.Add ("Respuesta usuario");renderHeader.Add ("Respuesta correcta");

			Instantiate (experimentScores, GameObject.FindWithTag ("TestParent").transform).GetComponent<ResultsManager> ().newExperimentResult(renderScore, renderHeader, REPETICIONES);
			closeNowChangeDetection ();
		}
	}

	/* Set images to be shown.
	 */
	public void setImages(List<Sprite> listaDeImagenes){
		// Three images mean a distractor was added first. The first image shows at 0, 4, 8 s, the
		// distractor at 1, 3, 5 s and the second image at 2, 6, 10 s. With two images, they swap
		// every second.
		if (listaDeImagenes.Count > 2) {
			distractSprite = listaDeImagenes [0];
			primerSprite = listaDeImagenes [1];
			segundoSprite = listaDeImagenes [2];
			InvokeRepeating("setFirstImage", 0, 4.0f);
			InvokeRepeating ("setDistractor", 1.0f, 2.0f);
			InvokeRepeating ("setSecondImage", 2.0f, 4.0f);
		} else {
			primerSprite = listaDeImagenes [0];
			segundoSprite = listaDeImagenes [1];
			InvokeRepeating("setFirstImage", 0, 2.0f);
			InvokeRepeating ("setSecondImage", 1.0f, 2.0f);
		}
	}

	private void setFirstImage(){
		renderer.sprite = primerSprite;
		info.text = "Imagen 1";
	}

	private void setDistractor(){
		info.text = "-";
		renderer.sprite = distractSprite;
	}
	private void setSecondImage(){
		info.text = "Imagen 2";
		renderer.sprite = segundoSprite;
	}

	// Update is called once per frame
	void Update () {
		// Check if the test is active.
		if (testFlag) {
			if (Input.GetKeyDown ("space")) {
				if (continueButton.interactable) {
					continuar ();
				}
			}

			if (Input.GetKeyDown ("c")) {
				if (sameButton.interactable) {
					sameButtonPressed ();
				}
			}

			if (Input.GetKeyDown ("m")) {
				if (differentButton.interactable) {
					differentButtonPressed();
				}
			}
		}
	}

	/* Open the pause pop up for this experiment.
	 */
	public void pauseExperiment(){
		Instantiate (popUpPause, GameObject.FindWithTag ("TestParent").transform).GetComponent<PopPauseMenu> ().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
	}

	/// <summary>
	/// With true, the answer buttons are disabled and continue is enabled. With false it is the
	/// reverse. Both settings blank the image and the caption.
	/// </summary>
	private void blockButtonsForTest(bool blocked){
		sameButton.interactable = !blocked;
		differentButton.interactable = !blocked;
		continueButton.interactable = blocked;
		renderer.color = new Color32 (0, 0, 0, 255);
		info.text = "";
	}
	public void sameButtonPressed(){
		respuestaUsuario = "Misma";
		// Stops the alternation so the image stays hidden after the answer.
		CancelInvoke ();
		blockButtonsForTest (true);
	}
	public void differentButtonPressed(){
		respuestaUsuario = "Diferente";
		CancelInvoke ();
		blockButtonsForTest (true);
	}

	/* Close this test.
	 */
	public void closeNowChangeDetection(){
		Destroy (this.gameObject);
	}
}
