/*
 * Runs a twelve-question monetary choice questionnaire in which each answer is A or B, given
 * through yesButtonPressed and noButtonPressed or the C and M keys. newRiskyDecisions resets all
 * state, loads the question texts and calls continuar once to show the first question. Each later
 * answer stores its letter and calls continuar again, which records the answer to the question
 * just shown and moves on. After the last answer, continuar hands the rows to a ResultsManager
 * popup and destroys this object. RiskyDecisionsScore holds one recorded answer.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;


public class RiskyDecisions : MonoBehaviour
{

    public readonly int REPETICIONES = 20;

    public Button pauseButton;

    public Button yesButton;
    public Button noButton;
    

    public Text info;

 
    /// <summary>
    /// Number of questions shown so far. When continuar runs it is the 1-based number of the
    /// question being answered; it is 0 only on the first call, which just shows the first
    /// question.
    /// </summary>
    int indice;

    /// <summary>
    /// One entry per answered question, in answer order; it becomes renderScore rows only once all
    /// questions are answered.
    /// </summary>
    private List<RiskyDecisionsScore> score;
    private RiskyDecisionsScore gIScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    private string experimentName = "Risky Decision";

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;


    private OperacionesLogicasGenerales olg;

    public Text stimuli;
    private List<string> words;
    int lastColor;
    private string respuestaCorrecta;
    /// <summary>
    /// Letter of the latest answer, "A" or "B", set just before each continuar call; empty until
    /// the first answer.
    /// </summary>
    private string respuestaUsuario;



    // Start is called before the first frame update
    void Start()
    {

        newRiskyDecisions();
        SessionToken.experiment = experimentName;

    }

    /// <summary>
    /// Must run before any answer, since it creates the lists that addQuestions and continuar write
    /// to; calling it again starts over from the first question.
    /// </summary>
    public void newRiskyDecisions()
    {
        indice = 0;
        lastColor = 0;
        score = new List<RiskyDecisionsScore>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        words = new List<string>();
        olg = new OperacionesLogicasGenerales();

        // Enables the C and M shortcuts read in Update.
        testFlag = true;
        respuestaUsuario = "";





        info.text = "Responda A o B según sea su criterio.";

        // Questions must be loaded before continuar, which indexes words and compares indice with
        // words.Count.
        addQuestions();
      
        // With indice at 0 this records nothing and only shows words[0], leaving indice at 1.
        continuar();
    }

    public void pauseExperiment()
    {
        // The pause popup is parented to the object tagged TestParent and is given this game
        // object, so the popup can act on the running test.
        GameObject popUpTemp = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        popUpTemp.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Adds the twelve question texts in display order; each holds a scenario followed by options a
    /// and b on separate lines, and the list size sets how many answers are collected.
    /// </summary>
    private void addQuestions()
    {

        words.Add("Imagine que del pago de su sueldo fueron $950.000, sin embargo, debe encarar una decisión monetaria " +
            "en la cual tendrá el poder de escoger. ¿Cuál seria su decisión?" + "\r\na) Inminente perdida de $150.000" + "\r\n " +
            "\r\nb) Posibilidad de un 0.2% de perder todo su dinero y 0.2% de perder nada.");

        words.Add("Imagine que fue consignado como parte de su sueldo $524.000, sin embargo,"+
            " debe encarar una decisión monetaria en la cual tendrá el poder de escoger. "+
            "\r\na) ¿Ganar con toda seguridad $382.000 pesos"+
            "\r\nb) ¿0.2% de probabilidad de ganar 1'000.000 y 0.6% de perder todo su dinero?");

        words.Add("Imagine que de su trabajo ha ganado una comisión de $321.000, sin embargo," +
            " debe encarar una decisión monetaria en la cual tendrá el poder de escoger. "+
            "\r\na) ¿Ganancia segura de $292.000? "+
            "\r\nb)  0.1% de no ganar nada y 0.9% ganar $324.000 ");


        words.Add("Imagine que por parte de su sueldo recibe $1'288.000, sin embargo, "+
            "debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\na) ¿Una perdida total de $382.000 de su sueldo? "+
            "\r\nb) 0.2% de probabilidades de perder nada y 0.8% de perder $477.000 de " +
            "su sueldo");

        words.Add("Imagine que obtiene una comisión de $256.000 de su sueldo, " +
            "sin embargo, debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\na) ¿Ganancia segura de $204.000 pesos?" +
            "\r\nb) ¿0.2% de probabilidad de no ganar nada y 0.8% de que deba paga $255.000?");


        words.Add("Imagine que obtiene un sueldo de $991.000, sin embargo, debe encarar una decisión "+
            "monetaria en la cual tendrá el poder de escoger." +
            "\r\n a)¿Una ganancia segura de $33.000?" +
            "\r\nb) ¿0.3% probabilidad de ganar nada y 0.8% de ganar $47.000?");


        words.Add("Imagine que obtiene una comisión mas su sueldo de $1'057.000, sin embargo, "+
            "debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\n a) ¿Una perdida segura de $33.000 " + 
            "\r\nb) 0.3% probabilidad de perder nada y 0.7% probable que pierda $47.000");



        words.Add("Imagine que obtiene una comisión de $308.000 de su trabajo, sin embargo, "+
            "debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\na) Segura perdida de $10.000" +
            "\r\nb) 0.1% de probabilidad de perder nada y 0.9% de probabilidad de perder $11.000");

        words.Add("Imagine que obtiene un pago de su sueldo correspondiente a $664.000, sin embargo," +
            " debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\na) Perdida segura de $204.000"+
            "\r\nb) 0.2% de probabilidad de perder nada y 0.8% probabilidad de perder $225.000");


        words.Add("Imagine que obtiene una comision de su pago que corresponde $288.000 en su trabajo, " +
            "sin embargo debe encarar una decision monetaria en la cual tendra el poder de escoger."+
            "\r\na) Ganancia segura de $10.000"+
            "\r\nb) 0.1% probabilidad de ganancia de nada y 0.9% probable que su ganancia sea de $11.000");


        words.Add("Imagine que obtiene junto con su pago una comisión de $678.000," +
            " sin embargo, debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\na) Una perdida segura de $207.000"+
            "\r\nb) 0.3% de probabilidad de que no pierda nada y 0.7% de probabilidad de perder $295.000");


        words.Add("Imagine que obtiene una comisión de $264.000 de su trabajo. sin embargo, "+
            "debe encarar una decisión monetaria en la cual tendrá el poder de escoger."+
            "\r\na) Una ganancia segura de $207.000."+
            "\r\nb) 0.3% de probabilidad de ganar nada y 0.7% de probabilidad de ganar $295.000");

    }

    /// <summary>
    /// Trace with 12 questions: the first call shows question 1; the answer to it records indice 1
    /// and shows question 2. The twelfth answer records indice 12, finds indice equal to
    /// words.Count, shows nothing and builds the results.
    /// </summary>
    public void continuar()
    {
        // Skips recording on the first call, when no question has been answered yet.
        if (indice != 0)
        {
            gIScore = new RiskyDecisionsScore();

            gIScore.Indice = indice;
            gIScore.RespuestaUsuario = respuestaUsuario;
          
            score.Add(gIScore);
        }

        // Guards words[indice], which would be out of range once the last answer is in.
        if (indice != words.Count)
        {
            stimuli.text = words[indice];
        }

        if (indice >= words.Count)
        {
            print("Terminamos!");
            print("");


            for (int i = 0; i < score.Count; i++)
            {
                string[] asRStrs = new string[3];
                asRStrs[0] = score[i].Indice.ToString();
                asRStrs[1] = score[i].RespuestaUsuario;
                // The third column is always the literal "True"; no answer is scored right or
                // wrong here.
                asRStrs[2] = "True";
                renderScore.Add(asRStrs);
            }

            renderHeader.Add("Pregunta");
            renderHeader.Add("Respuesta usuario");

            GameObject popUpTemp = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            // words.Count is passed as the total number of items.
            popUpTemp.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, words.Count);
            // Unity defers Destroy to the end of the frame, so the increment below still runs.
            closeNowRiskyDecisions();



        }



        // After this, indice equals the number of recorded answers plus one.
        indice++;
    }

    public void closeNowRiskyDecisions()
    {
        Destroy(this.gameObject);
    }


    /// <summary>
    /// Records option A and moves on; Update also calls this on the C key.
    /// </summary>
    public void yesButtonPressed()
    {
        respuestaUsuario = "A";
        continuar();
    }
    /// <summary>
    /// Records option B and moves on; Update also calls this on the M key.
    /// </summary>
    public void noButtonPressed()
    {
        respuestaUsuario = "B";
        continuar();
    }




    // Update is called once per frame
    void Update()
    {

        // Each key acts only while testFlag is set and its button is interactable, so disabling a
        // button also disables its shortcut.
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.C) && yesButton.interactable)
            {
                yesButtonPressed(); 
            }
            if (Input.GetKeyDown(KeyCode.M) && noButton.interactable)
            {
                noButtonPressed(); 
            }
        }


    }
}

/// <summary>
/// Data holder for one answer; RiskyDecisions fills only Indice and RespuestaUsuario.
/// </summary>
public class RiskyDecisionsScore
{
    private int indice;
    private string respuestaCorrecta;
    private string respuestaUsuario;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
