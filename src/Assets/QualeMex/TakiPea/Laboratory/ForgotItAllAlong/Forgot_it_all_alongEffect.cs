/*
 * Runs a three-phase word-pair memory test and hands the recorded answers to a results view. Phase
 * 1 shows the 44 pairs of fase1 on a repeating timer, some with the second word hidden as ????.
 * Phase 2 shows letter fragments of the same pairs and reads typed letters from an on-screen
 * keyboard while a countdown runs. Phase 3 shows pairs and asks yes or no for each. The continue
 * button (or Space) starts each phase, and showFase and cicloDePruebaFase3 advance indice, fase
 * and anterioresNumeros; the parallel lists from populateLists let one drawn index link cue,
 * fragment, expected word and probe.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Forgot_it_all_alongEffect : MonoBehaviour
{

    /// <summary>
    /// Keyboard prefab; one copy is created per run and drives the single responses field.
    /// </summary>
    public GameObject keyBoard;
	GameObject keyBoardInstance;
	List<InputField> inputs;

	public InputField responses;
	public Text stimuli;
    public Button continueButton, si, no;
    public Text info;

    public readonly int REPETICIONES = 20;

    private string experimentName = "Forgot-it-all-along Effect";
	/// <summary>
	/// indice counts trials within the current phase and goes back to 0 at each phase change; fase
	/// is 1, 2 or 3.
	/// </summary>
	private int indice, fase;
	/// <summary>
	/// Holds the expected four-letter word, which serves as the template that the typed letters are
	/// spliced into in phase 2.
	/// </summary>
	private string preRespuestaUsuario = "";
	private List<Forgot_it_all_alongEffectScore> score;
	private Forgot_it_all_alongEffectScore meScore;
	private List<string> renderHeader; private List<string[]> renderScore;

	public GameObject experimentScores;
	public GameObject popUpPause;

	public bool testFlag = false;
	/// <summary>
	/// Parallel lists of 44 entries each: fase1 cue pairs, fase2 fragments, fase3 probe pairs and
	/// respuestas expected words.
	/// </summary>
	private List<string> fase1, fase2, fase3, respuestas;
	private OperacionesLogicasGenerales olg;
	/// <summary>
	/// anterioresNumeros holds the indices already drawn in the current phase; cestaFalsos holds
	/// the indices whose phase-3 answer is No.
	/// </summary>
	private List<int> anterioresNumeros, cestaFalsos;

	private string respuestaCorrecta, respuestaUsuario, estimuloOriginal;
	/// <summary>
	/// Seconds left, shown during phase 2; it starts at 8 to match the 8-second trial period.
	/// </summary>
	private int chrono;

	private void Start()
	{
		NewForgot_it_all_alongEffect();
		SessionToken.experiment = experimentName;
	}

	/// <summary>
	/// Resets all state for a fresh run; the keyboard stays blocked until phase 2 begins and the
	/// yes/no buttons stay disabled until phase 3.
	/// </summary>
	public void NewForgot_it_all_alongEffect()
	{
		fase1 = new List<string>();
		fase2 = new List<string>();
		fase3 = new List<string>();
		respuestas = new List<string>();
		anterioresNumeros = new List<int>();
		cestaFalsos = new List<int>();

		populateLists();
		fase = 1;
		info.text = "Presione continuar para iniciar.";
		olg = new OperacionesLogicasGenerales();
		score = new List<Forgot_it_all_alongEffectScore>();
		renderScore = new List<string[]>();
		inputs = new List<InputField>();
		renderHeader = new List<string>();
        inputs.Add(responses);
        // The keyboard is parented to this object, so it is destroyed together with it.
        keyBoardInstance = Instantiate(keyBoard, gameObject.transform);
		keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false,true,false);
		keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
		indice = 0;
		chrono = 8;
		testFlag = true;
		respuestaUsuario = respuestaCorrecta = "";
        si.interactable = false;
        no.interactable = false;
    }

	public void continuar()
	{
        // Disabling the button stops a second start while a phase runs; showFase re-enables it
        // when phase 1 or phase 2 ends.
        continueButton.interactable = false;
        if (fase==2 || fase == 1)
        {
            // The first tick comes after 3 seconds and then one every 8 seconds, so each item
            // stays on screen for 8 seconds.
            InvokeRepeating("showFase", 3f, 8f);
            info.text = "Observe atentamente";
        }
        if (fase == 3)
        {
            si.interactable = true;
            no.interactable = true;
            print(indice);
            // indice is 0 here, so this call only draws the first probe and records nothing.
            cicloDePruebaFase3();
        }
     }



    /// <summary>
    /// Timer callback for phases 1 and 2: each tick first finishes the previous trial, then shows
    /// the next item. indice is incremented only when an item is shown, because the phase-ending
    /// branches return early.
    /// </summary>
    void showFase()
        {
        if (fase == 1)
        {
            // With 44 cues, the 45th tick ends phase 1: it stops the timer, clears the draw
            // history and waits for the continue button.
            if (indice >= fase1.Count)
            {
                indice = 0;
                anterioresNumeros.Clear();
                CancelInvoke();
                stimuli.text = "";
                fase = 2;
                continueButton.interactable = true;
                info.text = "Indique las letras faltantes de cada palabra.";
                return;
            }
            // The draw is given the indices already used in this phase; the history is cleared at
            // each phase change, so each phase starts from an empty list.
            int aleatorio = olg.getPredefinedRandomNoRepeatNumbers(0, fase1.Count, anterioresNumeros);
            print(aleatorio);
            anterioresNumeros.Add(aleatorio);
            stimuli.text = fase1[aleatorio];
        }
        else if (fase == 2)
        {
            // The tick with indice 0 has no previous trial to score, so it starts the 1-second
            // countdown and unlocks the keyboard instead.
            if(indice!=0)
            {
                respuestaUsuario = responses.text;


                // Splices the typed letters into positions 1 and 2 of the expected word and fills
                // gaps with '_'. With expected BOTE, typing OT gives BOTE, typing A gives BA_E and
                // an empty field gives B__E. Letters after the second are ignored.
                if (respuestaUsuario.Length > 0)
                {
                    StringBuilder temp = new StringBuilder(preRespuestaUsuario);
                    temp[1] = respuestaUsuario[0];
                    if (respuestaUsuario.Length == 1)
                    {
                        temp[1] = respuestaUsuario[0];
                        temp[2] = '_';
                    }
                    else
                    {
                        temp[2] = respuestaUsuario[1];
                    }
                    respuestaUsuario = temp.ToString();
                }
                else
                {
                    StringBuilder temp = new StringBuilder(preRespuestaUsuario);
                    temp[1] = '_';
                    temp[2] = '_';
                    respuestaUsuario = temp.ToString();
                }

                // The record pairs the spliced answer with the word and cue drawn on the previous
                // tick, because those fields are only overwritten further down.
                meScore = new Forgot_it_all_alongEffectScore();
                meScore.Indice = indice;
                meScore.RespuestaUsuario = respuestaUsuario;
                meScore.RespuestaCorrecta = respuestaCorrecta;
                meScore.EstimuloOriginal = estimuloOriginal;
                meScore.Fase = "Completar";
                score.Add(meScore);
            }
            else
            {
                InvokeRepeating("chronometer", 0, 1);
                keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            }


            // Once the 44th answer is recorded, the bare CancelInvoke stops both showFase and
            // chronometer, and the keyboard is locked again for phase 3.
            if (indice >= fase2.Count)
            {
                CancelInvoke();
                indice = 0;
                anterioresNumeros.Clear();
                CancelInvoke();
                stimuli.text = "";
                fase = 3;
                respuestaUsuario = "";
                continueButton.interactable = true;
                info.text = "Indique la veracidad según sea el caso";
                keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
                return;
            }
            int aleatorio2 = olg.getPredefinedRandomNoRepeatNumbers(0, fase2.Count, anterioresNumeros);
            anterioresNumeros.Add(aleatorio2);
            // Clearing the field means the next tick reads only what is typed during the following
            // 8 seconds.
            preRespuestaUsuario = "";
            respuestaUsuario = "";
            responses.text = "";
            stimuli.text = fase2[aleatorio2];
            respuestaCorrecta = respuestas[aleatorio2];
            print(respuestaCorrecta);
            preRespuestaUsuario = respuestaCorrecta;
            // The stored stimulus is the pair as it appeared in phase 1, including the ones shown
            // with ????.
            estimuloOriginal = fase1[aleatorio2];
        }


        indice++;
	}


    /// <summary>
    /// Both answer buttons set the answer text and advance; they are only interactable in phase 3.
    /// </summary>
    public void noPressed()
    {
        respuestaUsuario = "NO";
        cicloDePruebaFase3();
    }

    public void yesPressed()
    {
        respuestaUsuario = "SI";
        cicloDePruebaFase3();
    }


    /// <summary>
    /// Scores the previous probe, then either finishes or shows the next one. Trace: continuar
    /// calls it with indice 0 to show probe 1, and each button press records trial indice. The 44th
    /// press therefore records trial 44 and ends the test.
    /// </summary>
    private void cicloDePruebaFase3()
    {

        if (indice != 0)
            {

                meScore = new Forgot_it_all_alongEffectScore();
                meScore.Indice = indice;
                meScore.RespuestaUsuario = respuestaUsuario;
                meScore.RespuestaCorrecta = respuestaCorrecta;
                meScore.EstimuloOriginal = estimuloOriginal;
                meScore.Fase = "Fue mostrada?";
                score.Add(meScore);
            }

            if (indice >= fase3.Count)
            {
                CancelInvoke();

                print("Terminamos!");
                print("");
                for (int i = 0; i < score.Count; i++)
                {
                    // Rows are flattened in score order, so the phase-2 rows come before the
                    // phase-3 rows; the sixth column is the constant "True" for every row.
                    renderScore.Add(new string[] { score[i].Indice.ToString(), score[i].Fase, score[i].RespuestaUsuario, score[i].RespuestaCorrecta, score[i].EstimuloOriginal, "True" });
                }
                renderHeader.Add("Índice");
                renderHeader.Add("Fase");
                renderHeader.Add("Respuesta usuario");
                renderHeader.Add("Respuesta sugerida");
                renderHeader.Add("Muestra");
                // The total passed is fase2.Count + fase3.Count, which is 88 and matches the rows
                // recorded across phases 2 and 3.
                GameObject.Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, fase2.Count+fase3.Count);
                closeNowForgot_it_all_alongEffect();
                return;
            }

            int aleatorio3 = olg.getPredefinedRandomNoRepeatNumbers(0, fase3.Count, anterioresNumeros);
            anterioresNumeros.Add(aleatorio3);
            stimuli.text = fase3[aleatorio3];
            // Probes default to Si and switch to No when the drawn index is in cestaFalsos.
            respuestaCorrecta = "Si";
            for (int i = 0; i < cestaFalsos.Count; i++)
            {
                if (aleatorio3 == cestaFalsos[i])
                {
                    respuestaCorrecta = "No";
                }
            }
            print(respuestaCorrecta);
            preRespuestaUsuario = respuestaCorrecta;
            estimuloOriginal = fase3[aleatorio3];

            indice++;
        
    }

    public void pauseExperiment()
	{
		// Opens the pause pop-up under the TestParent object and hands it this object.
		GameObject.Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
	}

	public void closeNowForgot_it_all_alongEffect()
	{
		Destroy(gameObject);
	}

	private void chronometer()
    {
		// Counts 7 down to 0 and then wraps: at 0 it resets to 8 and decrements to 7, giving 8
		// ticks per 8-second trial.
		if (chrono == 0)
			chrono = 8;
		chrono--;
		info.text = chrono + " segundos para responder";
	}

    // Update is called once per frame
    void Update()
    {
        if (testFlag)
        {
            // Space works as a shortcut for the continue button and is ignored while the button is
            // disabled.
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable == true )
                continuar();
        }

    }

	/// <summary>
	/// Fills the parallel lists; all four must keep the same length and stay aligned by index,
	/// because one drawn index reads from several of them.
	/// </summary>
	private void populateLists()
	{
		fase1.Add("LANCHA     -- ????");
		fase1.Add("TROFEO     -- COPA");
		fase1.Add("TELA       -- HILO");
		fase1.Add("ALMENDRA   -- ????");
		fase1.Add("MANZANA    -- PERA");
		fase1.Add("AMISTAD    -- AMOR");
		fase1.Add("SOPRANO    -- ????");
		fase1.Add("FUEGO      -- AGUA");
		fase1.Add("LECHE      -- VACA");
		fase1.Add("LABIOS     -- ????");
		fase1.Add("BOMBILLA   -- VELA");
		fase1.Add("LINTERNA   -- FARO");
		fase1.Add("PLAYA      -- ????");
		fase1.Add("PIEDRAS    -- ROCA");
		fase1.Add("COYOTE     -- LOBO");
		fase1.Add("PLATO      -- ????");
		fase1.Add("CUBIERTA   -- TAPA");
		fase1.Add("HUMEDO     -- SECO");
		fase1.Add("HACHE      -- JOTA");
		fase1.Add("BRAZO      -- ????");
		fase1.Add("LECHUZA    -- BUHO");
		fase1.Add("MATRIMONIO -- ????");
		fase1.Add("CONTRABAJO -- ARPA");
		fase1.Add("VENTILAR   -- AIRE");
		fase1.Add("CUEVA      -- CASA");
		fase1.Add("PREMIO     -- ????");
		fase1.Add("EVA        -- ADAN");
		fase1.Add("AMERICA    -- ASIA");
		fase1.Add("MAGNESIO   -- BORO");
		fase1.Add("BOLIGRAFO  -- ????");
		fase1.Add("GANZO      -- PATO");
		fase1.Add("FABULA     -- MITO");
		fase1.Add("GRUPO      -- CLUB");
		fase1.Add("PURPURA    -- OCRE");
		fase1.Add("ALTURA     -- LOMA");
		fase1.Add("EXTREMO    -- ????");
		fase1.Add("BRILLANTE  -- JOYA");
		fase1.Add("PIZARRON   -- TIZA");
		fase1.Add("RIEL       -- ????");
		fase1.Add("CAPITULO   -- TOMO");
		fase1.Add("PRUEBA     -- RETO");
		fase1.Add("MADERA     -- BATE");
		fase1.Add("BROMA      -- RISA");
		fase1.Add("MARGARITA  -- ROSA");

		fase2.Add("LANCHA     --    B      E");
		fase2.Add("TROFEO     --    C       A");
		fase2.Add("TELA       --       H       O");
		fase2.Add("ALMENDRA  -- M      I");
		fase2.Add("MANZANA    -- P       A");
		fase2.Add("AMISTAD    --   A      R");
		fase2.Add("SOPRANO    --  C      O");
		fase2.Add("FUEGO      --     A       A");
		fase2.Add("LECHE      --      V      A");
		fase2.Add("LABIOS     --     B       A");
		fase2.Add("BOMBILLA   --  V      A");
		fase2.Add("LINTERNA   --   F      O");
		fase2.Add("PLAYA      --       I       A");
		fase2.Add("PIEDRAS    --    R       A");
		fase2.Add("COYOTE     --    L       O");
		fase2.Add("PLATO      --      V      O");
		fase2.Add("CUBIERTA   --   T       A");
		fase2.Add("HUMEDO     --   S       O");
		fase2.Add("HACHE      --     J       A");
		fase2.Add("BRAZO      --     C       O");
		fase2.Add("LECHUZA    --   B       O");
		fase2.Add("MATRIMONIO--B      A");
		fase2.Add("CONTRABAJO--A     A");
		fase2.Add("VENTILAR   --   A      E");
		fase2.Add("CUEVA      --     C       A");
		fase2.Add("PREMIO     --    B       A");
		fase2.Add("EVA        --        A      N");
		fase2.Add("AMERICA    --   A      A");
		fase2.Add("MAGNESIO   -- B       O");
		fase2.Add("BOLIGRAFO  -- N      A");
		fase2.Add("GANZO      --     P      O");
		fase2.Add("FABULA     --    M      O");
		fase2.Add("GRUPO      --     C      B");
		fase2.Add("PURPURA    --  O       E");
		fase2.Add("ALTURA     --    L       A");
		fase2.Add("EXTREMO    --  P       O");
		fase2.Add("BRILLANTE  --  J       A");
		fase2.Add("PIZARRON   --  T       A");
		fase2.Add("RIEL       --      T      N");
		fase2.Add("CAPITULO   --  T       O");
		fase2.Add("PRUEBA     --    R       O");
		fase2.Add("MADERA     --   B       E");
		fase2.Add("BROMA      --    R       A");
		fase2.Add("MARGARITA -- R       A");

		fase3.Add("LANCHA     -- VELA");
		fase3.Add("TROFEO     -- COPA");
		fase3.Add("TELA       -- HILO");
		fase3.Add("ALMENDRA   -- NUEZ");
		fase3.Add("MANZANA    -- PERA");
		fase3.Add("AMISTAD    -- AMOR");
		fase3.Add("SOPRANO    -- BOCA");
		fase3.Add("FUEGO      -- AGUA");
		fase3.Add("LECHE      -- VACA");
		fase3.Add("LABIOS     -- OJOS");
		fase3.Add("BOMBILLA   -- VELA");
		fase3.Add("LINTERNA   -- FARO");
		fase3.Add("PLAYA      -- OLAS");
		fase3.Add("PIEDRAS    -- ROCA");
		fase3.Add("COYOTE     -- LOBO");
		fase3.Add("PLATO      -- SOPA");
		fase3.Add("CUBIERTA   -- TAPA");
		fase3.Add("HUMEDO     -- SECO");
		fase3.Add("HACHE      -- JOTA");
		fase3.Add("BRAZO      -- MANO");
		fase3.Add("LECHUZA    -- BUHO");
		fase3.Add("MATRIMONIO -- AMOR");
		fase3.Add("CONTRABAJO -- ARPA");
		fase3.Add("VENTILAR   -- AIRE");
		fase3.Add("CUEVA      -- CASA");
		fase3.Add("PREMIO     -- VIDA");
		fase3.Add("EVA        -- ADAN");
		fase3.Add("AMERICA    -- ASIA");
		fase3.Add("MAGNESIO   -- BORO");
		fase3.Add("BOLIGRAFO  -- HOJA");
		fase3.Add("GANZO      -- PATO");
		fase3.Add("FABULA     -- MITO");
		fase3.Add("GRUPO      -- CLUB");
		fase3.Add("PURPURA    -- OCRE");
		fase3.Add("ALTURA     -- LOMA");
		fase3.Add("EXTREMO    -- CIMA");
		fase3.Add("BRILLANTE  -- JOYA");
		fase3.Add("PIZARRON   -- TIZA");
		fase3.Add("RIEL       -- TREN");
		fase3.Add("CAPITULO   -- TOMO");
		fase3.Add("PRUEBA     -- RETO");
		fase3.Add("MADERA     -- BATE");
		fase3.Add("BROMA      -- RISA");
		fase3.Add("MARGARITA  -- ROSA");

		// Indices 0, 3, 6, 9, 12, 15, 19, 21, 25, 29, 35 and 38 are exactly the fase1 entries
		// shown with ????, and their fase3 pair shows a word that never appeared, hence the
		// expected No.
		cestaFalsos.Add(0);
		cestaFalsos.Add(3);
		cestaFalsos.Add(6);
		cestaFalsos.Add(9);
		cestaFalsos.Add(12);
		cestaFalsos.Add(15);
		cestaFalsos.Add(19);
		cestaFalsos.Add(21);
		cestaFalsos.Add(25);
		cestaFalsos.Add(29);
		cestaFalsos.Add(35);
		cestaFalsos.Add(38);

		// Expected word for each fase2 fragment; each fragment gives the word's first and last
		// letters, for example B and E for BOTE.
		respuestas.Add("BOTE");
		respuestas.Add("COPA");
		respuestas.Add("HILO");
		respuestas.Add("MANI");
		respuestas.Add("PERA");
		respuestas.Add("AMOR");
		respuestas.Add("CORO");
		respuestas.Add("AGUA");
		respuestas.Add("VACA");
		respuestas.Add("BOCA");
		respuestas.Add("VELA");
		respuestas.Add("FARO");
		respuestas.Add("ISLA");
		respuestas.Add("ROCA");
		respuestas.Add("LOBO");
		respuestas.Add("VASO");
		respuestas.Add("TAPA");
		respuestas.Add("SECO");
		respuestas.Add("JOTA");
		respuestas.Add("CODO");
		respuestas.Add("BUHO");
		respuestas.Add("BODA");
		respuestas.Add("ARPA");
		respuestas.Add("AIRE");
		respuestas.Add("CASA");
		respuestas.Add("BECA");
		respuestas.Add("ADAN");
		respuestas.Add("ASIA");
		respuestas.Add("BORO");
		respuestas.Add("NOTA");
		respuestas.Add("PATO");
		respuestas.Add("MITO");
		respuestas.Add("CLUB");
		respuestas.Add("OCRE");
		respuestas.Add("LOMA");
		respuestas.Add("POLO");
		respuestas.Add("JOYA");
		respuestas.Add("TIZA");
		respuestas.Add("TREN");
		respuestas.Add("TOMO");
		respuestas.Add("RETO");
		respuestas.Add("BATE");
		respuestas.Add("RISA");
		respuestas.Add("ROSA");
	}

}



/// <summary>
/// Plain record of one trial: its indice, the phase label, the user's answer, the expected answer
/// and the stimulus pair.
/// </summary>
public class Forgot_it_all_alongEffectScore
{
	private int indice;
	private string respuestaUsuario;
	private string respuestaCorrecta;
	private string estimuloOriginal;
	private string fase;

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

	public string EstimuloOriginal
	{
		get
		{
			return estimuloOriginal;
		}

		set
		{
			estimuloOriginal = value;
		}
	}

	public string Fase
	{
		get
		{
			return fase;
		}

		set
		{
			fase = value;
		}
	}
}
