/*
 * Runs a 20-trial dark/light judgment on solid colors and sends the answers to a results view.
 * newGarnerInterference fills a palette of ten Color32 values and immediately shows the first
 * color through continuar. Each button press or C/M key then records the answer for the color on
 * screen and draws the next one. After the last answer, continuar builds result rows with a
 * correctness flag and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GarnerInterference : MonoBehaviour
{
    public Button pauseButton, darkColorButton, brightColorButton;

    public readonly int REPETICIONES = 20;

    private string experimentName = "Garner Interference";
    private int indice;
    public Text info;

    private List<GarnerInterferenceScore> score;
    private GarnerInterferenceScore gIScore;
    private List<string> renderHeader; private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag = false;
    private OperacionesLogicasGenerales olg;
    public Image stimuli;
    /// <summary>
    /// gamas holds the palette; lastColor is the index of the color currently on screen.
    /// </summary>
    private List<Color32> gamas; private int lastColor;

    private string respuestaCorrecta, respuestaUsuario;

    void Start()
    {
        newGarnerInterference();
        SessionToken.experiment = experimentName;
    }

    public void newGarnerInterference()
    {
        indice = 0;
        lastColor = 0;
        score = new List<GarnerInterferenceScore>();
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        gamas = new List<Color32>();
        olg = new OperacionesLogicasGenerales();
        testFlag = true;
        respuestaUsuario = "";
        info.text = "Seleccione \"Oscuro\" o \"Claro\" según su criterio.";
        gamas.Add(new Color32(92, 188, 235, 255));
        gamas.Add(new Color32(255, 238, 0, 255));
        gamas.Add(new Color32(153, 160, 120, 255));
        gamas.Add(new Color32(146, 171, 172, 255));
        gamas.Add(new Color32(187, 159, 178, 255));
        gamas.Add(new Color32(168, 150, 59, 255));
        gamas.Add(new Color32(93, 122, 103, 255));
        gamas.Add(new Color32(168, 111, 120, 255));
        gamas.Add(new Color32(44, 34, 118, 255));
        gamas.Add(new Color32(68, 59, 37, 255));
        // Random starting index, passed as the previous value to the first draw in continuar.
        lastColor = UnityEngine.Random.Range(0, gamas.Count);
        continuar();
    }

    public void pauseExperiment()
    {
        GameObject.Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// Each call scores the color on screen, unless indice is 0, then shows the next one. Trace:
    /// the setup call shows color 1 and indice becomes 1, and the k-th press records trial k. The
    /// 20th press records trial 20, raises indice to 21 and re-enters, which lands in the results
    /// branch, so 20 rows are stored.
    /// </summary>
    public void continuar()
    {
        if (indice <= REPETICIONES)
        {
            if (indice != 0)
            {
                gIScore = new GarnerInterferenceScore();
                gIScore.Indice = indice;
                gIScore.RespuestaUsuario = respuestaUsuario;
                gIScore.RespuestaCorrecta = respuestaCorrecta;
                // The color is stored as the text form of its Color32 value.
                gIScore.TonoColor = gamas[lastColor].ToString().Trim();
                score.Add(gIScore);
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }

            // The helper receives the previous index, so each draw is made relative to the color
            // just shown.
            lastColor = olg.getRandomNoRepeat(0, gamas.Count, lastColor);
            stimuli.color = gamas[lastColor];
            print(gamas[lastColor] + " ----- " + lastColor);

            // Indices 5 to 9 of gamas are the dark shades and 0 to 4 the light ones; for example,
            // index 8, Color32(44, 34, 118), expects OSCURO.
            if (lastColor > 4)
                respuestaCorrecta = "OSCURO";
            else
                respuestaCorrecta = "CLARO";

            indice++;
        }
        else
        {

            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++)
            {
                // The fifth column starts as False and becomes True when the stored answer matches
                // the expected one exactly, including case.
                renderScore.Add(new string[] { score[i].Indice.ToString(), score[i].RespuestaUsuario, score[i].RespuestaCorrecta, score[i].TonoColor.Trim(), "False" });
                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                    renderScore[i][4] = "True";
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Tono del color");
            GameObject.Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowGarnerInterference();
        }
    }

    public void closeNowGarnerInterference()
    {
        Destroy(gameObject);
    }

    public void oscuroButton()
    {
        respuestaUsuario = "OSCURO";
        continuar();
    }
    public void claroButton()
    {
        respuestaUsuario = "CLARO";
        continuar();
    }

    // Update is called once per frame
    void Update()
    {
        if (testFlag)
        {
            // C answers dark and M answers light, each only while its matching button is
            // interactable.
            if (Input.GetKeyDown(KeyCode.C) && darkColorButton.interactable == true)
                oscuroButton();

            if (Input.GetKeyDown(KeyCode.M) && brightColorButton.interactable == true)
                claroButton();
        }
    }
}

/// <summary>
/// Plain record of one trial: indice, the user's and expected answers, and the color text.
/// </summary>
public class GarnerInterferenceScore
{
    private int indice;
    private string respuestaCorrecta;
    private string respuestaUsuario;
    private string tonoColor;

    public int Indice
    {
        get
        {
            return indice;
        }

        set
        {
            indice = value;
        }
    }

    public string RespuestaUsuario
    {
        get
        {
            return respuestaUsuario;
        }

        set
        {
            respuestaUsuario = value;
        }
    }

    public string RespuestaCorrecta
    {
        get
        {
            return respuestaCorrecta;
        }

        set
        {
            respuestaCorrecta = value;
        }
    }

    public string TonoColor
    {
        get
        {
            return tonoColor;
        }

        set
        {
            tonoColor = value;
        }
    }
}
