/*
 * Runs a Brown-Peterson memory test. Each trial shows three letters to memorise, then a run of
 * distractor words the user marks as existing or not, then asks for the letters through an
 * on-screen keyboard. continuar scores the finished trial and schedules showPrincipalStimuli three
 * seconds later. That method shows the letters and starts showSecundaryStimuli every three seconds
 * until longInt words have passed. dicSelector is shared: it indexes first the letter pool and
 * then the word list, and existe and noExiste judge the word by its position. After twenty scored
 * trials the rows go to a ResultsManager prefab and this object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Brown_Peterson : MonoBehaviour{

    public GameObject keyBoard;
    private GameObject keyBoardInstance;
    private List<InputField> inputs;

    public InputField responses;
    public Text stimuli;
    public Button continueButton;

    public Button existeButton;
    public Button noExisteButton;

    public Text info;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Brown-Peterson";

    private int indice;

    private List<Brown_PetersonScores> score;
    Brown_PetersonScores meScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;
    private string diccionario;
    /// <summary>
    /// The first 30 entries are real words and the last 30 are not. existe and noExiste rely on the
    /// split at index 30, so any added word must keep that order.
    /// </summary>
    private List<string> diccionarioPalabras;
    private string selectedItem;
    private string stimuliConstruct;
    /// <summary>
    /// Index of the last item drawn, from diccionario during the letter step and from
    /// diccionarioPalabras during the word step. Each draw passes the previous value to
    /// getRandomNoRepeat.
    /// </summary>
    private int dicSelector;

    /// <summary>
    /// Words classified correctly in the current trial; it is reset at the end of continuar.
    /// </summary>
    private int numAciertos;

    OperacionesLogicasGenerales olg;

    string respuestaUsuario;
    string respuestaCorrecta;

    string tipoestimulo;
    /// <summary>
    /// Number of distractor words in the current trial, drawn in continuar.
    /// </summary>
    private int longInt;
    private int indexSecundaryStimuli;

    void Start(){
        newBrown_Peterson();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// The keyboard is created once per session with responses as its only input field. It starts
    /// blocked, so typing is possible only after the words end.
    /// </summary>
    public void newBrown_Peterson(){

        diccionarioPalabras = new List<string>();
        populateWordDictionary();
        selectedItem = "";
        stimuliConstruct = "";
        info.text = "";
        olg = new OperacionesLogicasGenerales();

        score = new List<Brown_PetersonScores>();
        renderScore = new List<string[]>();

        inputs = new List<InputField>();
        renderHeader = new List<string>();

        inputs.Add(responses);
        keyBoardInstance = Instantiate(keyBoard, this.gameObject.transform);
        keyBoardInstance.GetComponent<KeyBoard>().newKeyBoard(inputs, false, true, false);
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);

        indice = 0;
        testFlag = true;
        longInt = 7;
        indexSecundaryStimuli = 0;
        diccionario = "BCDFGHJKLMNPQRSTVWXYZ";
        blockButtonsForTest(true);
        info.text = "Memorice las letras que aparecerán una vez presione continuar";
    }

    private void populateWordDictionary(){
        diccionarioPalabras.Add("NEUTRÓN");
        diccionarioPalabras.Add("NORTE");
        diccionarioPalabras.Add("LÁPIZ");
        diccionarioPalabras.Add("ALBINISMO");
        diccionarioPalabras.Add("CORTINA");
        diccionarioPalabras.Add("RATÓN");
        diccionarioPalabras.Add("COSMOS");
        diccionarioPalabras.Add("LAGARTO");
        diccionarioPalabras.Add("TOSTADA");
        diccionarioPalabras.Add("ASTRONAUTA");
        diccionarioPalabras.Add("PASILLO");
        diccionarioPalabras.Add("CÁLIZ");
        diccionarioPalabras.Add("AMATISTA");
        diccionarioPalabras.Add("CATIÓN");
        diccionarioPalabras.Add("SOCIAL");
        diccionarioPalabras.Add("ABUNDANCIA");
        diccionarioPalabras.Add("TENDENCIA");
        diccionarioPalabras.Add("OZONO");
        diccionarioPalabras.Add("DECISIÓN");
        diccionarioPalabras.Add("ZANCUDO");
        diccionarioPalabras.Add("ABNEGADO");
        diccionarioPalabras.Add("PRÍSTINO");
        diccionarioPalabras.Add("PLAUSIBLE");
        diccionarioPalabras.Add("RECABAR");
        diccionarioPalabras.Add("DESIDIA");
        diccionarioPalabras.Add("ETIMOLOGÍA");
        diccionarioPalabras.Add("CORPULENTO");
        diccionarioPalabras.Add("OFTALMOLÓGICO");
        diccionarioPalabras.Add("RISUEÑA");
        diccionarioPalabras.Add("ESQUEMÁTICA");

        // Inexistentes
        diccionarioPalabras.Add("VENTAA");
        diccionarioPalabras.Add("PANDMIA");
        diccionarioPalabras.Add("ORADAR");
        diccionarioPalabras.Add("INFERR");
        diccionarioPalabras.Add("ESTORNDAR");
        diccionarioPalabras.Add("AARIBA");
        diccionarioPalabras.Add("LISOSOA");
        diccionarioPalabras.Add("TIGERAS");
        diccionarioPalabras.Add("APARNTAR");
        diccionarioPalabras.Add("AEROPERTO");
        diccionarioPalabras.Add("ABRECARTS");
        diccionarioPalabras.Add("HOMOGNEO");
        diccionarioPalabras.Add("POBLACON");
        diccionarioPalabras.Add("CARPINTRO");
        diccionarioPalabras.Add("CLOROFLA");
        diccionarioPalabras.Add("SOMBRLLA");
        diccionarioPalabras.Add("EMOGLOBÍNA");
        diccionarioPalabras.Add("INFRIGIR");
        diccionarioPalabras.Add("DESHAUCIADO");
        diccionarioPalabras.Add("HIGUIENE");
        diccionarioPalabras.Add("DIXLESIA");
        diccionarioPalabras.Add("EXHALAR");
        diccionarioPalabras.Add("TRASPLANTR");
        diccionarioPalabras.Add("ESÉPTICO");
        diccionarioPalabras.Add("DESICIÓN");
        diccionarioPalabras.Add("CONSCIENCIA");
        diccionarioPalabras.Add("BENEFICIENCIA");
        diccionarioPalabras.Add("EXAUSTO");
        diccionarioPalabras.Add("PREVEER");
        diccionarioPalabras.Add("URGAR");
    }

    /// <summary>
    /// On every press after the first, the finished trial's typed letters (uppercased) and word
    /// tally are stored before longInt is redrawn, so AciertosPalabras uses the word count that
    /// trial actually had. Presses 2 to 21 store trials 1 to 20; the 21st press pushes indice to 21
    /// and builds the results.
    /// </summary>
    public void continuar(){

        continueButton.interactable = false;
        keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(true);

        print("Here we go");
        if (indice != 0) {
            respuestaUsuario = responses.text.ToUpper();
            responses.text = "";

            meScore = new Brown_PetersonScores();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            meScore.AciertosPalabras = numAciertos + " de " + longInt + " Correctos";
            score.Add(meScore);
        }

        // The integer Random.Range excludes its maximum, giving 0 to 6 words. With 0, the first
        // showSecundaryStimuli call ends the word phase at once.
        longInt = Random.Range(0, 7);

        Invoke("showPrincipalStimuli", 3f);        

        indice++;
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++)
            {
                // The fifth column becomes "True" only when the typed answer exactly matches the
                // three letters, order included.
                string[] temp = { score[i].Indice + "", score[i].RespuestaUsuario, score[i].RespuestaCorrecta, score[i].AciertosPalabras , "False"};
                if (score[i].RespuestaUsuario.Equals( score[i].RespuestaCorrecta))
                {
                    temp[4] = "True";
                }
                print(temp[4]);
                renderScore.Add(temp);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");
            renderHeader.Add("Prueba de palabras");

            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowBrown_Peterson();
        }
        numAciertos = 0;
    }

    public void closeNowBrown_Peterson(){
        Destroy(gameObject);
    }

    /// <summary>
    /// Appends three letters to stimuliConstruct, which is empty at this point. Timing example:
    /// with longInt 2, words appear 3 s and 6 s after the letters and recall opens at 9 s.
    /// </summary>
    private void showPrincipalStimuli(){
        
        for (int i = 0; i < 3; i++)
        {
            dicSelector = olg.getRandomNoRepeat(0, diccionario.Length, dicSelector);
            stimuliConstruct += diccionario[dicSelector].ToString();
        }

        respuestaCorrecta = stimuliConstruct;
        stimuli.text = stimuliConstruct;

        InvokeRepeating("showSecundaryStimuli", 3f, 3f);
    }

    public void pauseExperiment()
    {
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    /// <summary>
    /// Each tick reopens existe and noExiste (disabling continue) and shows the next word in place
    /// of the letters. Once indexSecundaryStimuli reaches longInt, it closes those buttons, enables
    /// continue, unlocks the keyboard and resets the counters. CancelInvoke() with no argument then
    /// stops every pending Invoke on this component.
    /// </summary>
    private void showSecundaryStimuli(){
        blockButtonsForTest(false);
        if (indexSecundaryStimuli >= longInt)
        {
            blockButtonsForTest(true);
            keyBoardInstance.GetComponent<KeyBoard>().blockKeyboard(false);
            info.text = "Indique las 3 letras mostradas al inicio.";
            stimuli.text = "";
            stimuliConstruct = "";
            indexSecundaryStimuli = 0;
            CancelInvoke();
        }
        else
        {
            info.text = "La palabra mostrada ¿Existe? o ¿No Existe?";
            dicSelector = olg.getRandomNoRepeat(0, diccionarioPalabras.Count, dicSelector);
            stimuliConstruct = diccionarioPalabras[dicSelector];
            stimuli.text = stimuliConstruct;
            indexSecundaryStimuli++;
        }
    }

    /// <summary>
    /// Counts a hit when the word came from the first 30 entries: dicSelector 12 (AMATISTA) counts,
    /// dicSelector 45 does not. It then closes both answer buttons and continue until the next
    /// word.
    /// </summary>
    public void existe()
    {
        if (dicSelector < 30)
        {
            numAciertos++;
        }
        blockButtonsForTest(true);
        continueButton.interactable = false;
    }

    /// <summary>
    /// The reverse of existe: a hit for any index of 30 or more.
    /// </summary>
    public void noExiste()
    {
        if (dicSelector > 29)
        {
            numAciertos++;
        }
        blockButtonsForTest(true);
        continueButton.interactable = false;
    }

    /// <summary>
    /// Passing true disables existe and noExiste and enables continue; false does the reverse.
    /// </summary>
    private void blockButtonsForTest(bool blocked)
    {
        existeButton.interactable = !blocked;
        noExisteButton.interactable = !blocked;
        continueButton.interactable = blocked;
    }
    /// <summary>
    /// Space continues, C answers existe and M answers noExiste, each only while its button is
    /// interactable.
    /// </summary>
    void Update()
    {
        if(testFlag){
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
            if (Input.GetKeyDown(KeyCode.C) && existeButton.interactable)
            {
                existe();
            }
            if (Input.GetKeyDown(KeyCode.M) && noExisteButton.interactable)
            {
                noExiste();
            }
        }

    }
}
