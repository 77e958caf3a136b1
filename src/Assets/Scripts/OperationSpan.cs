using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OperationSpan : MonoBehaviour {
    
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
    public Button correctButton;
    public Button wrongButton;
    public Text info;
    /// <summary>
    /// indice counts rounds started and is also the round number stored in each score.
    /// </summary>
    private int indice = 0;
    private List<OperationSpanScore> score;
    private OperationSpanScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    public GameObject experimentScores;
    public GameObject popUpPause;
    public bool testFlag = false;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Operation Span";


    private List<string> diccionarioPalabrasBasura;
    private List<string[]> diccionarioDeestimulos;
    private List<string> operacionesMatematicas;
    private string diccionarioEstados = "123456789";


    private int indexWord = 0;
    private int stimuliGroup = 0;
    private int bloquesCorrectos = 0;
    private int bloquesErroneos = 0;
    OperacionesLogicasGenerales olg;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private int contadorMatematicas = 0;
    private int selectorOperacionMatematicas;

    /// <summary>
    /// newOperationSpan runs before the experiment name is stored in SessionToken.
    /// </summary>
    private void Start() {
        newOperationSpan();
        SessionToken.experiment = experimentName;
    }

    // Método encargado de inicializar las variables del experimento, agregar las estimulos y los estimulos de relleno a los diccionarios, 
    // limpiar la apariencia gráfica para que quede igual al del principio y pasar el flag a true para que comience el test

    public void newOperationSpan() {

        diccionarioPalabrasBasura = new List<string>();
        diccionarioDeestimulos = new List<string[]>();
        operacionesMatematicas = new List<string>();

        olg = new OperacionesLogicasGenerales();

        populatePalabrasBasura();
        populateestimulos();
        populateOperacionesMatematicas();
        indexWord = 0;
        stimuliGroup = 0;
        score = new List<OperationSpanScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        clearButtons();
        // This leaves the number buttons locked and continueButton enabled, so the first continuar
        // call starts round 1.
        blockButtonsForTest(true);
        testFlag = true;
        info.text = "";
        correctButton.interactable = false;
        wrongButton.interactable = false;
    }

    // Método encargado de instanciar un pop para pausar el test in medias res

    public void pauseExperiment() {
        // The pause pop-up is created under the object tagged "TestParent" and receives this
        // test's GameObject.
        GameObject tempLocaBuilder = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        tempLocaBuilder.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    // Método que despliega el estimulo , muestra los botones con las letras y el botón para validar continuar al tercer paso del ciclo, además agrega el puntaje al listado
    // de puntajes del experimento, incrementa la cantidad de iteraciones recorridas por el test e inicializa los métodos que ejecutan el despliegue del estimulo,
    // el despliegue de los botones y los estimulos con letras
    public void continuar() {

        print("Here we go");
        // blockButtonsForTest(true) also makes continueButton interactable, so it must be disabled
        // again after this call.
        blockButtonsForTest(true);
        continueButton.interactable = false;
        correctButton.interactable = false;
        wrongButton.interactable = false;
        clearButtons();
        // A round's score is recorded when the next round starts, so the first call records
        // nothing. The 21st call records round 20 and then shows the results, which gives
        // REPETICIONES entries.
        if (indice != 0) {
            meScore = new OperationSpanScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            // Each group in diccionarioDeestimulos has four entries, and each shown entry is
            // followed by one operation. That is where "de 4" comes from.
            meScore.Matematicas = contadorMatematicas + " de 4";
            score.Add(meScore);
        }
        contadorMatematicas = 0;

        string palabras = "";
        string palabrasBasura = "";

        // Unity's integer Random.Range excludes the maximum, so any of the stimulus groups can be
        // picked.
        stimuliGroup = Random.Range(0, diccionarioDeestimulos.Count);

        // These four digits are the buttons that will hold the round's four stimuli.
        // respuestaCorrecta is this string, so the expected answer is the button numbers in the
        // order the stimuli were shown.
        for (int i = 0; i < 4; i++) {
            palabras += olg.getPredefinedNoRepeatRandom(diccionarioEstados, palabras);
        }
        // The five filler digits exclude the stimulus digits already chosen. Together, 4 + 5
        // digits match the nine buttons.
        for (int i = 0; i < 5; i++) {
            palabrasBasura += olg.getPredefinedNoRepeatRandom(diccionarioEstados, palabras + palabrasBasura);
        }
        respuestaUsuario = "";
        respuestaCorrecta = palabras;
        // diccionarioEstados has no '0', so parsing and later splitting with GetDigits keeps every
        // digit in order. For example, "3917" becomes 3917 and then [3,9,1,7].
        bloquesCorrectos = int.Parse(palabras);
        bloquesErroneos = int.Parse(palabrasBasura);
        Invoke("triggerStimuier", 1.0f);
        indice++;

        // REPETICIONES rounds are completed when indice exceeds it.
        if (indice > REPETICIONES) {
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++) {
                string[] registro = new string[5];
                registro[0] = score[i].Indice.ToString();
                registro[1] = score[i].RespuestaUsuario;
                registro[2] = score[i].RespuestaCorrecta;
                registro[3] = score[i].Matematicas;
                registro[4] = "False";
                // Each results row is index, user answer, correct answer, operations tally and a
                // True/False result.
                if (olg.compararCadenaCompleta(score[i].RespuestaUsuario, score[i].RespuestaCorrecta)) {
                    registro[4] = "True";
                }
                // Regardless of the comparison above, a result is False unless the answer has the
                // same number of digits as the correct sequence.
                if (score[i].RespuestaUsuario.Length != score[i].RespuestaCorrecta.Length) {
                    registro[4] = "False";
                }
                renderScore.Add(registro);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Índice letras");
            renderHeader.Add("Índice correcto");
            renderHeader.Add("Operaciones matemáticas");
            GameObject tempLocaBuilder = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            tempLocaBuilder.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowOperationSpan();
        }
    }

    // Método que destruye el GameObject hijo de TestParent que contiene el test

    public void closeNowOperationSpan() {
        Destroy(this.gameObject);
    }

    // Método que invoca showStimuli con el grupo de Strings seleccionado dentro de diccionarioDeestimulos
    private void triggerStimuier() {
        showStimuli(diccionarioDeestimulos[stimuliGroup]);
    }

    // Método que identifica si la operación matemática que aparece en el texto es cierto o falso en estimulos tipo correcto incorrecto
    public void correctAnswer() {
        Invoke("triggerStimuier", 1.0f);
        correctButton.interactable = false;
        wrongButton.interactable = false;
        // The first ten entries of operacionesMatematicas are true statements and the last ten are
        // false (for example, 1+5+8-2 is 12, not 3). An index below 10 therefore means "correct"
        // was the right press. New entries must keep this split.
        if (selectorOperacionMatematicas < 10) {
            contadorMatematicas++;
        }
    }
    // Método que identifica si la operación matemática que aparece en el texto es cierto o falso en estimulos tipo correcto incorrecto
    public void wrongAnswer() {
        Invoke("triggerStimuier", 1.0f);
        correctButton.interactable = false;
        wrongButton.interactable = false;
        // This mirrors correctAnswer: an index of 10 or more is a false statement, so pressing
        // "wrong" counts as a hit. Both buttons are disabled after one press, so a statement adds
        // at most one to the count.
        if (selectorOperacionMatematicas >= 10) {
            contadorMatematicas++;
        }
    }

    // Método que limpia los botones y los deja con el texto inicial de cada uno
    public void clearButtons() {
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

    // Método que inserta el primer numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo

    public void firstButtonPressed() {
        respuestaUsuario += "1";
        block1.interactable = false;
    }

    // Método que inserta el segundo numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void secondButtonPressed() {
        respuestaUsuario += "2";
        block2.interactable = false;
    }

    // Método que inserta el tercer numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void thirdButtonPressed() {
        respuestaUsuario += "3";
        block3.interactable = false;
    }

    // Método que inserta el cuarto numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void fourthButtonPressed() {
        respuestaUsuario += "4";
        block4.interactable = false;
    }

    // Método que inserta el quinto numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void fivethButtonPressed() {
        respuestaUsuario += "5";
        block5.interactable = false;
    }

    // Método que inserta el sexto numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void sixthButtonPressed() {
        respuestaUsuario += "6";
        block6.interactable = false;
    }

    // Método que inserta el septimo numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void seventhButtonPressed() {
        respuestaUsuario += "7";
        block7.interactable = false;
    }

    // Método que inserta el octavo numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void eightButtonPressed() {
        respuestaUsuario += "8";
        block8.interactable = false;
    }

    // Método que inserta el noveno numero seleccionado en el string de respuestaUsuario y hace que el botón no sea interactivo
    public void ninethButonPressed() {
        respuestaUsuario += "9";
        block9.interactable = false;
    }

    // Método que determina si se han desplegado todas las palabras del bloque de estimulos; si es cierto despliega los botones con las palabras
    // y desbloquea los botones con numero para que sean presionables, si es falso muestra el siguiente estimulo y programa con Invoke
    // la operación matemática que lo reemplaza
    public void showStimuli(string[] word) {
        if (indexWord >= word.Length) {
            stimuli.text = "";
            // This drops any pending Invoke before the answer buttons are shown. indexWord is
            // reset here so the next round starts at its first stimulus.
            CancelInvoke();
            indexWord = 0;
            placeBlockWords();
            // blockButtonsForTest(false) disables continueButton, so the next line must come after
            // it to let the user finish the round.
            blockButtonsForTest(false);
            continueButton.interactable = true;
            return;
        }
        // This reads the same array that triggerStimuier passed in as word.
        stimuli.text = diccionarioDeestimulos[stimuliGroup][indexWord];
        // Each stimulus stays for 3 s before an operation replaces it. Pressing correct or wrong
        // schedules the next stimulus 1 s later. The cycle ends when indexWord reaches the group
        // length.
        Invoke("hideStimuli", 3f);
        indexWord++;
    }

    // Método que reemplaza el estimulo por una operación matemática aleatoria y habilita los botones de correcto e incorrecto

    public void hideStimuli() {
        // The index is kept so correctAnswer and wrongAnswer can tell whether the shown statement
        // was true.
        selectorOperacionMatematicas = Random.Range(0, operacionesMatematicas.Count);
        correctButton.interactable = true;
        wrongButton.interactable = true;
        stimuli.text = operacionesMatematicas[selectorOperacionMatematicas];
    }

    // Método que despliega las palabras correctas y las erroneas en los botones

    private void placeBlockWords() {
        print("Bien " + bloquesCorrectos + " Mal " + bloquesErroneos);
        // Correct words are placed before fillers. A filler written to the same button would
        // overwrite a stimulus.
        placeCorrectWords();
        placeIncorrectWords();
    }

    // Método que despliega las palabras correctas en los botones con letras que fueron previamente vaciados en el método clearButtons, en las posiciones indicadas por los digitos de bloquesCorrectos
    private void placeCorrectWords() {
        // Digit position i places stimulus i of the current group. For digits [3,9,1,7], stimulus
        // 0 goes on button 3 and stimulus 2 on button 1. Groups must have at least as many entries
        // as digits.
        int[] digits = GetDigits(bloquesCorrectos);
        for (int i = 0; i < digits.Length; i++) {
            switch (digits[i]) {
                case 1: blockText1.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 2: blockText2.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 3: blockText3.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 4: blockText4.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 5: blockText5.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 6: blockText6.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 7: blockText7.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 8: blockText8.text = diccionarioDeestimulos[stimuliGroup][i]; break;
                case 9: blockText9.text = diccionarioDeestimulos[stimuliGroup][i]; break;
            }
        }
    }
    // Método que despliega palabras de relleno sin repetir en los botones con letras que fueron previamente vaciados en el método clearButtons, en las posiciones indicadas por los digitos de bloquesErroneos
    private void placeIncorrectWords() {
        List<int> wordPicked = new List<int>() { };
        // wordPicked collects the filler indices already used in this round and is passed with
        // each request for a new one.
        int[] digits = GetDigits(bloquesErroneos);
        for (int i = 0; i < digits.Length; i++) {
            int randomWord = olg.getPredefinedRandomNoRepeatNumbers(0, diccionarioPalabrasBasura.Count, wordPicked);
            wordPicked.Add(randomWord);
            switch (digits[i]) {
                case 1: blockText1.text = diccionarioPalabrasBasura[randomWord]; break;
                case 2: blockText2.text = diccionarioPalabrasBasura[randomWord]; break;
                case 3: blockText3.text = diccionarioPalabrasBasura[randomWord]; break;
                case 4: blockText4.text = diccionarioPalabrasBasura[randomWord]; break;
                case 5: blockText5.text = diccionarioPalabrasBasura[randomWord]; break;
                case 6: blockText6.text = diccionarioPalabrasBasura[randomWord]; break;
                case 7: blockText7.text = diccionarioPalabrasBasura[randomWord]; break;
                case 8: blockText8.text = diccionarioPalabrasBasura[randomWord]; break;
                case 9: blockText9.text = diccionarioPalabrasBasura[randomWord]; break;
            }
        }
    }
    // Método que descompone un numero en sus digitos y los retorna en un arreglo

    public int[] GetDigits(int number) {
        string digitS = number.ToString();
        int[] digits = new int[digitS.Length];
        for (int i = 0; i < digits.Length; i++) {
            digits[i] = int.Parse(digitS[i].ToString());
        }
        return digits;
    }

    // Método que bloquea o desbloquea los botones que poseen los botones de número para evitar que el paciente pueda intervenir durante el ciclo del despliegue de información
    private void blockButtonsForTest(bool blocked) {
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

    // Método que agrega las palabras y letras de relleno con las cuales va a jugar el experimento

    private void populatePalabrasBasura() {

        // Fillers are drawn from the whole list, words and single letters alike, five per round.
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
    /// Every group has exactly four entries. That length sets the number of stimulus and operation
    /// cycles per round and the number of digits placed.
    /// </summary>
    private void populateestimulos() {
        string[] tiempo = { "Tormenta", "Conceptual", "Señal", "Aéreo" };
        string[] t1 = { "T", "R", "Z", "N" };

        string[] m_A = { "Unidad", "Perplejo", "Ostra", "Pandemia"};
        string[] m_A1 = { "Temperatura", "Osciloscopio", "Agua", "Bengala"};

        string[] m_B = { "Cuestionario", "Politica", "Tenaz", "Romance"};
        string[] m_B1 = { "A", "X", "Z", "H"};
        
        string[] m_C = { "Perseverar", "Barca", "Naranja", "Técnica"};
        string[] m_C1 = { "U", "V", "M", "T"};
        
        string[] m_D = { "Frontera", "Paraguas", "Himno", "Programar"};
        string[] m_D1 = { "Billetera", "Reporte", "Audífono", "Investigar"};
        
        string[] m_E = { "Trompeta", "Elegancia", "estimulo", "Lentes"};
        string[] m_E1 = { "O", "H", "N", "X"};
        
        string[] m_F = { "Trampa", "Basico", "Hormona", "Pared"};
        string[] m_F1 = { "T", "N", "Z", "R"};
        
        string[] m_G = { "Amor", "Lienzo", "Coro", "Coco"};
        string[] m_G1 = { "L", "R", "N", "H"};
        
        string[] m_H = { "Zanahoria", "Transistor", "Candelabro", "Rueda"};
        string[] m_H1 = { "X", "M", "O", "U"};
        
        string[] m_J = { "Mango", "Pedernal", "Pantano", "Cielo"};
        string[] m_J1 = { "A", "X", "R", "M"};
        
        string[] m_K = { "Deseo", "Examen", "Cristal", "Papaya"};
        string[] m_K1 = { "I", "V", "T", "U"};
        
        string[] m_P = { "Imperio", "Observar", "Fraude", "Templo"};
        string[] m_P1 = { "V", "R", "Z", "O"};
        
        string[] m_Q = { "Bandera", "Visión", "Comprimir", "Guerra"};
        string[] m_Q1 = { "H", "M", "R", "I"};
        
        string[] m_R = { "Hegemonía", "Constitución", "Penetrar", "Nódulo"};
        string[] m_R1 = { "V", "R", "A", "T"};
        
        string[] m_S1 = { "I", "X", "T", "H"};
        
        string[] m_W = { "Posible", "Banano", "Trofeo", "Tangente"};

        // Groups are picked at random from this list, so their order does not affect which one is
        // shown.
        diccionarioDeestimulos.Add(tiempo);
        diccionarioDeestimulos.Add(t1);
        diccionarioDeestimulos.Add(m_A);
        diccionarioDeestimulos.Add(m_A1);
        diccionarioDeestimulos.Add(m_B);
        diccionarioDeestimulos.Add(m_B1);
        diccionarioDeestimulos.Add(m_C);
        diccionarioDeestimulos.Add(m_C1);
        diccionarioDeestimulos.Add(m_D);
        diccionarioDeestimulos.Add(m_D1);
        diccionarioDeestimulos.Add(m_E);
        diccionarioDeestimulos.Add(m_E1);
        diccionarioDeestimulos.Add(m_F);
        diccionarioDeestimulos.Add(m_F1);
        diccionarioDeestimulos.Add(m_G1);
        diccionarioDeestimulos.Add(m_G);
        diccionarioDeestimulos.Add(m_H);
        diccionarioDeestimulos.Add(m_H1);
        diccionarioDeestimulos.Add(m_J1);
        diccionarioDeestimulos.Add(m_J);
        diccionarioDeestimulos.Add(m_K);
        diccionarioDeestimulos.Add(m_K1);
        diccionarioDeestimulos.Add(m_P);
        diccionarioDeestimulos.Add(m_P1);
        diccionarioDeestimulos.Add(m_Q);
        diccionarioDeestimulos.Add(m_Q1);
        diccionarioDeestimulos.Add(m_R);
        diccionarioDeestimulos.Add(m_R1);
        diccionarioDeestimulos.Add(m_S1);
        diccionarioDeestimulos.Add(m_W);
    }

    public void populateOperacionesMatematicas()
    {
        operacionesMatematicas.Add("7-2+6-1 = 10");
        operacionesMatematicas.Add("12-1-1-5+7 = 12");
        operacionesMatematicas.Add("17+15-2 = 30");
        operacionesMatematicas.Add("96-48+24+6+12+4+2 = 96");
        operacionesMatematicas.Add("54.2+80.8+79.2+3.4-15.6 = 202");
        operacionesMatematicas.Add("2*5*8+3-20 = 63");
        operacionesMatematicas.Add("(1/2)+(1/2)*(2*2) = 2.5");
        operacionesMatematicas.Add("60+32+(90/2)+(50*2) = 237");
        operacionesMatematicas.Add("2*3*4*5*6-7+8 = 721");
        operacionesMatematicas.Add("2x+4-7 = 4x-9 | ¿x=3?");
        operacionesMatematicas.Add("1+5+8-2 = 3");
        operacionesMatematicas.Add("4-7+2 = 13");
        operacionesMatematicas.Add("33-55+66 = 77");
        operacionesMatematicas.Add("122+59+31 = 203");
        operacionesMatematicas.Add("533+127+98-498 = 122");
        operacionesMatematicas.Add("12+23+23 < 35");
        operacionesMatematicas.Add("(69/3)*(2+14) = 74");
        operacionesMatematicas.Add("(74/2)*(25+13) = 398");
        operacionesMatematicas.Add("(9*9)/3 < 26");
        operacionesMatematicas.Add("x-1+1*5 = 10 | ¿x=-2?");
    }

    // Método que, mientras testFlag sea true, revisa si se presiona la barra espaciadora y, si continueButton es interactivo, lanza el método continuar
    private void Update() {
        if (testFlag && Input.GetKeyDown(KeyCode.Space)) {
            if (continueButton.interactable) {
                continuar();
            }
        }
    }
}

/// <summary>
/// This class holds one round's index, the user's digit sequence, the correct digit sequence and
/// the "N de 4" operations tally.
/// </summary>
public class OperationSpanScore {
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string matematicas;

    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public string Matematicas { get => matematicas; set => matematicas = value; }
}
