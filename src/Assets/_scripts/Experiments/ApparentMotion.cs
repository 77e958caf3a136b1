/*
 * Runs an apparent motion trial series. A stimulus rotates in 45-degree steps on a repeating
 * timer, and the participant adjusts the step interval with plus and minus until they press
 * continue. Each continue records the radius and speed of the trial just ended, then gives the
 * stimulus a new random size and interval. After REPETICIONES trials the records go to a
 * ResultsManager popup and the object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ApparentMotion : MonoBehaviour
{
    //número de repeticiones
    public readonly int REPETICIONES = 20; 
    //nombre del experimento
    private string experimentName = "Apparent Motion";


    public Button pauseButton;
    public Button plusButton;
    public Button minusButton;
    public Button continueButton;
    public Text info;
    private int indice;
    private List<ApparentMotionScore> score;
    private ApparentMotionScore amScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    public GameObject generalStimuli;
    /// <summary>
    /// Seconds between 45-degree rotation steps, so a smaller value means faster motion; the plus
    /// button lowers it and minus raises it.
    /// </summary>
    private float speed;

    //flags
    private bool testFlag;

    private void Start()
    {
        newApparentMotion();
        SessionToken.experiment = experimentName;
    }

    public void newApparentMotion()
    {
        info.text = "Usando los botones \"+\" / \"-\" puede aumentar o reducir la velocidad de muestreo del estimulo. Pulse continuar \'para iniciar. Observe atentamente la cruz \"+\" en el centro";
        generalStimuli.SetActive(false);
        minusButton.interactable = false;
        plusButton.interactable = false;
        testFlag = true;
        indice = 0;
        score = new List<ApparentMotionScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
    }

    public void continuar() 
    {
        if (indice <= REPETICIONES)
        {
            generalStimuli.SetActive(true);
            minusButton.interactable = true;
            plusButton.interactable = true;
            CancelInvoke();
            // These are the values of the trial that is ending. The radius is the scale times ten,
            // and because eight 45-degree steps make a turn, RPM is 60 / (speed * 8); speed 0.3
            // gives about 25 RPM. On the first press they come from the initial scale and zero
            // speed and are not saved.
            string radioFin = Math.Round(generalStimuli.transform.localScale.x * 10).ToString(), velocidadFin = (60 / (speed * 8)).ToString() + " RPM"; //el ensayo que termina
            // Integer Range excludes its upper bound, so the radius level is 6 to 17 and the scale
            // 0.6 to 1.7; speed starts between 0.1 and 0.4 seconds.
            int radio = UnityEngine.Random.Range(6,18);
            generalStimuli.transform.localScale = new Vector2(radio / 10f, radio / 10f);
            int generalSpeed = UnityEngine.Random.Range(1, 5);
            speed = generalSpeed / 10f;
            if (speed < 0.2f)
            {
                plusButton.interactable = false;
            }
            if (speed > 0.4f)
            {
                minusButton.interactable = false;
            }
            InvokeRepeating("rotateStimuli", 0, speed);
            //guardando el score
            if (indice != 0)
            {
                amScore = new ApparentMotionScore();
                amScore.Indice = indice;
                amScore.Radio = radioFin;
                amScore.Velocidad = velocidadFin;
                score.Add(amScore);
                // Once the last trial is saved, indice is pushed past REPETICIONES and continuar
                // recurses straight into the end branch; the return skips the extra increment.
                // Trace with 20: the press at indice 20 saves trial 20 and ends with 20 rows.
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }
            indice++;
        } 
        else //end of the experiment
        {
            continueButton.interactable = false;
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++)
            {
                string[] aux = new string[3];
                aux[0] = score[i].Indice.ToString();
                aux[1] = score[i].Radio;
                aux[2] = score[i].Velocidad;
                renderScore.Add(aux);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Nivel Longitud");
            renderHeader.Add("Velocidad");
            GameObject resultados = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            ResultsManager render = resultados.GetComponent<ResultsManager>();
            render.newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowApparentMotion();
        }
    }

    public void closeNowApparentMotion() 
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Plus shortens the interval by 0.1 while it is above 0.2. The timer has to be cancelled and
    /// restarted because InvokeRepeating fixes its rate when it starts.
    /// </summary>
    public void increaseButton()
    {
        if (speed > 0.2f)
        {
            CancelInvoke();
            speed -= 0.1f;
            InvokeRepeating("rotateStimuli", 0, speed);
            minusButton.interactable = true;
        }
        else
        {
            plusButton.interactable = false;
        }
    }

    /// <summary>
    /// Minus lengthens the interval by 0.1 while it is below 0.6 and re-enables plus; at the bound
    /// it disables itself instead.
    /// </summary>
    public void decreaseButton()
    {
        if (speed < 0.6f)
        {
            CancelInvoke();
            speed += 0.1f;
            InvokeRepeating("rotateStimuli", 0, speed);
            plusButton.interactable = true;
        }
        else
        {
            minusButton.interactable = false;
        }
    }

    private void rotateStimuli()
    {
        generalStimuli.transform.Rotate(new Vector3(0, 0, -45));
    }

    /*
     * update function to detect input keys
     */
    private void Update()
    {
        if (testFlag) //only if theres a test running
        {
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
            // The keyboard shortcuts check the same interactable flags as the buttons; the Equals
            // and keypad plus keys also count as plus.
            if ((Input.GetKeyDown(KeyCode.Plus) || Input.GetKeyDown(KeyCode.Equals) || Input.GetKeyDown(KeyCode.KeypadPlus)) && plusButton.interactable)
            {
                increaseButton();
            }
            if (Input.GetKeyDown(KeyCode.Minus) && minusButton.interactable)
            {
                decreaseButton();
            }
        }

    }

    public void pauseExperiment()
    {
        GameObject pausa = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        PopPauseMenu pauseMenu = pausa.GetComponent<PopPauseMenu>();
        pauseMenu.newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }
}

public class ApparentMotionScore
{
    private int indice;
    private string radio;
    private string velocidad;

    public string Radio
    {
        get { return radio; }
        set { radio = value; }
    }

    public string Velocidad
    {
        get { return velocidad; }
        set { velocidad = value; }
    }

    public int Indice
    {
        get { return indice; }
        set { indice = value; }
    }
}
