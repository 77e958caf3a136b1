/*
 * Runs a lexical decision task: a word or pseudoword appears in the stimuli text, the user answers
 * with the two buttons or the C and M keys, and each answer is logged next to the expected one.
 * newLexicalDecision resets all state and shows the first stimulus. Every answer then goes through
 * continuar, which records the trial just answered and picks the next stimulus. After REPETICIONES
 * answers, continuar builds the result rows, opens the results window under the object tagged
 * TestParent and destroys this object. The expected answer comes from the stimulus's position in
 * the word list, not from the word itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LexicalDecision : MonoBehaviour
{
    /// <summary>
    /// Number of answered trials recorded before results are shown; continuar compares indice
    /// against it.
    /// </summary>
    public readonly int REPETICIONES = 20;

    private string experimentName = "Lexical Decision";

    public Button pauseButton;
    public Button esPalabraButton;
    public Button noEsPalabraButton;

    public Text info;
    /// <summary>
    /// Counts stimuli shown so far; the trial answered while indice is n is stored with Indice n.
    /// </summary>
    private int indice;
    private List<LexicalDecisionScore> score;
    private LexicalDecisionScore gIScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    OperacionesLogicasGenerales olg;
    /// <summary>
    /// Index in words of the current stimulus; passed to olg.getRandomNoRepeat as the previous pick
    /// when the next one is chosen.
    /// </summary>
    private int lastNumber;
    /// <summary>
    /// Both answer fields hold the exact strings ES PALABRA or NO ES PALABRA, because the results
    /// compare them with Equals.
    /// </summary>
    private string respuestaCorrecta;
    private string respuestaUsuario;

    public Text stimuli;
    private string muestra;

    private List<string> words;



    // Use this for initialization
    void Start()
    {
        newLexicalDecision();
        SessionToken.experiment = experimentName;
    }

    public void newLexicalDecision()
    {
        indice = 0;
        lastNumber = 0;
        score = new List<LexicalDecisionScore>();
        renderHeader = new List<string>();

        renderScore = new List<string[]>();
        olg = new OperacionesLogicasGenerales();
        words = new List<string>();
        // Enables the C and M keyboard shortcuts checked in Update.
        testFlag = true;
        respuestaUsuario = "";
        info.text = "Seleccione \"Es Palabra\" o \"No es Palabra\" según su criterio.";
        // The list must be filled before continuar, which indexes into it right away.
        populateWords();
        continuar();
    }

    public void pauseExperiment()
    {
        GameObject g = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        g.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }


    public void continuar()
    {
        if (indice <= REPETICIONES)
        {
            // On the first call (indice 0) nothing has been answered yet, so only a stimulus is
            // shown.
            if (indice != 0)
            {
                gIScore = new LexicalDecisionScore();
                gIScore.Indice = indice;
                gIScore.RespuestaUsuario = respuestaUsuario;
                gIScore.RespuestaCorrecta = respuestaCorrecta;
                gIScore.Muestra = muestra;
                score.Add(gIScore);
                // With REPETICIONES at 20, the 20th answer is stored with Indice 20; indice then
                // becomes 21, and the recursive call falls into the else branch. No 21st stimulus
                // is drawn, and exactly 20 trials are stored.
                if (indice == REPETICIONES) { indice++; continuar(); return; }
            }

            // The range upper bound is words.Count, so the pick follows the list length.
            lastNumber = olg.getRandomNoRepeat(0, words.Count, lastNumber);
            stimuli.text = words[lastNumber];

            respuestaCorrecta = "ES PALABRA";

            // Positions 0 to 20 count as real words and 21 to 35 as non-words; for example, index
            // 21 expects NO ES PALABRA. Reordering or adding entries in populateWords changes
            // which answers are scored correct.
            if (lastNumber > 20)
            {
                respuestaCorrecta = "NO ES PALABRA";
            }


            muestra = stimuli.text;

            indice++;
        }
        else
        {
            /**************************
             * Termina experimento
             *************************/
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                // The fifth column is a match flag that starts as False.
                string[] row = { score[i].Indice.ToString(), score[i].RespuestaUsuario, score[i].RespuestaCorrecta, score[i].Muestra, "False" };

                if (score[i].RespuestaUsuario.Equals(score[i].RespuestaCorrecta))
                {
                    // Set only when the user's answer equals the expected string exactly.
                    row[4] = "True";
                }

                renderScore.Add(row);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Muestra");

            GameObject g = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            // REPETICIONES is passed as the trial count along with the rows and header.
            g.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);

            // This object is destroyed only after the results window has been created.
            closeNowLexicalDecision();
        }

    }

    /// <summary>
    /// 36 entries: 21 real words followed by 15 pseudowords. The order matters because continuar's
    /// threshold at index 20 decides the expected answer.
    /// </summary>
    private void populateWords()
    {
        words.Add("Congelado");
        words.Add("Verdaderamente");
        words.Add("Vejez");
        words.Add("Húmedo");
        words.Add("Silla");
        words.Add("Beber");
        words.Add("Enfermero");
        words.Add("Perder");
        words.Add("Estirar");
        words.Add("Cuadrado");
        words.Add("Mar");
        words.Add("Judío");
        words.Add("Debidamente");
        words.Add("Vino");
        words.Add("Carne");
        words.Add("Tren");
        words.Add("Calle");
        words.Add("Encerrar");
        words.Add("Conejo");
        words.Add("Valioso");
        words.Add("Desbordar");
        words.Add("Pitonizado");
        words.Add("Pragmento");
        words.Add("Vortar");
        words.Add("Temporante");
        words.Add("Desextremar");
        words.Add("Calerante");
        words.Add("Glameante");
        words.Add("Inperdido");
        words.Add("Liñantropo");
        words.Add("Corplejo");
        words.Add("Variblezcó");
        words.Add("Pelamente");
        words.Add("Billetar");
        words.Add("Relagado");
        words.Add("Inaviso");
    }
    public void closeNowLexicalDecision()
    {
        Destroy(this.gameObject);
    }

    public void noEsPalabra()
    {
        respuestaUsuario = "NO ES PALABRA";
        continuar();
    }

    public void esPalabra()
    {
        respuestaUsuario = "ES PALABRA";
        continuar();
    }

    private void Update()
    {
        if (testFlag)
        {
            // A key acts only while its matching button is interactable, so disabling a button
            // also blocks its key.
            if (Input.GetKeyDown(KeyCode.C) && esPalabraButton.interactable)
            {
                esPalabra();
            }
            if (Input.GetKeyDown(KeyCode.M) && noEsPalabraButton.interactable)
            {
                noEsPalabra();
            }
        }
    }
}
