/*
 * Runs a two-phase word-association memory test. Phase 1 shows twenty French–Spanish mnemonic
 * cards in random order. Phase 2 asks for the Spanish meaning of each French word in a new random
 * order and collects the typed answers. Start builds the state. Then continuar, from the button or
 * Space, starts a repeating showFase tick every 8 seconds. The tick that runs past the last card
 * stops the timer and waits for a second continuar. In phase 2 each tick saves the previous
 * answer; the last tick hands the rows to a results prefab and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LinkWordDemostration : MonoBehaviour
{
    /// <summary>
    /// Cantidad de repeticiones para el test. Preestablecida a 20 en la variable "repeticiones".
    /// </summary>
    public readonly int REPETICIONES = 20;
    private string experimentName = "Link Word Demonstration";
    public GameObject keyBoard;
    private GameObject keyBoardInstance;
    private List<InputField> inputs;
    private string preRespuestaUsuario = "";
    public InputField responses;
    public Text stimuli;
    public Button continueButton;
    public Text info;
    /// <summary>
    /// fase1, fase2 and respuestas are parallel: index i in each refers to the same word, which is
    /// how showFase pairs a question with its answer and its original card.
    /// </summary>
    private List<string> fase1, fase2, respuestas;
    private OperacionesLogicasGenerales olg;
    /// <summary>
    /// Indices already drawn in the current phase; it is cleared between phases so phase 2 can draw
    /// all twenty again.
    /// </summary>
    private List<int> anterioresNumeros;
    /// <summary>
    /// indice counts ticks in the current phase; fase is 1 or 2.
    /// </summary>
    private int indice, fase;
    private string respuestaCorrecta, respuestaUsuario, estimuloOriginal;
    private int chrono;
    private List<LinkWordDemostrationScore> score;
    private LinkWordDemostrationScore meScore;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    //El prefab que me instanciara las escalas al final del test
    public GameObject experimentScores;

    //Prefab del popup
    public GameObject popUpPause;
    //Este flag hara que yo pueda hacer invocaciones (por asi decirlo)
    public bool testFlag;

    // Start is called before the first frame update
    void Start()
    {
        NewLinkWordDemostration();
        SessionToken.experiment = experimentName;
    }
    public void NewLinkWordDemostration()
    {
        fase1 = new List<string>();
        fase2 = new List<string>();
        respuestas = new List<string>();
        anterioresNumeros = new List<int>();
        populateLists();

        //Hacemos la actividad en dos fases
        fase = 1;

        info.text = "Presione continuar para iniciar.";
        olg = new OperacionesLogicasGenerales();
        score = new List<LinkWordDemostrationScore>();
        renderScore = new List<string[]>();
        inputs = new List<InputField>();
        renderHeader = new List<string>();

        // The on-screen keyboard writes into the responses field only, and stays blocked until
        // phase 2 begins.
        inputs.Add(responses);

        //Esto me crea un teclado numerico
        keyBoardInstance = Instantiate(keyBoard, gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, true, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);
        indice = 0;
        // Starting at 8 makes the countdown show 7 down to 0, one full cycle per 8-second tick.
        chrono = 8;
        testFlag = true;
        respuestaUsuario = "";
        respuestaCorrecta = "";
    }

    public void continuar()
    {
        // The first tick comes 3 s after the press, then one every 8 s. In phase 1, ticks 0–19 (at
        // 3 s, 11 s, … 155 s) show cards, and tick 20 at 163 s ends the phase.
        InvokeRepeating("showFase", 3f, 8);
        // Disabling the button also stops Update from calling this again with Space, so only one
        // repeating tick runs at a time.
        continueButton.GetComponent<Button>().interactable = false;
        info.text = "Observe atentamente";
        if (fase==2)
        {
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
        }
    }

    private void showFase()
    {
        if (fase == 1)
        {
            // This branch does not increment indice, so phase 2 starts from 0.
            if (indice >= fase1.Count)
            {
                indice = 0;
                anterioresNumeros.Clear();
                // CancelInvoke stops the repeating showFase, so phase 2 waits for the user to
                // press continue again.
                CancelInvoke();
                stimuli.text = "";
                fase = 2;
                continueButton.GetComponent<Button>().interactable = true;
                info.text = "Indique segun la pregunta.";
                return;
            }
            // The drawn index is recorded right after, so the next draw in this phase receives
            // every index shown so far.
            int aux = olg.getPredefinedRandomNoRepeatNumbers(0, fase1.Count, anterioresNumeros);
            print(aux);
            anterioresNumeros.Add(aux);
            stimuli.text = fase1[aux];
        }
        else if (fase==2)
        {
            //Primero salianteamos las respuestas del arreglo score, para evitar el "error de que no haya nada" (es un hack :( )
            
            //Aqui asimilamos todo el codigo, teniendo en cuenta que "indice" comienza en 0
            if (indice !=0)
            {
                // No submit step exists: whatever is in the field when the 8-second tick fires
                // counts as the answer, even if it is empty.
                respuestaUsuario = responses.text;

                meScore = new LinkWordDemostrationScore();
                meScore.Indice = indice;
                meScore.RespuestaUsuario = respuestaUsuario;
                meScore.RespuestaCorrecta = respuestaCorrecta;
                meScore.EstimuloOriginal = estimuloOriginal;
                score.Add(meScore);
            }
            if (indice == 0)
            {
                // The countdown starts on the first question tick and repeats every second, kept
                // in step with the 8-second showFase ticks.
                InvokeRepeating("chronometer", 0f, 1);
            }

            // This is reached on the tick after the twentieth question, after that question's
            // answer has been stored above.
            if (indice>= fase2.Count)
            {

                // CancelInvoke stops both showFase and the chronometer.
                CancelInvoke();
                print("Terminamos!");
                print("");
                for (int i=0; i< score.Count; i++)
                {
                    string[] temp = new string[5];
                    temp[0]= score[i].Indice.ToString();
                    // The answer is upper-cased because every stored correct answer is upper case.
                    // For example, "gato" becomes "GATO", which equals "GATO", so column 4 reads
                    // "True".
                    temp[1] = score[i].RespuestaUsuario.ToUpper();
                    temp[2] = score[i].RespuestaCorrecta;
                    temp[3] = score[i].EstimuloOriginal;
                    // This is an exact string comparison, so extra spaces or accents typed
                    // differently give "False".
                    temp[4] = temp[1].Equals(temp[2]).ToString();
                    renderScore.Add(temp);
                }
                renderHeader.Add("Índice");
                renderHeader.Add("Respuesta usuario");
                renderHeader.Add("Respuesta sugerida");
                renderHeader.Add("Muestra");
                GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
                scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, fase2.Count);
                closeNowLinkWordDemostration();
                return;
            }

            int aleatorio2 = olg.getPredefinedRandomNoRepeatNumbers(0, fase2.Count, anterioresNumeros);

            anterioresNumeros.Add(aleatorio2);

            // Clearing the field before showing the next question makes sure the next tick reads
            // only text typed for this question.
            preRespuestaUsuario = "";
            respuestaUsuario = "";
            responses.text = "";
            stimuli.text = fase2[aleatorio2];
            respuestaCorrecta = respuestas[aleatorio2];
            print(respuestaCorrecta);
            preRespuestaUsuario = respuestaCorrecta;
            // The index drawn for the question is reused to read the matching card from fase1,
            // which depends on the three lists being in the same order.
            estimuloOriginal = fase1[aleatorio2];
        }
        indice++;
    }

    //Este metodo me instancia un prefab llamado popUpPause, el cual me crea una pequena ventana
    //donde me ponemos el nombre del experimento en juego y el me crea los botones necesarios para
    //continuar o salirse del experimento
    public void pauseExperiment()
    {
        // The pause pop-up is parented under the object tagged TestParent. Its message is the
        // experiment name placed between two shared text parts, and this object is passed along
        // with it.
        GameObject auxpop = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        auxpop.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }


    public void closeNowLinkWordDemostration()
    {
        Destroy(gameObject);
    }

    private void chronometer()
    {
        // When the count reaches 0 it goes back to 8 and is immediately decremented, so the
        // display runs 7, 6, … 0, 7 in an 8-second cycle.
        if (chrono == 0)
        {
            chrono = 8;
        }
        chrono--;
        info.text = chrono + " segundos para responder";
    }

    // Update is called once per frame
    void Update()
    {
        // Space starts a phase only while the continue button is enabled, just as clicking it
        // would.
        if (testFlag && Input.GetKeyDown(KeyCode.Space) && continueButton.GetComponent<Button>().interactable)
        {
            continuar();
        }
    }

    /// <summary>
    /// Each list gets twenty entries in the same order: fase1 holds study cards, fase2 the question
    /// for the same word and respuestas its expected upper-case answer. Adding, removing or
    /// reordering in one list without the others breaks answer checking.
    /// </summary>
    private void populateLists()
    {
        //Renglon 1
        fase1.Add("HORA en Frances se dice HEURE y se pronuncia [eR] " + "\r\n" + " " + "\r\n" + "Imagine que el HÉROE pasa a cierta HORA por su casa");
        fase1.Add("VIDRIO en francés se dice VERRE [VIR] " + "\r\n" + " " + "\r\n" + "Imagine que olvido ABRIR la ventana de VIDRIO");
        fase1.Add("ROJO en francés es ROUGE y se pronuncia [RUJ] " + "\r\n" + " " + "\r\n" + "Imagine que el león RUGE ante el sol ROJIZO");
        fase1.Add("OCHO en francés es HUIT y se pronuncia [UIT] " + "\r\n" + " " + "\r\n" + "Imagine que ha publicado OCHO TWITTS");
        fase1.Add("TIEMPO en francés se dice TEMPS y se pronuncia [TOn] " + "\r\n" + " " + "\r\n" + "Imagine que su TONO de celular hace TIEMPO no lo cambia");

        //Renglon 2
        fase1.Add("En francés DOS es DEUX y se pronuncia [Dih]" + "\r\n" + " " + "\r\n" + " Imagine que le DI DOS Manzanas Rojas");
        fase1.Add("En francés MAÑANA es MATIN y se pronuncia [MAteh] "+ "\r\n"+ " "+"\r\n"+" Imagine que MAÑANA hay función de Cine MATINAL");
        fase1.Add("En francés GATO es CHAT y se pronuncia [SHaT] "+ "\r\n"+ " "+"\r\n"+ " Imagine que en su Chat le han mandado un gracioso Emoji de un Gato");
        fase1.Add("En francés PANTALÓN es PANTALONS y Se pronuncia[PANTALOh] "+ "\r\n"+ " "+"\r\n"+ " Imagine un simple PANTALÓN :D");
        fase1.Add("Seis en francés se dice SIX y se pronuncia [Siz] "+ "\r\n"+ " "+"\r\n"+ " Imagine un CISNE con SEIS pequeñas crias");

        //Renglon 3
        fase1.Add("En francés GRIS es igual que en español, pero se pronuncia [GRi] "+ "\r\n"+ " "+"\r\n"+" Imagine que ve los clásicos cuentos de los Hermanos GRImm en un viejo televisor de escala GRIS");
        fase1.Add("CINCO en francés es CINQ y se pronuncia [SinK] " + "\r\n" + " CINCO cucharaditas del compuesto contienen suficiente ZINC");
        fase1.Add("En francés PUERTA es PORTE y se pronuncia [PuRTe] " + "\r\n" + " " + "\r\n" + " La PUERTA de su cocina ha quedado abierta y deja salir ese delicioso aroma de PURE");
        fase1.Add("PEZ en francés es POISSON [PuZZoh] " + "\r\n" + " " + "\r\n" + " Ese PEZ parece feliz en esa POSICIÓN");
        fase1.Add("En francés RELOJ es PENDULE y se pronuncia [PonDuhl] " + "\r\n" + " " + "\r\n" + " Alguien le dice: 'PON DULce en tu bebida cuando en tu RELOJ sean más de las cinco de la tarde'");

        //Renglon 4
        fase1.Add("SOMBRERO en francés es CHAPEAU y se pronuncia [SHAPOH] " + "\r\n" + "\r\n" + " Debe utilizar SHAMPOO y cuidar su cuero cabelludo con SOMBRERO");
        fase1.Add("En francés TAPETE es TAPIS y se pronuncia [TAPiH] " + "\r\n" + " " + "\r\n" + " Imagine que su papel TAPIZ es similar al diseño de su TAPETE");
        fase1.Add("El color BLANCO en francés es BLANC y se pronuncia [BLOn] " + "\r\n" + " " + "\r\n" + " Hay un BLOque de delicioso chocolate BLANCO en la mesa");
        fase1.Add("PROPINA en francés es POURBOIRE y se pronuncia [PuRBWAR] " + "\r\n" + " " + "\r\n" + " POR FAVOR reciba esta PROPINA de mi parte por su buen servicio");
        fase1.Add("En francés AMARILLO es JAUNE y se pronuncia [JUhN] " + "\r\n" + " " + "\r\n" + " En mi ciudad los girasoles AMARILLOS suelen crecer en JUNIO");

        //Renglon 1
        fase2.Add("¿En español HEURE es?");
        fase2.Add("¿En español VERRE es?");
        fase2.Add("¿ROUGUE en español es?");
        fase2.Add("¿En español HUIT es?");
        fase2.Add("¿TEMPS en español es?");

        //Renglon 2
        fase2.Add("¿DEUX en español es?");
        fase2.Add("¿En español MATIN es?");
        fase2.Add("¿CHAT en español que es?");
        fase2.Add("¿En español PANTALONS es?");
        fase2.Add("¿SIX en español es?");

        //Renglon 3
        fase2.Add("¿GRIS en español es?");
        fase2.Add("¿En español CINQ es?");
        fase2.Add("¿PORTE en español es?");
        fase2.Add("¿En español POISSON es?");
        fase2.Add("¿PENDULE en español es?");

        //Renglon 4
        fase2.Add("¿En español CHAPEAU es?");
        fase2.Add("¿TAPIS en español es?");
        fase2.Add("¿BLANC en español es?");
        fase2.Add("¿En español POURBOIRE es?");
        fase2.Add("¿En español JAUNE es?");


        //Respuestas
        //Renglon 1
        respuestas.Add("HORA");
        respuestas.Add("VIDRIO");
        respuestas.Add("ROJO");
        respuestas.Add("OCHO");
        respuestas.Add("TIEMPO");

        //Renglon 2
        respuestas.Add("DOS");
        respuestas.Add("MAÑANA");
        respuestas.Add("GATO");
        respuestas.Add("PANTALON");
        respuestas.Add("SEIS");

        //Renglon 3
        respuestas.Add("GRIS");
        respuestas.Add("CINCO");
        respuestas.Add("PUERTA");
        respuestas.Add("PEZ");
        respuestas.Add("RELOJ");

        //Renglon 4
        respuestas.Add("SOMBRERO");
        respuestas.Add("TAPETE");
        respuestas.Add("BLANCO");
        respuestas.Add("PROPINA");
        respuestas.Add("AMARILLO");
    }
}

/// <summary>
/// Holds one answered phase-2 trial: its 1-based row number, the raw typed text, the expected
/// answer and the original study card.
/// </summary>
public class LinkWordDemostrationScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string estimuloOriginal;


    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public string EstimuloOriginal { get => estimuloOriginal; set => estimuloOriginal = value; }
}
