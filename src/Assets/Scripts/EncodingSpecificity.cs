/*
 * Runs a two-phase word-pair memory task driven by repeating timers. In phase 1, continuar starts
 * showFase, which every 8 seconds shows one line from fase1 in an order drawn through olg. After
 * all items it stops the timers and waits for continuar again. In phase 2, each tick shows the cue
 * with only the outer letters of the target, and the on-screen keyboard lets the user type the
 * middle ones; the next tick rebuilds and stores that answer before showing the next item. After
 * the last answer, rows marked with whether the rebuilt word equals respuestas go to the results
 * view, and the object is destroyed.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EncodingSpecificity : MonoBehaviour
{
    public readonly int REPETICIONES = 20;

    /// <summary>
    /// Template for the answer being rebuilt. It is set to the correct word when an item is shown,
    /// and its middle characters are later replaced by what the user typed.
    /// </summary>
    private string preRespuestaUsuario = "";

    private string experimentName = "Encoding Specificity";

    public GameObject keyBoard;
    GameObject keyBoardInstance;
    List<InputField> inputs;

    public InputField responses;
    public Text stimuli;
    public Button continueButton;
    public Text info;

    int indice;

    List<EncodingSpecificityScore> score;

    EncodingSpecificityScore meScore;

    List<string> renderHeader;
    List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;

    List<string> fase1;
    List<string> fase2;
    List<string> respuestas;

    OperacionesLogicasGenerales olg;
    List<int> anterioresNumeros;

    /// <summary>
    /// 1 while pairs are studied, 2 while missing letters are asked.
    /// </summary>
    int fase;
    string respuestaCorrecta;
    string respuestaUsuario;
    string estimuloOriginal; 

    /// <summary>
    /// Seconds shown in the phase-2 countdown; chronometer cycles it from 7 down to 0.
    /// </summary>
    int chrono;

    void Start()
    {
        NewEncodingSpecificity();
        SessionToken.experiment = experimentName;
    }

    public void NewEncodingSpecificity()
    {

        fase1 = new List<string>();
        fase2 = new List<string>();
        respuestas = new List<string>();
        anterioresNumeros = new List<int>();
        // fase1, fase2 and respuestas are parallel lists: one index names one item in all three.
        populateLists();
        
        fase = 1;
        info.text = "Presione continuar para iniciar.";
        olg = new OperacionesLogicasGenerales();

        score = new List<EncodingSpecificityScore>();
        renderScore = new List<string[]>();

        inputs = new List<InputField>();
        renderHeader = new List<string>();

        inputs.Add(responses);

        // The keyboard types into the single response field and starts blocked, since phase 1
        // takes no input; continuar unblocks it when phase 2 starts.
        keyBoardInstance = Instantiate(keyBoard, gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, true, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        
        indice = 0;
        // 8 matches the 8-second repeat of showFase, so one countdown cycle spans one item.
        chrono = 8;

        testFlag = true;
        respuestaUsuario = "";
        respuestaCorrecta = "";
    }

    public void continuar()
    {
        // The first showFase tick comes 3 seconds after the press, then one follows every 8
        // seconds until CancelInvoke. Disabling the button at once keeps a second press, including
        // Space in Update, from starting a second repeating timer.
        InvokeRepeating("showFase", 3, 8);
        continueButton.interactable = false;
        info.text = "Observe atentamente";
        if (fase == 2)
        {
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
        }
        
    }

    void showFase()
    {

        if (fase == 1)
        {
            // Checked at the start of a tick, so the tick after the last item only switches
            // phases. CancelInvoke stops every Invoke on this component, and indice and
            // anterioresNumeros are reset so phase 2 starts from an empty list of shown indices.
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

            // The order is random per run. olg receives the range and the list of shown indices,
            // and the chosen index is added to that list below.
            int numero = olg.getPredefinedRandomNoRepeatNumbers(0, fase1.Count, anterioresNumeros);
            print(numero);

            anterioresNumeros.Add(numero);

            stimuli.text = fase1[numero];

        }
        else if (fase == 2)
        {

            // On the first phase-2 tick nothing has been asked yet, so instead of storing an
            // answer it starts the one-second countdown alongside the item.
            if (indice != 0)
            {
                respuestaUsuario = responses.text;
                if (respuestaUsuario.Length > 0)
                {

                    // Rebuilds the full word from the template: characters 1 and 2 become the
                    // first two typed characters, a missing second one becomes an underscore, and
                    // anything past two is ignored. With BOTE, typing ot gives BotE, uppercased
                    // later to BOTE; typing o gives Bo_E. The template needs at least three
                    // characters, which every entry in respuestas has.
                    StringBuilder sb = new StringBuilder(preRespuestaUsuario);
                    sb[1] = respuestaUsuario[0];

                    if (respuestaUsuario.Length > 1)
                    {
                        sb[2] = respuestaUsuario[1];
                    }
                    else { sb[2] = '_'; }

                    respuestaUsuario = sb.ToString();
                }
                else
                {
                    // When nothing was typed, both middle letters are stored as underscores, for
                    // example B__E.
                    StringBuilder sb = new StringBuilder(preRespuestaUsuario);
                    sb[1] = '_';
                    sb[2] = '_';
                    respuestaUsuario = sb.ToString();
                }

                meScore = new EncodingSpecificityScore();
                // Indice is the order in which the item was asked, starting at 1, not its position
                // in the lists.
                meScore.Indice = indice;
                meScore.RespuestaUsuario = respuestaUsuario;
                meScore.RespuestaCorrecta = respuestaCorrecta;
                meScore.EstimuloOriginal = estimuloOriginal;
                score.Add(meScore);
            }
            else
            {
                InvokeRepeating("chronometer", 0, 1);
            }


            // With n items, the tick at indice n stores the last answer and then lands here, so
            // phase 2 takes n+1 ticks.
            if (indice >= fase2.Count)
            {
                // Stops both showFase and chronometer.
                CancelInvoke();
                print("Terminamos!");
                print("");

                for (int z = 0; z < score.Count; z++)
                {

                    string[] values = new string[5];
                    values[0] = score[z].Indice + "";
                    values[1] = score[z].RespuestaUsuario.ToUpper();
                    values[2] = score[z].RespuestaCorrecta;
                    values[3] = score[z].EstimuloOriginal;
                    // Only the user's text is uppercased. The entries in respuestas are already
                    // uppercase, so typed case does not matter, while an underscore never matches.
                    values[4] = values[1].Equals(values[2]).ToString();
                    renderScore.Add(values);
                }

                renderHeader.Add("Índice");
                renderHeader.Add("Respuesta usuario");
                renderHeader.Add("Respuesta sugerida");
                renderHeader.Add("Muestra");

                GameObject obj = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
                // fase2.Count is passed as the item count.
                obj.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, fase2.Count);
                closeNowEncodingSpecificity();
                return;
            }

            int numero = olg.getPredefinedRandomNoRepeatNumbers(0, fase2.Count, anterioresNumeros);
            anterioresNumeros.Add(numero);

            // Clearing the field before display keeps text from the last item out of the next
            // answer.
            preRespuestaUsuario = "";
            respuestaUsuario = "";
            responses.text = "";

            stimuli.text = fase2[numero];
            respuestaCorrecta = respuestas[numero];

            print(respuestaCorrecta);
            // The correct word serves both as the expected answer and as the template for
            // rebuilding the user's word.
            preRespuestaUsuario = respuestaCorrecta;
            // The phase-1 line for the same index, so each result row can show what was studied.
            estimuloOriginal = fase1[numero];

        }

        // Advances on every tick in either phase that did not return early.
        indice++;
    }

    public void pauseExperiment()
    {
        GameObject obj = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        obj.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    public void closeNowEncodingSpecificity()
    {
        Destroy(this.gameObject);
    }

    void chronometer()
    {
        
        // Resets at 0 and then decrements, so the shown values run 7, 6 and on to 0, then back to
        // 7: eight values in eight seconds, starting with 7 on the first call.
        if (chrono == 0)
        {
            chrono = 8;
            
        }
        chrono--;
        info.text = chrono + " segundos para responder";
    }

    private void Update()
    {
        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Space acts only while the continue button is interactable, which is before each
                // phase starts.
                if (continueButton.interactable)
                {
                    continuar();
                }
            }
        }
    }

    void populateLists()
    {

        // Each group of three lines adds one item: the phase-1 pair, the phase-2 cue with the
        // outer letters of the target, and the target word. The three lists must stay aligned.
        fase1.Add("LANCHA     -- ????");
        fase2.Add("LANCHA     --    B      E");
        respuestas.Add("BOTE");
        fase1.Add("TROFEO     -- COPA");
        fase2.Add("TROFEO     --    C       A");
        respuestas.Add("COPA");
        fase1.Add("TELA       -- HILO");
        fase2.Add("TELA       --       H      O");
        respuestas.Add("HILO");
        fase1.Add("ALMENDRA   -- ????");
        fase2.Add("ALMENDRA  -- M      I");
        respuestas.Add("MANI");
        fase1.Add("MANZANA    -- PERA");
        fase2.Add("MANZANA    -- P       A");
        respuestas.Add("PERA");
        fase1.Add("AMISTAD    -- AMOR");
        fase2.Add("AMISTAD    --   A      R");
        respuestas.Add("AMOR");
        fase1.Add("SOPRANO    -- ????");
        fase2.Add("SOPRANO    --  C      O");
        respuestas.Add("CORO");
        fase1.Add("FUEGO      -- AGUA");
        fase2.Add("FUEGO      --     A       A");
        respuestas.Add("AGUA");

        fase1.Add("LECHE      -- VACA");
        fase2.Add("LECHE      --      V      A");
        respuestas.Add("VACA");
        fase1.Add("LABIOS     -- ????");
        fase2.Add("LABIOS     --     B       A");
        respuestas.Add("BOCA");
        fase1.Add("BOMBILLA   -- VELA");
        fase2.Add("BOMBILLA   --  V      A");
        respuestas.Add("VELA");
        fase1.Add("LINTERNA   -- FARO");
        fase2.Add("LINTERNA   --   F      O");
        respuestas.Add("FARO");
        fase1.Add("PLAYA      -- ????");
        fase2.Add("PLAYA      --       I       A");
        respuestas.Add("ISLA");
        fase1.Add("PIEDRAS    -- ROCA");
        fase2.Add("PIEDRAS    --    R       A");
        respuestas.Add("ROCA");
        fase1.Add("COYOTE     -- LOBO");
        fase2.Add("COYOTE     --    L       O");
        respuestas.Add("LOBO");
        fase1.Add("PLATO      -- ????");
        fase2.Add("PLATO      --      V      O");
        respuestas.Add("VASO");
        fase1.Add("CUBIERTA   -- TAPA");
        fase2.Add("CUBIERTA   --   T       A");
        respuestas.Add("TAPA");
        fase1.Add("HÚMEDO     -- SECO");
        fase2.Add("HÚMEDO     --   S       O");
        respuestas.Add("SECO");

        fase1.Add("HACHE      -- JOTA");
        fase2.Add("HACHE      --     J       A");
        respuestas.Add("JOTA");
        fase1.Add("BRAZO      -- ????");
        fase2.Add("BRAZO      --     C       O");
        respuestas.Add("CODO");
        fase1.Add("LECHUZA    -- BUHO");
        fase2.Add("LECHUZA    --   B       O");
        respuestas.Add("BUHO");
        fase1.Add("MATRIMONIO -- ????");
        fase2.Add("MATRIMONIO--B      A");
        respuestas.Add("BODA");
        fase1.Add("CONTRABAJO -- ARPA");
        fase2.Add("CONTRABAJO--A     A");
        respuestas.Add("ARPA");
        fase1.Add("VENTILAR   -- AIRE");
        fase2.Add("VENTILAR   --   A      E");
        respuestas.Add("AIRE");
        fase1.Add("CUEVA      -- CASA");
        fase2.Add("CUEVA      --     C       A");
        respuestas.Add("CASA");
        fase1.Add("PREMIO     -- ????");
        fase2.Add("PREMIO     --    B       A");
        respuestas.Add("BECA");
        fase1.Add("EVA        -- ADAN");
        fase2.Add("EVA        --        A      N");
        respuestas.Add("ADAN");
        fase1.Add("AMÉRICA    -- ASIA");
        fase2.Add("AMÉRICA    --   A      A");
        respuestas.Add("ASIA");
        fase1.Add("MAGNESIO   -- BORO");
        fase2.Add("MAGNESIO   -- B       O");
        respuestas.Add("BORO");
        fase1.Add("BOLÍGRAFO  -- ????");
        fase2.Add("BOLÍGRAFO  -- N      A");
        respuestas.Add("NOTA");
        fase1.Add("GANZO      -- PATO");
        fase2.Add("GANZO      --     P      O");
        respuestas.Add("PATO");
        fase1.Add("FABULA     -- MITO");
        fase2.Add("FABULA     --    M      O");
        respuestas.Add("MITO");
        fase1.Add("GRUPO      -- CLUB");
        fase2.Add("GRUPO      --     C      B");
        respuestas.Add("CLUB");
        fase1.Add("PURPURA    -- OCRE");
        fase2.Add("PURPURA    --  O       E");
        respuestas.Add("OCRE");
        fase1.Add("ALTURA     -- LOMA");
        fase2.Add("ALTURA     --    L       A");
        respuestas.Add("LOMA");
        fase1.Add("EXTREMO    -- ????");
        fase2.Add("EXTREMO    --  P       O");
        respuestas.Add("POLO");

        fase1.Add("BRILLANTE  -- JOYA");
        fase2.Add("BRILLANTE  --  J       A");
        respuestas.Add("JOYA");
        fase1.Add("PIZARRÓN   -- TIZA");
        fase2.Add("PIZARRÓN   --  T       A");
        respuestas.Add("TIZA");
        fase1.Add("DAÑO       -- ????");
        fase2.Add("DAÑO       --      O      O");
        respuestas.Add("ODIO");
        fase1.Add("CAPÍTULO   -- TOMO");
        fase2.Add("CAPÍTULO   --  T       O");
        respuestas.Add("TOMO");
        fase1.Add("PRUEBA     -- RETO");
        fase2.Add("PRUEBA     --    R       O");
        respuestas.Add("RETO");
        fase1.Add("MADERA     -- BATE");
        fase2.Add("MADERA     --   B       E");
        respuestas.Add("BATE");
        fase1.Add("BROMA      -- RISA");
        fase2.Add("BROMA      --    R       A");
        respuestas.Add("RISA");
        fase1.Add("MARGARITA  -- ROSA");
        fase2.Add("MARGARITA -- R       A");
        respuestas.Add("ROSA");


    }

}
