/*
 * Runs a 20-trial same-or-different task on two images. Each continuar shows a pair of sprites
 * from imagenesDisponibles and unlocks the Same and Different buttons. Pressing one, or C or M,
 * stores respuestaUsuario and hides the images again. The next continuar scores that answer
 * against whether the pair was flagged as different, and after trial 20 the rows go to a results
 * panel and the object destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MentalRotation : MonoBehaviour
{
    private int aciertos;
    private int fallas;
    /// <summary>
    /// Number of trials shown; at 0, continuar has no answer to record yet.
    /// </summary>
    private int indice;
    public Image renderer;
    public Image renderer2;
    public readonly int REPETICIONES = 20;
    private bool testFlag;
    private string experimentName = "Mental Rotation";

    public Sprite primerSprite;

    public Sprite segundoSprite;

    public Sprite distractSprite;

    /// <summary>
    /// Sprites are used in adjacent pairs (0,1), (2,3) and so on. The drawn index reaches 34, so
    /// the list needs at least 36 entries.
    /// </summary>
    public List<Sprite> imagenesDisponibles = new List<Sprite>();
    /// <summary>
    /// Expected answer for the current pair: true when the drawn index is 22–34.
    /// </summary>
    private bool diferente;
    private string respuestaUsuario;
    private MentalRotationScore cdScore;
    private List<MentalRotationScore> score;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public Text info;
    public Button sameButton;
    public Button differentButton;
    public Button continueButton;
    public GameObject experimentScores;
    public GameObject popUpPause;

    private void Start()
    {
        newMentalRotation();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// A black tint hides both images until a trial starts, and continue is the only usable button.
    /// </summary>
    public void newMentalRotation()
    {
        aciertos = 0;
        fallas = 0;
        indice = 0;
        info.text = "";
        renderer.color = new Color32(0, 0, 0, 255);
        renderer2.color = new Color32(0, 0, 0, 255);
        cdScore = new MentalRotationScore();
        score = new List<MentalRotationScore>();
        testFlag = true;
  
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        blockButtonsForTest(true);
    }

    public void continuar()
    {
        blockButtonsForTest(false);
        // With indice 1–19, a call saves the previous answer and shows a new pair. With indice 20,
        // it saves trial 20, raises indice to 21 and recurses into the else branch, so the report
        // holds 20 rows.
        if(indice <= REPETICIONES)
        {
            if (indice != 0)
            {
                cdScore = new MentalRotationScore();
                cdScore.setIndice(indice);
                cdScore.setRespuestaUsuario(respuestaUsuario);
                if (diferente)
                {
                    cdScore.setRespuestaCorrecta("Diferente");
                }
                else
                {
                    cdScore.setRespuestaCorrecta("Misma");
                }
                // Correct only when the pressed answer equals the expected string exactly.
                if (cdScore.getRespuestaUsuario().Equals(cdScore.getRespuestaCorrecta()))
                {
                    cdScore.setCorrecto(true);
                }
                else
                {
                    cdScore.setCorrecto(false);
                }
                score.Add(cdScore);
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }
            diferente = false;
            CancelInvoke();
            // A white tint makes the sprites visible; blockButtonsForTest at the top of this
            // method had set both images to black.
            renderer.color = new Color32(255, 255, 255, 255);
            renderer2.color = new Color32(255, 255, 255, 255);
            List<Sprite> selected = new List<Sprite>();
            // Draws 0–34: values 22–34 (13 of 35) mark the trial as different and 0–21 as same. An
            // even n shows sprites n and n+1, and an odd n shows n−1 and n; for example, 23 shows
            // sprites 22 and 23 and expects "Diferente".
            int firstPicked = UnityEngine.Random.Range(0, 35);
            bool randomGenerator = false;
            if (firstPicked > 21)
            {
                randomGenerator = true;
            }
            selected.Add(imagenesDisponibles[firstPicked]);
            if (randomGenerator)
            {
                diferente = true;
            }
            else
            {
                selected.Add(imagenesDisponibles[firstPicked]);
            }
            if(firstPicked % 2 == 0)
            {
                print(firstPicked + " 0");
                primerSprite = imagenesDisponibles[firstPicked];
                segundoSprite = imagenesDisponibles[firstPicked + 1];
            }
            else
            {
                print(firstPicked + " 1");
                primerSprite = imagenesDisponibles[firstPicked-1];
                segundoSprite = imagenesDisponibles[firstPicked];
            }
            renderer.sprite = primerSprite;
            renderer2.sprite = segundoSprite;
            indice++;
        }
        else
        {
            for (int i = 0; i < score.Count; i++)
            {
                string[] currentScore = new string[4];
                currentScore[0] = score[i].getIndice().ToString();
                currentScore[1] = score[i].getRespuestaUsuario();
                currentScore[2] = score[i].getRespuestaCorrecta();
                currentScore[3] = score[i].getCorrecto().ToString();
                renderScore.Add(currentScore);
            }
            blockButtonsForTest(true);
            continueButton.interactable = false;
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            GameObject go = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            go.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowMentalRotation();
        }
    }

    public void closeNowMentalRotation()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Space, C and M act on continue, Same and Different, each only while its button is usable.
    /// </summary>
    private void Update()
    {
        if (testFlag)
        {

            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
            if (Input.GetKeyDown(KeyCode.C) && sameButton.interactable)
            {
                sameButtonPressed();
            }
            if (Input.GetKeyDown(KeyCode.M) && differentButton.interactable)
            {
                differentButtonPressed();
            }
        }

    }

    public void pauseExperiment()
    {
        GameObject pop = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        pop.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// Also turns both images black and clears info, so locking the answer buttons after a press
    /// hides the pair.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        sameButton.interactable = !blocked;
        differentButton.interactable = !blocked;
        continueButton.interactable = blocked;
        renderer.color = new Color32(0, 0, 0, 255);
        renderer2.color = new Color32(0, 0, 0, 255);
        info.text = "";
    }

    /// <summary>
    /// Stores the answer and locks the buttons; the answer is scored on the next continuar.
    /// </summary>
    public void sameButtonPressed()
    {
        respuestaUsuario = "Misma";
        CancelInvoke();
        blockButtonsForTest(true);
    }

    public void differentButtonPressed()
    {
        respuestaUsuario = "Diferente";
        CancelInvoke();
        blockButtonsForTest(true);
    }
}
