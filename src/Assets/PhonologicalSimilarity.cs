/*
 * Runs a serial-recall task on nine labelled buttons. Each trial shows the four items of one
 * randomly chosen group, with a red cue word between them, then hides those items among filler
 * words on the buttons and records the order in which the user presses them. continuar drives the
 * loop: it saves the previous trial's answer, draws four digits for where the target items go and
 * five more for the fillers, and starts the Invoke chain of triggerStimuier, showStimuli and
 * hideStimuli. When that chain runs out of items it fills the buttons and unlocks them, and a
 * click or Space then starts the next trial. After REPETICIONES recorded trials it builds result
 * rows, hands them to a ResultsManager and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhonologicalSimilarity : MonoBehaviour
{
    public Text stimuli;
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
    /// Number of recorded trials. The first call to continuar only starts trial 1 and saves
    /// nothing, so the session ends on call REPETICIONES + 1.
    /// </summary>
    public readonly int REPETICIONES = 20;
    /// <summary>
    /// Number of trials started so far. A value of 0 means none yet, which is how continuar knows
    /// there is no answer to save.
    /// </summary>
    private int indice;
    private List<PhonologicalSimilarityScore> score;
    private PhonologicalSimilarityScore meScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;
    private string experimentName = "Phonological Similarity";
    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag;

    /// <summary>
    /// Pool of button digits. It contains no 0, so digit strings drawn from it keep their length
    /// and order through int.Parse and ToString.
    /// </summary>
    private string diccionarioEstados = "123456789";
    private List<string> diccionarioPalabrasBasura = new List<string>();
    /// <summary>
    /// Stimulus groups. Each must hold four entries, the number of target digits drawn in
    /// continuar, because placeCorrectWords puts entry i on the button named by the i-th digit and
    /// showStimuli shows every entry.
    /// </summary>
    private List<string[]> diccionarioDeestimulos = new List<string[]>();
    private List<string> operacionesMatematicas = new List<string>();
    /// <summary>
    /// Position of the next item to show within the current group. showStimuli resets it to 0 when
    /// the group is finished.
    /// </summary>
    private int indexWord = 0;
    private int stimuliGroup = 0;
    /// <summary>
    /// Target and filler button digits stored as numbers. For example, the string "3719" is stored
    /// as 3719, and GetDigits splits it back into [3,7,1,9].
    /// </summary>
    private int bloquesCorrectos;
    private int bloquesErroneos;
    private OperacionesLogicasGenerales olg;
    /// <summary>
    /// Digits of the buttons pressed so far in this trial, in press order. It is compared with
    /// respuestaCorrecta, which holds the target digits in the order the items were shown.
    /// </summary>
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private int contadorMatematicas = 0;
    private int selectorOperacionMatematicas = 0;

    void Start()
    {
        newPhonologicalSimilarity(); 
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Rebuilds the word pools and result lists and puts the screen in its waiting state: digit
    /// labels on the buttons, answer buttons locked and the continue button enabled, so the first
    /// click or Space starts trial 1.
    /// </summary>
    public void newPhonologicalSimilarity()
    {
        diccionarioPalabrasBasura = new List<string>();
        diccionarioDeestimulos = new List<string[]>();
        operacionesMatematicas = new List<string>();
        olg = new OperacionesLogicasGenerales();
        populatePalabrasBasura();
        populateestimulos();
        populateOperacionesMatematicas();
        indexWord = 0;
        stimuliGroup = 0;
        score = new List<PhonologicalSimilarityScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        clearButtons();
        blockButtonsForTest(true);
        testFlag = true;
        info.text = "";
    }


    /// <summary>
    /// Opens the pause popup under the object tagged TestParent and passes it this experiment's
    /// GameObject, so the popup can destroy the whole test if the user quits.
    /// </summary>
    public void pauseExperiment()
    {
        GameObject tempPhopup = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        tempPhopup.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }
    public void continuar()
    {
        print("Here we go");
        // blockButtonsForTest(true) turns the continue button on, so the next line turns it off
        // again. It stays off until showStimuli finishes the sequence, which also keeps Update
        // from restarting a trial in the middle of a sequence.
        blockButtonsForTest(true);
        continueButton.interactable = false;
        clearButtons();
        // The first call has no finished trial to save. Later calls store the answer given since
        // the previous call.
        if (indice != 0)
        {
            meScore = new PhonologicalSimilarityScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(meScore);
        }
        contadorMatematicas = 0;
        string respuesta = "";
        string restoBloques = "";
        // Random.Range with int bounds excludes the upper bound, so any group index from 0 to
        // Count-1 can come up, and groups can repeat across trials.
        stimuliGroup = Random.Range(0, diccionarioDeestimulos.Count);
        // Draws four target digits, passing the digits chosen so far as the exclusion string.
        // Their order is the press order that counts as correct.
        for (int i = 0; i < 4; i++)
        {
            respuesta += olg.getPredefinedNoRepeatRandom(diccionarioEstados, respuesta);
        }
        // Draws five filler digits, passing all target and filler digits so far as the exclusion
        // string. Four targets plus five fillers make nine picks, the size of diccionarioEstados.
        for (int i = 0; i < 5; i++)
        {
            restoBloques += olg.getPredefinedNoRepeatRandom(diccionarioEstados, respuesta + restoBloques);
        }
        
        respuestaUsuario = "";
        respuestaCorrecta = respuesta;
        // Both strings hold at most five nonzero digits, so they fit in an int and lose no leading
        // digit. For example, "3719" becomes 3719.
        bloquesCorrectos = int.Parse(respuesta);
        bloquesErroneos = int.Parse(restoBloques);
        // Starts the stimulus chain one second from now. continuar returns at once, and the rest
        // of the trial runs on Invoke timers.
        Invoke("triggerStimuier", 1);
        indice += 1;
        // indice now numbers the trial just scheduled. Going past REPETICIONES means the last
        // trial's answer was saved above, so the session ends here.
        if(indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                string[] temp = {
                                    score[i].Indice.ToString(),
                                    score[i].RespuestaUsuario,
                                    score[i].RespuestaCorrecta,
                                    "False"
                                };
                // A row is True only if compararCadenaCompleta accepts the answer and both strings
                // have the same length. The length check runs second and overrides the comparison.
                if(olg.compararCadenaCompleta(score[i].RespuestaUsuario, score[i].RespuestaCorrecta))
                {
                    temp[3] = "True";
                }
                if (score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length)
                {
                    temp[3] = "False";
                }
                
                renderScore.Add(temp);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Índice estímulo");
            renderHeader.Add("Índice correcto");
            // The results object is created under TestParent, not under this object, so it remains
            // after closeNowPhonologicalSimilarity destroys this one.
            GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowPhonologicalSimilarity();
        }
    }

    public void closeNowPhonologicalSimilarity()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Invoke target that passes the current group to showStimuli. It is used both to start a trial
    /// and after each red cue.
    /// </summary>
    private void triggerStimuier()
    {
        showStimuli(diccionarioDeestimulos[stimuliGroup]);
    }
    /// <summary>
    /// Restores the plain digit labels, which removes the previous trial's words before the next
    /// sequence is shown.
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
    /// Each answer button appends its own digit and locks itself, so a digit can appear in the
    /// answer at most once per trial. The buttons unlock again only when the next trial's words are
    /// placed.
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
    /// One step of the timed loop. While items remain, it shows the next one for three seconds,
    /// then hideStimuli shows a red cue for three seconds and calls back here. With four items,
    /// they appear 1, 7, 13 and 19 seconds after continuar, the cues at 4, 10, 16 and 22, and at 25
    /// seconds the index reaches the end and the buttons are filled.
    /// </summary>
    public void showStimuli (string[] word)
    {
        // Undoes the red colour set by hideStimuli.
        stimuli.color = new Color32(255, 255, 255, 255);


        if (indexWord >= word.Length)
        {
            stimuli.text = "";
            // Stops any pending hideStimuli or triggerStimuier call so the finished sequence
            // cannot continue.
            CancelInvoke();
            indexWord = 0;
            placeBlockWords();
            blockButtonsForTest(false);
            continueButton.interactable = true;
        }
        else
        {
            // Reads from the stored group rather than the parameter. When called from
            // triggerStimuier, both refer to diccionarioDeestimulos[stimuliGroup].
            stimuli.text = diccionarioDeestimulos[stimuliGroup][indexWord];
            Invoke("hideStimuli", 3);
            indexWord += 1;
        }
    }

    /// <summary>
    /// Replaces the item with one of the cue strings, chosen at random and shown in red, and
    /// schedules the next item three seconds later.
    /// </summary>
    public void hideStimuli()
    {
        selectorOperacionMatematicas = Random.Range(0, operacionesMatematicas.Count);
        stimuli.color = new Color32(255, 0, 0, 255);
        stimuli.text = operacionesMatematicas[selectorOperacionMatematicas];
        Invoke("triggerStimuier", 3);

    }

    /// <summary>
    /// Writes the target items, then the filler words, onto the buttons named by bloquesCorrectos
    /// and bloquesErroneos.
    /// </summary>
    private void placeBlockWords()
    {


        placeCorrectWords();
        placeIncorrectWords();
    }

    /// <summary>
    /// Puts item i of the current group on the button numbered by the i-th target digit. For
    /// example, digits [3,7,1,9] put item 0 on button 3, item 1 on button 7, item 2 on button 1 and
    /// item 3 on button 9. Pressing 3, 7, 1, 9 then produces exactly respuestaCorrecta.
    /// </summary>
    private void placeCorrectWords()
    {
        int[] correcto = GetDigits(bloquesCorrectos);
        for (int i = 0; i < correcto.Length; i++)
        {
            switch (correcto[i])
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
            }
        }
    }

    /// <summary>
    /// For each filler digit, draws an index into the filler pool, passing the indices already used
    /// as the exclusion list, and writes that filler word on the button. The pool must hold at
    /// least as many entries as there are filler digits.
    /// </summary>
    private void placeIncorrectWords()
    {
        List<int> numberSelected = new List<int>();
        int[] incorrectos = GetDigits(bloquesErroneos);
        for (int i = 0; i < incorrectos.Length; i++)
        {
            int selectedIndex = olg.getPredefinedRandomNoRepeatNumbers(0, diccionarioPalabrasBasura.Count, numberSelected);
            numberSelected.Add(selectedIndex);
            switch (incorrectos[i])
            {
                case 1:
                    blockText1.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 2:
                    blockText2.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 3:
                    blockText3.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 4:
                    blockText4.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 5:
                    blockText5.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 6:
                    blockText6.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 7:
                    blockText7.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 8:
                    blockText8.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
                case 9:
                    blockText9.text = diccionarioPalabrasBasura[selectedIndex];
                    break;
            }
        }
    }

    /// <summary>
    /// Splits a number into its decimal digits, most significant first, through its string form:
    /// 48261 gives [4,8,2,6,1]. A negative number would pass '-' to int.Parse and throw.
    /// </summary>
    public int[] GetDigits(int number)
    {
        string numberStr = number.ToString();
        int[] digits = new int[numberStr.Length];

        for (int i = 0; i < digits.Length; i++)
        {
            digits[i] = int.Parse(numberStr[i].ToString());
        }

        return digits;
    }

    /// <summary>
    /// Locks or unlocks the nine answer buttons and sets the continue button to the opposite state,
    /// so the user can either answer or move on, never both.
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
    /// Filler pool of 64 entries, a mix of words and single letters. Five are drawn per trial.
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
    /// Thirty stimulus groups of four items each, some made of words and some of single letters.
    /// </summary>
    private void populateestimulos()
    {

        string[] ra1 = { "Tormenta", "Conceptual", "Señal", "Aéreo" };
        string[] ra2 = { "T", "R", "Z", "N" };

        string[] rb1 = { "Unidad", "Perplejo", "Ostra", "Pandemia" };
        string[] rb2 = { "Temperatura", "Osciloscopio", "Agua", "Bengala" };

        string[] ma1 = { "Cuestionario", "Politica", "Tenaz", "Romance" };
        string[] ma2 = { "A", "X", "Z", "H" };
        string[] mb1 = { "Perseverar", "Barca", "Naranja", "Técnica" };
        string[] mb2 = { "U", "V", "M", "T" };

        string[] cc1 = { "Frontera", "Paraguas", "Himno", "Programar" };
        string[] cc2 = { "Billetera", "Reporte", "Audífono", "Investigar" };
        string[] cd1 = { "Trompeta", "Elegancia", "estimulo", "Lentes" };
        string[] cd2 = { "O", "H", "N", "X" };
        string[] ce1 = { "Trampa", "Basico", "Hormona", "Pared" };
        string[] ce2 = { "T", "N", "Z", "R" };

        string[] dd1 = { "L", "R", "N", "H" };
        string[] dd2 = { "Amor", "Lienzo", "Coro", "Coco" };
        string[] de1 = { "Zanahoria", "Transistor", "Candelabro", "Rueda" };
        string[] de2 = { "X", "M", "O", "U" };
        string[] df1 = { "A", "X", "R", "M" };
        string[] df2 = { "Mango", "Pedernal", "Pantano", "Cielo" };
        string[] dg1 = { "Deseo", "Examen", "Cristal", "Papaya" };
        string[] dg2 = { "I", "V", "T", "U" };
        string[] dh1 = { "Imperio", "Observar", "Fraude", "Templo" };
        string[] dh2 = { "V", "R", "Z", "O" };
        string[] di1 = { "Bandera", "Visión", "Comprimir", "Guerra" };
        string[] di2 = { "H", "M", "R", "I" };
        string[] dj1 = { "Hegemonía", "Constitución", "Penetrar", "Nódulo" };
        string[] dj2 = { "V", "R", "A", "T" };
        string[] dk1 = { "I", "X", "T", "H" };
        string[] dk2 = { "Posible", "Banano", "Trofeo", "Tangente" };

        diccionarioDeestimulos.Add(ra1);
        diccionarioDeestimulos.Add(ra2);

        diccionarioDeestimulos.Add(rb1);
        diccionarioDeestimulos.Add(rb2);

        diccionarioDeestimulos.Add(ma1);
        diccionarioDeestimulos.Add(ma2);
        diccionarioDeestimulos.Add(mb1);
        diccionarioDeestimulos.Add(mb2);

        diccionarioDeestimulos.Add(cc1);
        diccionarioDeestimulos.Add(cc2);
        diccionarioDeestimulos.Add(cd1);
        diccionarioDeestimulos.Add(cd2);
        diccionarioDeestimulos.Add(ce1);
        diccionarioDeestimulos.Add(ce2);

        diccionarioDeestimulos.Add(dd1);
        diccionarioDeestimulos.Add(dd2);
        diccionarioDeestimulos.Add(de1);
        diccionarioDeestimulos.Add(de2);
        diccionarioDeestimulos.Add(df1);
        diccionarioDeestimulos.Add(df2);
        diccionarioDeestimulos.Add(dg1);
        diccionarioDeestimulos.Add(dg2);
        diccionarioDeestimulos.Add(dh1);
        diccionarioDeestimulos.Add(dh2);
        diccionarioDeestimulos.Add(di1);
        diccionarioDeestimulos.Add(di2);
        diccionarioDeestimulos.Add(dj1);
        diccionarioDeestimulos.Add(dj2);
        diccionarioDeestimulos.Add(dk1);
        diccionarioDeestimulos.Add(dk2);
    }
    /// <summary>
    /// Cue strings shown in red between items. hideStimuli picks one of them at random each time.
    /// </summary>
    public void populateOperacionesMatematicas()
    {



        operacionesMatematicas.Add("HABLE");
        operacionesMatematicas.Add("SILENCIO");
    }

    // Update is called once per frame
    void Update()
    {
        // Space acts as the continue button, but only while that button is enabled, so it cannot
        // start a trial during a sequence.
        if (testFlag && Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
        {
            continuar();
        }

    }
}
