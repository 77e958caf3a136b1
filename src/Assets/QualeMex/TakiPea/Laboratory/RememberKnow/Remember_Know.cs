/*
 * Runs a two-phase word-memory test. In phase 1, a showFase call repeated every 8 seconds shows
 * the twelve studied words in random order, each with a rhyme-or-synonym task, then sets fase to 2
 * and waits for continuar again. In phase 2, siguientePalabra shows the twenty words of fase2 one
 * at a time, and each answer button records a row through responder before the next word is drawn.
 * After the last answer, the rows go to a ResultsManager created under the object tagged
 * TestParent, and this object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Remember_Know : MonoBehaviour
{
	public Text stimuli;
	public Button continueButton, fue, cree, no;
	public Text info;

	private string experimentName = "Remember-Know";
	private int indice, fase;
	private List<string> renderHeader; private List<string[]> renderScore;

	public GameObject experimentScores;
	public GameObject popUpPause;

	public bool testFlag = false;
	private List<string> fase1, fase2;
	private OperacionesLogicasGenerales olg;
	private List<int> anterioresNumeros;

	private string palabra, respuestaCorrecta;

	private void Start()
	{
		// Resets all state and blocks the answer buttons, so only continuar (button or space) can
		// start the test.
		NewRemember_Know();
		SessionToken.experiment = experimentName;
	}

	public void NewRemember_Know()
	{
		fase1 = new List<string>();
		fase2 = new List<string>();
		anterioresNumeros = new List<int>();
		populateLists();
		fase = 1;
		indice = 0;
		info.text = "Presione continuar para iniciar.";
		olg = new OperacionesLogicasGenerales();
		renderScore = new List<string[]>();
		renderHeader = new List<string>();
		testFlag = true;
		blockButtons(true);
	}

	public void continuar()
	{
		continueButton.interactable = false;
		if (fase == 1)
		{
			// The first word appears 3 s after continuar and then one every 8 s, so word 12 shows
			// at 91 s and the 13th call, at 99 s, ends phase 1.
			InvokeRepeating("showFase", 3f, 8f);
			info.text = "Escriba en su hoja la rima o el sinónimo de cada palabra, según se indique.";
		}
		else
		{
			blockButtons(false);
			info.text = "¿La palabra fue mostrada?";
			siguientePalabra();
		}
	}

	//Fase 1: cada palabra con su indicación, una cada 8 segundos
	void showFase()
	{
		if (indice >= fase1.Count)
		{
			CancelInvoke();
			indice = 0;
			// Cleared so that phase 2 draws over fase2 without carrying phase 1's drawn indices.
			anterioresNumeros.Clear();
			stimuli.text = "";
			fase = 2;
			continueButton.interactable = true;
			info.text = "Indique si la palabra fue mostrada, si cree que fue mostrada o si no fue mostrada.";
			return;
		}
		int aleatorio = olg.getPredefinedRandomNoRepeatNumbers(0, fase1.Count, anterioresNumeros);
		anterioresNumeros.Add(aleatorio);
		stimuli.text = fase1[aleatorio];
		indice++;
	}

	public void fuePressed()
	{
		responder("Fue mostrada");
	}

	public void creePressed()
	{
		responder("Cree que fue mostrada");
	}

	public void noPressed()
	{
		responder("No fue mostrada");
	}

	//Una palabra estudiada es correcta con "fue" o "cree"; una nueva solo con "no"
	private void responder(string respuestaUsuario)
	{
		// respuestaCorrecta is only ever "Fue mostrada" or "No fue mostrada", so "Cree" counts as
		// correct for a studied word and as wrong for a new one.
		bool correcta = respuestaCorrecta == "Fue mostrada" ? respuestaUsuario != "No fue mostrada" : respuestaUsuario == respuestaCorrecta;
		// indice was already incremented when the word was shown, so the first answer is row 1.
		renderScore.Add(new string[] { indice.ToString(), palabra, respuestaUsuario, respuestaCorrecta, correcta.ToString() });
		siguientePalabra();
	}

	//Fase 2: las palabras estudiadas y las nuevas, mezcladas
	private void siguientePalabra()
	{
		if (indice >= fase2.Count)
		{
			renderHeader.Add("Índice");
			renderHeader.Add("Palabra");
			renderHeader.Add("Respuesta usuario");
			renderHeader.Add("Respuesta correcta");
			Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, fase2.Count);
			closeNowRemember_Know();
			return;
		}
		int aleatorio = olg.getPredefinedRandomNoRepeatNumbers(0, fase2.Count, anterioresNumeros);
		anterioresNumeros.Add(aleatorio);
		palabra = fase2[aleatorio];
		stimuli.text = palabra;
		// This works because populateLists puts the twelve studied words first: index 5 (RÁPIDO)
		// expects "Fue mostrada" and index 14 (VERDE) expects "No fue mostrada".
		respuestaCorrecta = aleatorio < fase1.Count ? "Fue mostrada" : "No fue mostrada";
		indice++;
	}

	private void blockButtons(bool blocked)
	{
		fue.interactable = !blocked;
		cree.interactable = !blocked;
		no.interactable = !blocked;
	}

	public void pauseExperiment()
	{
		Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
	}

	public void closeNowRemember_Know()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		// Space acts as continuar only while the continue button is enabled, which is before each
		// phase starts.
		if (testFlag && Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
			continuar();
	}

	//Las estudiadas van primero en fase2 (en el mismo orden que en fase1), luego las nuevas
	private void populateLists()
	{
		string[] estudiadas = { "CASA", "CAMINO", "LUNA", "FELIZ", "FLOR", "RÁPIDO", "GATO", "BONITO", "MESA", "HABLAR", "PAN", "ENOJO" };
		string[] nuevas = { "PUERTA", "RÍO", "VERDE", "LIBRO", "NUBE", "CAMPANA", "SILLA", "VIENTO" };
		for (int i = 0; i < estudiadas.Length; i++)
		{
			// Even positions ask for a rhyme and odd ones for a synonym: "CASA -- RIMA", "CAMINO
			// -- SINÓNIMO".
			fase1.Add(estudiadas[i] + " -- " + (i % 2 == 0 ? "RIMA" : "SINÓNIMO"));
		}
		fase2.AddRange(estudiadas);
		fase2.AddRange(nuevas);
	}
}
