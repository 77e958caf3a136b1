/*
 * Runs a partial-report trial loop in which each trial flashes three letter rows for 0.03 seconds
 * together with one of three tones, and the tone decides which row the user must type. continuar
 * drives the loop: it records the previous answer and picks the next block and tone. It also
 * schedules showBlockExperiment and then hideBlockExperiment through Invoke, and the latter
 * reopens the keyboard and the continue button. A tutorial plays the three tones in turn, and the
 * P and Space keys act as the tutorial and continue buttons. After 20 recorded answers, the scores
 * go to a results panel and the object is destroyed.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PartialReport : MonoBehaviour
{
	//Will handle normal and verbal partial reports
	private string experimentName = "Partial Report";
	/// <summary>
	/// Number of scored trials; the first continuar call only starts a trial, so 21 calls are
	/// needed.
	/// </summary>
	public readonly int REPETICIONES = 20;

	public Button pauseButton;
	public Button continueButton;
	public Button playTutorialButton;
	public Text info;

	private int indice = 0;
	private List<PartialReportScore> score;
	private PartialReportScore prScore;
	private List<string> renderHeader;
	private List<string[]> renderScore;
	public GameObject experimentScores;

	public GameObject popUpPause;
	public bool testFlag = false;
	private OperacionesLogicasGenerales olg;

	public Text stimuli;
	public InputField inputText;
	private List<string[]> stimuliSet;
	public List<AudioSource> tonos;
	private int toneIndex;
	public List<Text> testTones;
	/// <summary>
	/// Holds only inputText, which is handed to the on-screen keyboard.
	/// </summary>
	private List<InputField> inputs;

	public GameObject keyBoard;
	private GameObject keyBoardInstance;

	private int randBlock;
	private int randTone;

	private string respuestaUsuario;
	private string respuestaCorrecta;

	// Use this for initialization
	void Start()
	{
		newPartialReport();
		SessionToken.experiment = this.experimentName;
	}

	public void newPartialReport()
	{
		stimuliSet = new List<string[]>();
		createStimuliSet();
		indice = 0;//reset inex
		score = new List<PartialReportScore>();
		renderHeader = new List<string>();
		renderScore = new List<string[]>();
		inputs = new List<InputField>();
		olg = new OperacionesLogicasGenerales();
		testFlag = true;
		info.text = "Debe familiarizar los tonos con cada una de las líneas. Observe el teclado.";
		toneIndex = 0;
		inputs.Add(inputText);

		keyBoardInstance = Instantiate(keyBoard, this.gameObject.transform);
		// The keyboard starts blocked and is opened by hideBlockExperiment once a stimulus has
		// been shown.
		keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, true, false);//enable keyboard
		keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);//we block it


		indice = 0;//reset index on results
	}

	private void createStimuliSet()
    {
		// Five blocks of three rows, each row being three adjacent keys of a keyboard row, shifted
		// one key to the right per block.
		string[] temp = new string[] { "QWE", "ASD", "ZXC" };
		stimuliSet.Add(temp);
		string[] temp2 = new string[] { "WER", "SDF", "XCV" };
		stimuliSet.Add(temp2);
		string[] temp3 = new string[] { "ERT", "DFG", "CVB" };
		stimuliSet.Add(temp3);
		string[] temp4 = new string[] { "RTY", "FGH", "VBN" };
		stimuliSet.Add(temp4);
		string[] temp5 = new string[] { "TYU", "GHJ", "BNM" };
		stimuliSet.Add(temp5);
    }

	public void pauseExperiment()
	{
		Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
	}

	public void continuar()//display a block of stimuli and a tone which you need to choose from, results should be displayed aswell
	{
        endTutorial();
        continueButton.interactable = false;
		print("Here we go");
		stimuli.text = "+";
		// Nothing has been shown before the first call, so only later calls save the answer to the
		// previous trial; the typed text is upper-cased and trimmed to match the stored row.
		if (indice != 0)
		{
			prScore = new PartialReportScore();
			prScore.Indice = indice;
			prScore.RespuestaUsuario = inputText.text.ToUpper().Trim();
			prScore.RespuestaCorrecta = respuestaCorrecta;
			print(inputText.text + "  " + respuestaCorrecta);
			score.Add(prScore);
		}
		inputText.text = "";
		// Integer Random.Range excludes its maximum, so the block is 0..4 and the tone is 0..2.
		randBlock = UnityEngine.Random.Range(0, 5);
		randTone = UnityEngine.Random.Range(0, 3);
		print(randBlock);
		print(randTone);
		// Tone 0 asks for the bottom row and tone 2 for the top one, e.g. block 1 with tone 0
		// gives "XCV".
		respuestaCorrecta = stimuliSet[randBlock][2 - randTone];
		Invoke("showBlockExperiment", 1);//1 second after we show the stimuli
		indice++;

        // On the 21st call indice becomes 21, and score then holds the 20 answers saved by calls 2
        // through 21.
        if (indice > REPETICIONES)//lo hacemos 21 veces porque la priemra de ellas no cuenta
        {
            print("Terminamos!");
			print("");
            for(int i = 0; i < score.Count; i++)
            {
                string[] tempScore = new string[4];
                tempScore[0] = score[i].Indice.ToString();
                tempScore[1] = score[i].RespuestaUsuario;
                tempScore[2] = score[i].RespuestaCorrecta;
                tempScore[3] = "False";
                // An exact string match decides the True/False column; the header below names only
                // the first three columns.
                if(tempScore[1].Equals(tempScore[2]))
                {
                    tempScore[3] = "True";
                }
                renderScore.Add(tempScore);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");

            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowPartialReport();
        }
	}

	public void closeNowPartialReport()
    {
		Destroy(this.keyBoardInstance);
		Destroy(this.gameObject);
    }

	public void endTutorial()
    {
		for(int i = 0; i < 3; i++)
        {
			testTones[i].gameObject.SetActive(false);//we hide the useless texts specially for verbal test
			playTutorialButton.gameObject.SetActive(false);
		}
    }

	private void showBlockExperiment()
	{
		stimuli.text = "";
		for (int i = 0; i < 3; i++)
		{
			// Rows are joined with CRLF so the three rows stack vertically.
			stimuli.text += stimuliSet[randBlock][i]+"\r\n";
		}
		
		print(stimuli.text);
		tonos[randTone].Play();
		Invoke("hideBlockExperiment", 0.03f);//hide the stimuli after 0.03 seconds
	}

	private void hideBlockExperiment()
	{
		stimuli.text = "";
		//SHOW a text box and a tone button to choose the answer
		keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
		continueButton.interactable = true;
	}

	public void playTutorial()
    {
		playTutorialButton.interactable = false;
		// Calls theTutorial every second, starting after one second; the button stays disabled
		// until the sequence ends.
		InvokeRepeating("theTutorial", 1.0f,1.0f);
	}

	void theTutorial()
    {
		playTones(toneIndex);
		// Plays tones 0, 1 and 2 one second apart; after tone 2 the index resets and the
		// repetition is cancelled so the tutorial can be replayed.
		if (toneIndex >= 2)
        {
			toneIndex = 0;
			CancelInvoke("theTutorial");
			playTutorialButton.interactable = true;
			return;
        }	
		toneIndex++;
    }

	void playTones(int index)
    {
		tonos[index].Play();
		testTones[index].GetComponent<Animation>().Play();
	}

	void Update()
    {
		if (testFlag)
		{
			// Shortcuts fire only while the matching button would accept a click, so P cannot
			// start a second tutorial and Space cannot skip a stimulus still on screen.
			if (Input.GetKeyDown(KeyCode.P))
			{
				if (playTutorialButton.interactable && playTutorialButton.gameObject.activeSelf)
					playTutorial();
			}
			if (Input.GetKeyDown(KeyCode.Space))
			{
				if (continueButton.interactable)
					continuar();
			}
		}
	}
}

/// <summary>
/// One trial's index, typed answer and correct row, turned into a table row by continuar.
/// </summary>
public class PartialReportScore
{
	private int indice;
	private string respuestaUsuario;
	private string respuestaCorrecta;

	public int Indice { get => indice; set => indice = value; }
	public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
	public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
