/*
 * Runs a same-or-different test on two clips, played one second apart: voces[0] (played by playDa)
 * and voces[1] (played by playGa). continuar records the previous answer, picks whether the pair
 * matches and in which order, and starts playback through playGaDa. Answering with mismo or
 * diferente calls continuar again, so each answer starts the next trial. ordenSoundIndex carries
 * the choice from continuar to playSound, which also lets repeatPressed replay the same pair once
 * per trial. After twenty recorded answers the rows go to a ResultsManager prefab and this object
 * is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CategoricalPerception_Discrimination : MonoBehaviour{

    public Text stimuli;
    public Button continueButton;
    public Button mismoButton;
    public Button diferenteButton;
    public Button repeatButton;

    public readonly int REPETICIONES = 20;
    private string experimentName = "Categorical Perception-Discrimination";

    private int indice;

    private List<CategoricalPerception_DiscriminationScore> score;
    CategoricalPerception_DiscriminationScore meScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public GameObject experimentScores;
    public GameObject popUpPause;

    public bool testFlag;
    private string diccionario = "123456789";
    private string selectedItem;
    private string stimuliConstruct;
    OperacionesLogicasGenerales olg;

    private bool igualesSonidos;
    /// <summary>
    /// 0 and 1 are matching pairs (0 plays voces[0] twice, 1 plays voces[1] twice). 2 and 3 are
    /// differing pairs (2 plays voces[0] then voces[1], 3 the reverse).
    /// </summary>
    private int ordenSoundIndex;
    private string idiomaVoz;
    public List<AudioSource> voces;

    string respuestaUsuario;
    string respuestaCorrecta;
    
    string tipoestimulo;
    private int longInt;

    void Start(){
        newCategoricalPerception_Discrimination();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Disables the answer and repeat buttons and leaves continue as it is; its first press starts
    /// trial one.
    /// </summary>
    public void newCategoricalPerception_Discrimination(){
        
        selectedItem = "";
        stimuliConstruct = "";
        olg = new OperacionesLogicasGenerales();

        score = new List<CategoricalPerception_DiscriminationScore>();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();

        indice = 0;
        testFlag = true;
        longInt = 7;
        repeatButton.interactable = false;
        mismoButton.interactable = false;
        diferenteButton.interactable = false;
    }

    /// <summary>
    /// Random.value &gt; 0.5 picks a matching pair about half the time. A matching pair keeps
    /// ordenSoundIndex from Random.Range(0, 2), so 0 or 1; a differing pair redraws it with
    /// Random.Range(2, 4), so 2 or 3. Calls 2 to 21 record trials 1 to 20, and the 21st pushes
    /// indice past REPETICIONES and shows the results.
    /// </summary>
    public void continuar(){
        repeatButton.interactable = true;
        continueButton.interactable = false;

        print("Here we go");
        if (indice != 0)
        {
            meScore = new CategoricalPerception_DiscriminationScore();
            meScore.Indice = indice;
            meScore.RespuestaUsuario = respuestaUsuario;
            meScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(meScore);
        }

        ordenSoundIndex = Random.Range(0, 2);

        igualesSonidos = false;
        if (Random.value > 0.5f)
        {
            igualesSonidos = true;
        }

        respuestaCorrecta = "MISMO";
        if(!igualesSonidos){
            respuestaCorrecta = "DIFERENTE";
            ordenSoundIndex = Random.Range(2, 4);
        }
        
        playGaDa();

        indice++;
        if (indice > REPETICIONES){
            print("Terminamos!");
            print("");
            for (int i = 0; i < score.Count; i++){
                // The fourth column becomes "True" only when the user's string equals the correct
                // one, both being "MISMO" or "DIFERENTE".
                string[] temp = { score[i].Indice + "", score[i].RespuestaUsuario, score[i].RespuestaCorrecta, "False" };
                if (temp[1].Equals(temp[2])){
                    temp[3] = "True";
                }
                renderScore.Add(temp);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");

            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowCategoricalPerception_Discrimination();
        }
    }

    public void closeNowCategoricalPerception_Discrimination(){
        Destroy(gameObject);
    }

    /// <summary>
    /// Closes both answer buttons so only one answer counts per trial, then starts the next trial
    /// at once.
    /// </summary>
    public void mismoPressed(){
        respuestaUsuario = "MISMO";
        diferenteButton.interactable = false;
        mismoButton.interactable = false;
        continuar();
    }

    public void diferentePressed(){
        respuestaUsuario = "DIFERENTE";
        diferenteButton.interactable = false;
        mismoButton.interactable = false;
        continuar();
    }

    /// <summary>
    /// Replays the current pair with the same ordenSoundIndex. The button reopens only when
    /// continuar runs for the next trial.
    /// </summary>
    public void repeatPressed()
    {
        repeatButton.interactable = false;
        playGaDa();
    }

    /// <summary>
    /// Waits 1 s before the first sound.
    /// </summary>
    public void playGaDa(){
        Invoke("playSound",1f);
    }

    /// <summary>
    /// The first sound plays at once and the second 1 s later. enableButtons uses the same 1 s
    /// delay, so answers open as the second sound starts.
    /// </summary>
    private void playSound(){
        if (ordenSoundIndex == 2){
            Invoke("playDa", 0f);
            Invoke("playGa", 1f);
        }

        if (ordenSoundIndex == 3){
            voces[1].Play();
            Invoke("playGa", 0f);
            Invoke("playDa", 1f);
        }

        if (ordenSoundIndex == 0){
            Invoke("playDa", 0f);
            Invoke("playDa", 1f);
        }

        if (ordenSoundIndex == 1){
            voces[1].Play();
            Invoke("playGa", 0f);
            Invoke("playGa", 1f);
        }

        Invoke("enableButtons", 1f);
    }

    //Se responde despues de escuchar el segundo sonido
    private void enableButtons(){
        mismoButton.interactable = true;
        diferenteButton.interactable = true;
    }

    private void playGa(){
        voces[1].Play();
    }

    private void playDa(){
        voces[0].Play();
    }

    public void pauseExperiment(){
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }
    
    private void showNumber(){

        if (stimuliConstruct.Length == 7)
        {
            CancelInvoke();
            stimuli.text = "";
            print(stimuliConstruct);
            respuestaCorrecta = stimuliConstruct;
            stimuliConstruct = "";

            tipoestimulo = "LETRAS";
            continueButton.interactable = true;
        }
        else{
            print("Printed");
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
            stimuli.text = selectedItem;
        }
    }

    private void constructTheStimuli()
    {
        for(int i = 0; i < 7; i++){
            selectedItem = olg.getPredefinedNoRepeatRandom(diccionario, stimuliConstruct);
            stimuliConstruct += selectedItem;
        }
        InvokeRepeating("sayNumber", 1f, 1f);
    }

    private void speechNow(int indexVoice)
    {
        voces[indexVoice].Play();
    }

    /// <summary>
    /// Space continues, C answers mismo, M answers diferente and R repeats, each only while its
    /// button is interactable.
    /// </summary>
    private void Update(){

        if (testFlag)
        {
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuar();
            }
            if (Input.GetKeyDown(KeyCode.C) && mismoButton.interactable)
            {
                mismoPressed();
            }
            if (Input.GetKeyDown(KeyCode.M) && diferenteButton.interactable)
            {
                diferentePressed();
            }

            if (Input.GetKeyDown(KeyCode.R) && repeatButton.interactable)
            {
                repeatPressed();
            }
        }
    }
}
