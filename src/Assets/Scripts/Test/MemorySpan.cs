/*
 * Runs a 20-trial memory span task on a 3×3 grid of labelled buttons. Each continuar picks one
 * four-word stimulus set and a random cell for each word, and then starts a one-second timer. On
 * each tick, triggerStimuier calls showStimuli, which flashes the words one at a time; after the
 * last word, the words go into their cells, distractor words fill the rest and the grid unlocks.
 * Pressing a cell appends its digit to respuestaUsuario, which is later compared with the digits
 * of the stimulus cells in presentation order. The next continuar saves that answer, and after
 * trial 20 the rows go to a results panel and the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MemorySpan : MonoBehaviour
{
    /// <summary>
    /// Shows the word currently being flashed, and is emptied when the grid is revealed.
    /// </summary>
    public Text stimuli;
    /// <summary>
    /// Grid cells: blockN is the button for cell N and blockTextN is its label, and a press on cell
    /// N appends the digit N to the participant's answer.
    /// </summary>
    public Button block1;
    public Button block2;
    public Button block3;
    public Button block4;
    public Button block5;
    public Button block6;
    public Button block7;
    public Button block8;
    public Button block9;
    public Text blockText1;
    public Text blockText2;
    public Text blockText3;
    public Text blockText4;
    public Text blockText5;
    public Text blockText6;
    public Text blockText7;
    public Text blockText8;
    public Text blockText9;
    public Button continueButton;
    public Text info;
    /// <summary>
    /// Number of trials started. At 0, continuar has nothing to record yet; a value above
    /// REPETICIONES ends the test.
    /// </summary>
    private int indice;
    private List<MemorySpanScore> score;
    private MemorySpanScore meScore;
    /// <summary>
    /// renderHeader and renderScore are filled only when the test ends and are handed to
    /// ResultsManager.
    /// </summary>
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    /// <summary>
    /// Set in newMemorySpan; while true, Update lets the space key act as the continue button.
    /// </summary>
    public bool testFlag = false;

    /// <summary>
    /// Words placed in the cells that do not hold a stimulus word; within one trial, the indexes
    /// already used are passed to the draw.
    /// </summary>
    private List<string> diccionarioPalabrasBasura;
    /// <summary>
    /// Stimulus sets, one drawn per trial. Words are placed by position 0–3 against four chosen
    /// cells, so each set needs at least four entries.
    /// </summary>
    private List<string[]> diccionarioDeestimulos;
    public readonly int REPETICIONES = 20;
    private string experimentName = "Memory Span";
    /// <summary>
    /// Cell numbers 1–9; digits drawn from this string decide which cell receives which word.
    /// </summary>
    private string diccionarioEstados = "123456789";
    /// <summary>
    /// Position of the next word to flash in the current set; showStimuli resets it to 0 when the
    /// sequence ends.
    /// </summary>
    private int indexWord;
    private int stimuliGroup;
    /// <summary>
    /// Stimulus cells packed as a decimal number: 7142 puts word 0 in cell 7, word 1 in cell 1,
    /// word 2 in cell 4 and word 3 in cell 2. Digits come only from 1–9, so parsing never drops a
    /// leading zero.
    /// </summary>
    private int bloquesCorrectos;
    /// <summary>
    /// The remaining cells, which get distractors, packed the same way as five digits.
    /// </summary>
    private int bloquesErroneos;
    private OperacionesLogicasGenerales olg;
    private string respuestaUsuario;
    /// <summary>
    /// String form of the stimulus cell order, compared with respuestaUsuario when the test is
    /// scored.
    /// </summary>
    private string respuestaCorrecta;

    /// <summary>
    /// Resets all state and records this test's name in SessionToken.experiment.
    /// </summary>
    private void Start()
    {
        newMemorySpan();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Builds the word lists, the helper and empty result lists, and restores the cell labels. It
    /// leaves the grid locked and only continue usable, so the first trial begins on continuar;
    /// this must run before continuar, which uses every list created here.
    /// </summary>
    public void newMemorySpan()
    {
        diccionarioPalabrasBasura = new List<string>();
        diccionarioDeestimulos = new List<string[]>();
        olg = new OperacionesLogicasGenerales();

        populatePalabrasBasura(); 
        populateestimulos();
        indexWord = 0;
        stimuliGroup = 0;
        score = new List<MemorySpanScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        clearButtons();
        blockButtonsForTest(true);
        testFlag = true;
        info.text = "";
    }

    /// <summary>
    /// Creates the pause popup under the object tagged TestParent and passes it this GameObject
    /// together with a message built around experimentName.
    /// </summary>
    public void pauseExperiment()
    {
        GameObject pop = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        pop.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    /// <summary>
    /// Called by the continue button or by the space key. Locking the grid and continue first stops
    /// another call while words are flashing; continue comes back only in showStimuli.
    /// </summary>
    public void continuar()
    {
        print("Here we go");
        blockButtonsForTest(true);
        continueButton.interactable = false;
        // Restores the digit labels so the previous trial's words do not stay visible while the
        // new words flash.
        clearButtons();

        // Skipped on the first call, when no trial has been answered yet.
        if (indice != 0)
        {
            meScore = new MemorySpanScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(meScore); 
        }
  
        string respuesta = "";
        string bloqueMalo = "";
        // With integer arguments, Random.Range excludes the upper bound, so any set from 0 to
        // Count−1 can be drawn.
        stimuliGroup = UnityEngine.Random.Range(0, diccionarioDeestimulos.Count);

        // Four cell digits for the stimulus words; the digits chosen so far are passed as the
        // second argument so the helper can avoid them.
        for (int i = 0; i < 4; i++)
        {
            respuesta += olg.getPredefinedNoRepeatRandom(diccionarioEstados, respuesta);
        }
        // Five more digits for the distractor cells, passing both strings built so far; if no
        // digit repeats, the nine picks cover every cell once.
        for (int i = 0; i < 5; i++)
        {
            bloqueMalo += olg.getPredefinedNoRepeatRandom(diccionarioEstados, respuesta + bloqueMalo);
        }
        respuestaUsuario = "";
        respuestaCorrecta = respuesta;
        // Parsed to ints for GetDigits, and the digit order is kept: "7142" → 7142 → [7,1,4,2].
        // Four- and five-digit values fit easily in an int.
        bloquesCorrectos = int.Parse(respuesta);
        bloquesErroneos = int.Parse(bloqueMalo);
        // The first tick comes after 1 s and then one per second. With four words, the words show
        // at 1–4 s and the grid is revealed at 5 s, when showStimuli cancels the timer.
        InvokeRepeating("triggerStimuier", 1.0f, 1.0f);
        indice++;
        // The call that raises indice to 21 has just saved trial 20, so the report holds 20 rows.
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++)
            {
                string[] currentScore = new string[4];
                currentScore[0] = score[i].Indice.ToString();
                currentScore[1] = score[i].RespuestaUsuario;
                currentScore[2] = score[i].RespuestaCorrecta;
                currentScore[3] = "False";
                // A row is True only if compararCadenaCompleta accepts the answer and it has the
                // same length as the correct one. The length check runs last and overrides the
                // comparison, so an answer with extra cell presses is always False.
                if(olg.compararCadenaCompleta(score[i].RespuestaUsuario, score[i].RespuestaCorrecta))
                {
                    currentScore[3] = "True";
                }

                if (score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    currentScore[3] = "False";
                }

                renderScore.Add(currentScore);
            }
            // Column headers passed to the results panel along with the rows.
            renderHeader.Add("Índice");
            renderHeader.Add("Índice letras");
            renderHeader.Add("Índice correcto");
            GameObject go = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            // Hands the rows, headers and trial count to the results panel created under
            // TestParent, then removes this test object.
            go.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowMemorySpan();
        }
    }

    public void closeNowMemorySpan()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Target of InvokeRepeating by name, so renaming it also requires changing the string in
    /// continuar.
    /// </summary>
    private void triggerStimuier()
    {       
        showStimuli(diccionarioDeestimulos[stimuliGroup]);
    }

    /// <summary>
    /// Puts the digits 1–9 back on the cell labels.
    /// </summary>
    public void clearButtons()
    {
        blockText1.text = "1";
        blockText2.text = "2";
        blockText3.text = "3";
        blockText4.text = "4";
        blockText5.text = "5";
        blockText6.text = "6";
        blockText7.text = "7";
        blockText8.text = "8";
        blockText9.text = "9";
    }

    /// <summary>
    /// Each cell handler appends its cell digit and disables that cell. A digit therefore appears
    /// at most once per answer, and the answer's order is the order of the presses.
    /// </summary>
    public void firstButtonPressed()
    {
        respuestaUsuario += "1";
        block1.interactable = false;
    }
    public void secondButtonPressed()
    {
        respuestaUsuario += "2";
        block2.interactable = false;
    }
    public void thirdButtonPressed()
    {
        respuestaUsuario += "3";
        block3.interactable = false;
    }
    public void fourthButtonPressed()
    {
        respuestaUsuario += "4";
        block4.interactable = false;
    }
    public void fivethButtonPressed()
    {
        respuestaUsuario += "5";
        block5.interactable = false;
    }
    public void sixthButtonPressed()
    {
        respuestaUsuario += "6";
        block6.interactable = false;
    }
    public void seventhButtonPressed()
    {
        respuestaUsuario += "7";
        block7.interactable = false;
    }
    public void eightButtonPressed()
    {
        respuestaUsuario += "8";
        block8.interactable = false;
    }
    public void ninethButonPressed()
    {
        respuestaUsuario += "9";
        block9.interactable = false;
    }

    /// <summary>
    /// Runs once per timer tick: each tick shows the next word of the current set, and the tick
    /// after the last word ends the sequence.
    /// </summary>
    public void showStimuli(string[] word)
    {
        // With four words, ticks 1–4 show words 0–3 and tick 5 takes this branch.
        if (indexWord >= word.Length)
        {
            stimuli.text = "";
            // Stops the repeating timer and resets indexWord so the next trial starts from its
            // first word.
            CancelInvoke();
            indexWord = 0;
            placeBlockWords();
            // Must come before the next line: blockButtonsForTest(false) also disables continue,
            // which is then turned back on. The participant can therefore go on without pressing
            // any cell.
            blockButtonsForTest(false);
            continueButton.interactable = true;
            return;
        }
        // Reads the current set directly; word is the same array, used above only for its length.
        stimuli.text = diccionarioDeestimulos[stimuliGroup][indexWord];
        indexWord++;
    }

    /// <summary>
    /// Places the stimulus words first and then the distractors. The two groups use separate cells
    /// when the two digit strings share no digit.
    /// </summary>
    private void placeBlockWords()
    {
        print("Bien " + bloquesCorrectos + " Mal " + bloquesErroneos);
        placeCorrectWords();
        placeIncorrectWords();
    }

    /// <summary>
    /// Walks the digits of bloquesCorrectos and writes word i of the set into cell digits[i]; for
    /// example, 7142 puts word 0 in cell 7 and word 3 in cell 2.
    /// </summary>
    private void placeCorrectWords()
    {
        int[] digits = GetDigits(bloquesCorrectos);

        for(int i = 0; i < digits.Length; i++)
        {
            switch (digits[i])
            {
                case 1:
                    blockText1.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 2:
                    blockText2.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 3:
                    blockText3.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 4:
                    blockText4.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 5:
                    blockText5.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 6:
                    blockText6.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 7:
                    blockText7.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 8:
                    blockText8.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                case 9:
                    blockText9.text = diccionarioDeestimulos[stimuliGroup][i];
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// For each distractor cell, draws a distractor index and passes the indexes already used, so
    /// one word need not appear twice; each digit chooses the cell as in placeCorrectWords.
    /// </summary>
    private void placeIncorrectWords()
    {
        List<int> forbbidenNums = new List<int>();
        int[] digits = GetDigits(bloquesErroneos);

        for (int i = 0; i < digits.Length; i++)
        {
            int randomBasura = olg.getPredefinedRandomNoRepeatNumbers(0, diccionarioPalabrasBasura.Count, forbbidenNums);
            forbbidenNums.Add(randomBasura);
            switch (digits[i])
            {
                case 1:
                    blockText1.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 2:
                    blockText2.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 3:
                    blockText3.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 4:
                    blockText4.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 5:
                    blockText5.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 6:
                    blockText6.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 7:
                    blockText7.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 8:
                    blockText8.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                case 9:
                    blockText9.text = diccionarioPalabrasBasura[randomBasura];
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Splits a non-negative number into its decimal digits, most significant first, through its
    /// string form: 52 → "52" → [5,2].
    /// </summary>
    public int[] GetDigits(int number)
    {
        string input = number.ToString();

        int[] digits = new int[input.Length];
        for(int i = 0; i < digits.Length; i++)
        {
            digits[i] = int.Parse(input[i].ToString());
        }
        return digits;
    }
    /// <summary>
    /// The grid cells and continue always get opposite states: true locks the cells and frees
    /// continue, and false does the reverse.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        block1.interactable = !blocked;
        block2.interactable = !blocked;
        block3.interactable = !blocked;
        block4.interactable = !blocked;
        block5.interactable = !blocked;
        block6.interactable = !blocked;
        block7.interactable = !blocked;
        block8.interactable = !blocked;
        block9.interactable = !blocked;

        continueButton.interactable = blocked;
    }

    /// <summary>
    /// Distractor pool; each trial takes five entries, so it needs at least five.
    /// </summary>
    private void populatePalabrasBasura()
    {
        diccionarioPalabrasBasura.Add("Cartilla");
        diccionarioPalabrasBasura.Add("Reversa");
        diccionarioPalabrasBasura.Add("Aumento");
        diccionarioPalabrasBasura.Add("Seguro");
        diccionarioPalabrasBasura.Add("Escritura");
        diccionarioPalabrasBasura.Add("Oncologia");
        diccionarioPalabrasBasura.Add("Diablo");
        diccionarioPalabrasBasura.Add("Teclado");
        diccionarioPalabrasBasura.Add("Carreta");
        diccionarioPalabrasBasura.Add("Cinéfilo");
        diccionarioPalabrasBasura.Add("Melón");
        diccionarioPalabrasBasura.Add("Brillante");
        diccionarioPalabrasBasura.Add("Aeroplano");
        diccionarioPalabrasBasura.Add("Hongo");
        diccionarioPalabrasBasura.Add("América");
        diccionarioPalabrasBasura.Add("Palabras");
        diccionarioPalabrasBasura.Add("Realeza");
        diccionarioPalabrasBasura.Add("Pandemia");
        diccionarioPalabrasBasura.Add("Cobre");
        diccionarioPalabrasBasura.Add("Manzana");
        diccionarioPalabrasBasura.Add("Templario");
        diccionarioPalabrasBasura.Add("Conexión");
        diccionarioPalabrasBasura.Add("Enciclopedia");
        diccionarioPalabrasBasura.Add("Ilusión");
        diccionarioPalabrasBasura.Add("Control");
        diccionarioPalabrasBasura.Add("Metalico");
        diccionarioPalabrasBasura.Add("Ventana");
        diccionarioPalabrasBasura.Add("Basura");
        diccionarioPalabrasBasura.Add("Concepto");
        diccionarioPalabrasBasura.Add("Agosto");
        diccionarioPalabrasBasura.Add("Plastico");
        diccionarioPalabrasBasura.Add("Pantalón");
        diccionarioPalabrasBasura.Add("Biblia");
        diccionarioPalabrasBasura.Add("Esfero");
        diccionarioPalabrasBasura.Add("Tejido");
        diccionarioPalabrasBasura.Add("Escopeta");
        diccionarioPalabrasBasura.Add("Limon");
        
        diccionarioPalabrasBasura.Add("Casillero");
        diccionarioPalabrasBasura.Add("Banco");
        diccionarioPalabrasBasura.Add("Polimerizar");
        diccionarioPalabrasBasura.Add("Elección");
        diccionarioPalabrasBasura.Add("Codigo");
        diccionarioPalabrasBasura.Add("Generación");
        diccionarioPalabrasBasura.Add("Moderno");
        diccionarioPalabrasBasura.Add("Televisión");
        diccionarioPalabrasBasura.Add("Escalofrió");
        diccionarioPalabrasBasura.Add("Virus");
        diccionarioPalabrasBasura.Add("Sótano");
        diccionarioPalabrasBasura.Add("Cuerpo");
        diccionarioPalabrasBasura.Add("Tarántula");
        diccionarioPalabrasBasura.Add("Hielo");
        diccionarioPalabrasBasura.Add("B");
        diccionarioPalabrasBasura.Add("C");
        diccionarioPalabrasBasura.Add("D");
        diccionarioPalabrasBasura.Add("E");
        diccionarioPalabrasBasura.Add("F");
        diccionarioPalabrasBasura.Add("G");
        diccionarioPalabrasBasura.Add("J");
        diccionarioPalabrasBasura.Add("K");
        diccionarioPalabrasBasura.Add("P");
        diccionarioPalabrasBasura.Add("Q");
        diccionarioPalabrasBasura.Add("S");
        diccionarioPalabrasBasura.Add("W");
        diccionarioPalabrasBasura.Add("Y");
    }

    /// <summary>
    /// Each set holds four words or letters that are shown in order. A set is drawn at random for
    /// every trial, so the same set can come up in more than one trial.
    /// </summary>
    private void populateestimulos()
    {
        string[] primerConjunto = { "Tormenta", "Conceptual", "Señal", "Aéreo" };
        string[] segundoConjunto = { "T", "R", "Z", "N" };
        string[] tercerConjunto = { "Unidad", "Perplejo", "Ostra", "Pandemia" };
        string[] cuartoConjunto = { "Temperatura", "Osciloscopio", "Agua", "Bengala" };
        string[] quintoConjunto = { "Cuestionario", "Politica", "Tenaz", "Romance" };
        string[] sextoConjunto = { "A", "X", "Z", "H" };
        string[] seputimoConjuto = { "Perseverar", "Barca", "Naranja", "Técnica" };
        string[] octavoConjunto = { "U", "V", "M", "T" };
        string[] novenoConjunto = { "Frontera", "Paraguas", "Himno", "Programar" };
        string[] decimoConjunto = { "Billetera", "Reporte", "Audífono", "Investigar" };
        string[] oncenoConjunto = { "Trompeta", "Elegancia", "estimulo", "Lentes" };
        string[] doceavoConjunto = { "O", "H", "N", "X" };
        string[] treceavoConjunto = { "Trampa", "Basico", "Hormona", "Pared" };
        string[] catorceavoConjunto = { "T", "N", "Z", "R" };
        string[] quinceavoConjunto = { "L", "R", "N", "H" };
        string[] deceiceavoConjunto = { "Amor", "Lienzo", "Coro", "Coco" };
        string[] diceceinueveavoConjunto = { "Zanahoria", "Transistor", "Candelabro", "Rueda" };
        string[] veinteavoConjunto = { "X", "M", "O", "U" };
        string[] veintiunabosConjunto = { "A", "X", "R", "M" };
        string[] veintidosbosConjunto = { "Mango", "Pedernal", "Pantano", "Cielo" };
        string[] veintitresbosConjunto = { "Deseo", "Examen", "Cristal", "Papaya" };
        string[] veintiocheavoConjunto = { "I", "V", "T", "U" };
        string[] veintinueveavoConjunto = { "Imperio", "Observar", "Fraude", "Templo" };
        string[] trenteavoConjunto = { "V", "R", "Z", "O" };
        string[] trentaiunabosConjunto = { "Bandera", "Visión", "Comprimir", "Guerra" };
        string[] trentaiunoConjunto = { "H", "M", "R", "I" };
        string[] trentaidosConjunto = { "Hegemonía", "Constitución", "Penetrar", "Nódulo" };
        string[] trentaitresConjunto = { "V", "R", "A", "T" };
        string[] trentaicuatroConjunto = { "I", "X", "T", "H" };
        string[] trentaicincoConjunto = { "Posible", "Banano", "Trofeo", "Tangente" };

        diccionarioDeestimulos.Add(primerConjunto);
        diccionarioDeestimulos.Add(segundoConjunto);
        diccionarioDeestimulos.Add(tercerConjunto);
        diccionarioDeestimulos.Add(cuartoConjunto);
        diccionarioDeestimulos.Add(quintoConjunto);
        diccionarioDeestimulos.Add(sextoConjunto);
        diccionarioDeestimulos.Add(seputimoConjuto);
        diccionarioDeestimulos.Add(octavoConjunto);
        diccionarioDeestimulos.Add(novenoConjunto);
        diccionarioDeestimulos.Add(decimoConjunto);
        diccionarioDeestimulos.Add(oncenoConjunto);
        diccionarioDeestimulos.Add(doceavoConjunto);
        diccionarioDeestimulos.Add(treceavoConjunto);
        diccionarioDeestimulos.Add(catorceavoConjunto);
        diccionarioDeestimulos.Add(quinceavoConjunto);
        diccionarioDeestimulos.Add(deceiceavoConjunto);
        diccionarioDeestimulos.Add(diceceinueveavoConjunto);
        diccionarioDeestimulos.Add(veinteavoConjunto);
        diccionarioDeestimulos.Add(veintiunabosConjunto);
        diccionarioDeestimulos.Add(veintidosbosConjunto);
        diccionarioDeestimulos.Add(veintitresbosConjunto);
        diccionarioDeestimulos.Add(veintiocheavoConjunto);
        diccionarioDeestimulos.Add(veintinueveavoConjunto);
        diccionarioDeestimulos.Add(trenteavoConjunto);
        diccionarioDeestimulos.Add(trentaiunabosConjunto);
        diccionarioDeestimulos.Add(trentaiunoConjunto);
        diccionarioDeestimulos.Add(trentaidosConjunto);
        diccionarioDeestimulos.Add(trentaitresConjunto);
        diccionarioDeestimulos.Add(trentaicuatroConjunto);
        diccionarioDeestimulos.Add(trentaicincoConjunto);
    }

    /// <summary>
    /// Space works as continue only while the continue button is usable, so a key press cannot
    /// start a trial while words are flashing.
    /// </summary>
    private void Update()
    {
        if (testFlag && Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
        {
            continuar();
        }
    }

}

/// <summary>
/// One trial's record: its number, the cell digits the participant pressed and the cell digits of
/// the stimulus words, in order.
/// </summary>
public class MemorySpanScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
