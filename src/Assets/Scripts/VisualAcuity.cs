/*
 * Runs a two-phase direction test, one phase per eye, in which a rotated text stimulus points one
 * of four ways and the user answers with buttons or arrow keys. Each correct answer shrinks the
 * font by 10 from 70. A phase ends after three misses in a row, or after a correct answer once six
 * shrinks have been made, and it then records the eye, size and misses as a row. After the second
 * phase the rows go to a newly instantiated results panel and the component destroys itself. Start
 * resets state through newVisualAcuity and names the experiment in SessionToken.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class VisualAcuity : MonoBehaviour {

	public Text stimuli;
	public Text indications;
	public Button up, down, left, right;
	public GameObject popUpPause;
    public GameObject experimentScores;
	private string experimentName = "Visual Acuity";

	private int correctDirection;
	private int lastDirection;
	private int userChoice;
	private int stimuliSize;
	private int fails;
	private int counterTest;
	private int fase;

	private List<string> renderHeader; 
	private List<string[]> renderScore;


	/// <summary>
	/// Resets to phase 1 at size 70. lastDirection is 0 here, so the first pick may be any of the
	/// four codes.
	/// </summary>
	public void newVisualAcuity()
	{
		renderScore = new List<string[]>();
		indications.text = "Cubra su ojo izquierdo sin presionarlo mientras indica a que dirección apunta la figura en la posición de las tres líneas.";
		fase = 1;
		counterTest = 0;
		userChoice = 0;
		lastDirection = 0;
		stimuliSize = 70;
		setDirectionAndCorrectAns(); 
		fails = 0;
	}

	public void pauseExperiment()
	{
		Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>()
              .newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
	}

	/// <summary>
	/// Called once per answer. It adjusts size, miss count and phase, then shows the next
	/// direction. Destroy in newPhase is deferred to the end of the frame, so the lines after it
	/// still run on the final answer.
	/// </summary>
	private void prepareTrial (bool correct)
	{
		print(correctDirection+"- "+userChoice);
		if(correct)
		{
			// fase is only 1 or 2 while trials run, so in practice this tests the six-step limit.
			// Starting at 70, six correct answers give 60, 50, 40, 30, 20 and 10; the seventh
			// correct answer records 10.
			if(counterTest!=6 && fase !=3)
			{
				stimuliSize -= 10;
				fails = 0;
				counterTest++;
			}
			else
			{
				newPhase();
			}
		}
		else
		{
			// fails is cleared on every shrink, so only consecutive misses reach 3.
			fails++;
			if(fails >= 3)
			{
				//Se guarda el ultimo tamaño que si detecto
				if(counterTest > 0) stimuliSize += 10;
				newPhase();
			}
		}
		stimuli.fontSize = stimuliSize;
		setDirectionAndCorrectAns();
		// The repeat check in setDirectionAndCorrectAns compares the next pick against this value.
		lastDirection = correctDirection;
	}

	/// <summary>
	/// Appends one result row, labelled by the phase just finished. It then either resets for the
	/// second eye or, once fase reaches 3, hands both rows to the results panel.
	/// </summary>
	private void newPhase()
	{
		string oj = "Izquierdo";
		if(fase == 2)
			oj="Derecho";
		// Columns are eye, smallest size and misses, matching the three header entries below.
		string[] temp = {oj,stimuliSize+"",fails+""};
		renderScore.Add(temp);
		fase++;
		if(fase >=3)
		{
			//son 2 fases terminamos.
			renderHeader = new List<string>();
			renderHeader.Add("Ojo");
			renderHeader.Add("Min. Detect (10-70)");
			renderHeader.Add("Fallas (Max 3)");
            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>()
              .newExperimentResult(renderScore, renderHeader, 2);
			Destroy(this.gameObject);
		}
		else
		{
			indications.text = "Ahora cubra su ojo derecho sin presionarlo mientras indica a que dirección apunta la figura en la posición de las tres líneas.";
			fails = 0;
			counterTest = 0;
			stimuliSize = 70;
		}
	}

	/// <summary>
	/// Range(1,5) on ints excludes 5, so codes are 1 to 4. A pick equal to lastDirection is retried
	/// recursively. Codes map to rotations: 1 to 90°, 2 to 180°, 3 to 270°, 4 to 0°. The answer
	/// methods use the same codes: up 1, left 2, down 3, right 4.
	/// </summary>
	private void setDirectionAndCorrectAns()
	{
		correctDirection = UnityEngine.Random.Range(1,5); 
		if(lastDirection == correctDirection)
		{
			setDirectionAndCorrectAns();
		}
		switch (correctDirection)
		{
			case 1:
				stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0,0,90);
			  	break;   
			case 2:
				stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0,0,180);
			  	break;
			case 3:
				stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0,0,270);
			  	break;     
			case 4:
				stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0,0,0);
			  	break;    
			default:
			break; 
		}
	}

	public void upPressed()
	{
		// Up is code 1, paired with the 90° rotation.
		userChoice = 1;
		if(userChoice == correctDirection)
		{
			prepareTrial(true);
		}
		else
		{
			prepareTrial(false);
		}

	}

	public void downPressed()
	{
		// Down is code 3, paired with the 270° rotation.
		userChoice = 3;
		if(userChoice == correctDirection)
		{
			prepareTrial(true);
		}
		else
		{
			prepareTrial(false);
		}		
	}

	public void leftPressed()
	{
		// Left is code 2, paired with the 180° rotation.
		userChoice = 2;
		if(userChoice == correctDirection)
		{
			prepareTrial(true);
		}
		else
		{
			prepareTrial(false);
		}
	}

	public void rightPressed()
	{
		// Right is code 4, paired with the 0° rotation.
		userChoice = 4;
		if(userChoice == correctDirection)
		{
			prepareTrial(true);
		}
		else
		{
			prepareTrial(false);
		}

	}

	void Start () {
		newVisualAcuity();
		SessionToken.experiment = experimentName;
	}//end start
	
	// Update is called once per frame
	void Update () {

		// Arrow keys mirror the buttons. Each key is checked on its own, so two arrows pressed in
		// one frame count as two answers.
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			upPressed();
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			downPressed();
		}
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			leftPressed();
		}
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			rightPressed();
		}		
	}//end update
}//end clase
