/*
 * Runs a rapid letter-stream test. Each trial flashes 16 different consonants one at a time, then
 * asks whether J, K, both or neither appeared. continuarButton drives the trial loop: it starts
 * the timed showLetter sequence and scores the trial that just ended. After the twentieth trial it
 * builds the results table, hands it to a ResultsManager prefab and destroys this object.
 * stimulConstruct collects the letters shown and respUsuario collects the answers from the J, K
 * and none buttons or their keys; both are reset between trials. Within a trial, button
 * interactability acts as the state machine: answer buttons open only after the sequence ends, and
 * continue opens only after an answer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AttentionalBlink : MonoBehaviour{

    private int aciertos;
    private int fallas;
    /// <summary>
    /// Pool of 21 consonants. Every letter except J and K appears twice, so on any draw a given
    /// target comes up with probability 1/40 and any other letter with 2/40.
    /// </summary>
    private string diccionario = "BBCCDDFFGGHHJKLLMMNNPPQQRRSSTTVVWWXXYYZZ";
    private int indice;
    private int blocks;
    /// <summary>
    /// Letters shown in the current trial, in order. obtenerProximaLetra uses it to avoid repeats
    /// and validarRespuesta uses it to derive the correct answer.
    /// </summary>
    private string stimulConstruct = "";
    private double stimulTime;
    private double testTime;
    private string respUsuario;
    private bool testFlag;
    /// <summary>
    /// Letters still to show in the current sequence. showLetter counts it down from 16 and sets it
    /// back to 16 when it reaches zero.
    /// </summary>
    private int maxLenght;
    private string experimentName = "Attentional Blink";
    public readonly int REPETICIONES = 20;

    private List<AttentionalScore> score;
    AttentionalScore atScore;

    private List<string> renderHeader;
    private List<string[]> renderScore;

    public Text stimul;
    public Text info;
    public Text indexText;

    public Button jButton;
    public Button kButton;
    public Button noneButton;
    public Button continueButton;
    public Button pauseButton;

    public GameObject experimentScores;
    public GameObject popUpPause;

    void Start(){
        newAttentionalBlink();
    }

    /// <summary>
    /// Resets counters, lists and texts for a fresh session. It leaves continue enabled and the
    /// answer buttons disabled, so the first press of continue starts trial one.
    /// </summary>
    public void newAttentionalBlink(){
        aciertos = 0;
        fallas = 0;
        stimulTime = 0;
        testTime = 0;

        indice = 0;
        blocks = 0;
        maxLenght = 16;
        testFlag = true;
        respUsuario = "";

        score = new List<AttentionalScore>();
        atScore = new AttentionalScore();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();

        stimul.text = "";
        info.text = "En caso de que aparezca la letra \"J\" o \"K\" presione el respectivo botón. Si aparecen ambos, presione ambos botones, uno después del otro, o las teclas apropiadas."+
        "Si no apareció ninguno de ellos, presione el boton marcado con \"Ninguno\"o la tecla correspondiente.";

        blockButtonsForTest(true);
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Passing true disables the three answer buttons and enables continue; false does the reverse.
    /// </summary>
    private void blockButtonsForTest(bool blocked){
        jButton.interactable = !blocked;
        kButton.interactable = !blocked;
        noneButton.interactable = !blocked;
        continueButton.interactable = blocked;
    }

    /// <summary>
    /// Each press ends the trial in progress and starts the next. At indice 0 nothing is scored. At
    /// indice 1 to 19 the finished trial is scored and its state reset. At indice 20 the last trial
    /// is scored and the results are shown, giving 20 stored scores with indices 1 to 20.
    /// </summary>
    public void continuarButton() {
        if (indice < REPETICIONES)
        {
            blockButtonsForTest(true);
            // The first letter appears after 0.5 s and then one every 0.3 s, until showLetter
            // cancels this after 16 letters.
            InvokeRepeating("showLetter", 0.5f, 0.3f);
            continueButton.interactable = false;
            // The reset below runs before the first letter of the new sequence, which only arrives
            // 0.5 s later, so clearing stimulConstruct here is in time.
            if (indice > 0)
            {
                validarRespuesta();
                score.Add(atScore);
                blocks = 0;
                stimulConstruct = "";
                respUsuario = "";
                atScore = new AttentionalScore();
            }
        }
        else{
            validarRespuesta();
            score.Add(atScore);
            continueButton.interactable = false;
            print("Terminamos!");
            print("");
            // Each row holds, as text, the trial index, the letter pattern, the user's answer, the
            // correct answer and the correctness flag.
            for(int i = 0; i < score.Count; i++){
                string[] array = { score[i].getIndice() + "", score[i].getPath(), score[i].getRepuestaUsuario(), score[i].getRespuestaCorrecta(), score[i].getCorrecto()+ "" };
                renderScore.Add(array);
            }
            renderHeader.Add("Índice");
            renderHeader.Add("Patrón");
            renderHeader.Add("Respuesta usuario");
            renderHeader.Add("Respuesta correcta");

            // The results object is created under the object tagged TestParent and receives rows,
            // headers and the repetition count; this test object is then destroyed.
            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowAttentionalBlink();
        }
        indice++;
        // After the increment, indice is one ahead of the trials completed, so the first press
        // shows 0/20.
        indexText.text = (indice-1) + "/" + REPETICIONES;
    }

    public void closeNowAttentionalBlink(){
        Destroy(gameObject);
    }

    /// <summary>
    /// The correct answer is "J", "K", "JK" or "Ninguna", depending on which targets occur in the
    /// shown letters. The user's answer counts as correct when it has the same length and its first
    /// character occurs in the correct answer. For example, correct "JK" and user "KJ" gives length
    /// 2 with 'K' in "JK", so true; correct "K" and user "J" gives false. An empty response fails
    /// the length test, so respUsuario[0] is never evaluated on it.
    /// </summary>
    private void validarRespuesta(){
        atScore.setIndice(indice);
        string temp = "";
        print(stimulConstruct);
        if(stimulConstruct.Contains("J")){
            temp += "J";
        }
        if (stimulConstruct.Contains("K")){
            temp += "K";
        }
        if(temp.Length == 0){
            temp = "Ninguna";
        }
        atScore.setRespuestaCorrecta(temp);
        atScore.setRespuestaUsuario (respUsuario);
        if (temp.Length == respUsuario.Length)
        {
            if (temp.Contains(respUsuario[0] + ""))
            {
                atScore.setCorrecto(true);
            }
            else
            {
                atScore.setCorrecto(false);
            }
        }
        else{
            atScore.setCorrecto(false);
        }
        atScore.setPath(stimulConstruct);
        print(atScore.getCorrecto() + " -- " + atScore.getRepuestaUsuario() + " -- " + atScore.getRespuestaCorrecta());
    }

    /// <summary>
    /// Called by InvokeRepeating. After the 16th letter it stops the repetition, opens the answer
    /// buttons (which also disables continue) and restores the counter for the next trial. It
    /// clears the display 0.3 s later, one tick's length.
    /// </summary>
    private void showLetter(){
        stimul.text = obtenerProximaLetra();
        stimulConstruct += stimul.text;
        maxLenght--;
        if (maxLenght == 0){
            CancelInvoke("showLetter");
            blockButtonsForTest(false);
            maxLenght = 16;
            Invoke("cleanStimul",0.3f);
        }
    }
    
    private void cleanStimul(){
        stimul.text = "";
    }

    /// <summary>
    /// Draws a random index over the whole pool and redraws until the letter is not yet in
    /// stimulConstruct. With 21 distinct letters and at most 15 already used, a free letter always
    /// exists, so the loop ends.
    /// </summary>
    private string obtenerProximaLetra(){
        char sendChar = diccionario[Random.Range(0, diccionario.Length)];
        while(stimulConstruct.Contains(sendChar.ToString())){
            sendChar = diccionario[Random.Range(0, diccionario.Length)];
        }
        return  sendChar.ToString();
    }

    /// <summary>
    /// The pressed button is passed in and disabled, so the same target cannot be entered twice.
    /// </summary>
    public void pressJButton(Button thisButton){
        thisButton.interactable = false;
        respUsuario += "J";
        blocks++;
        blockButtons();
    }

    public void pressKButton(Button thisButton){
        thisButton.interactable = false;
        respUsuario += "K";
        blocks++;
        blockButtons();
    }

    /// <summary>
    /// None replaces the whole response and closes all answer buttons, which enables continue.
    /// </summary>
    public void pressNoneButton(){
        respUsuario = "Ninguna";
        blockButtonsForTest(true);
    }

    /// <summary>
    /// The first target press disables None and enables continue. The second press, with blocks
    /// reaching 2, closes the remaining answer buttons too; continuarButton resets blocks for each
    /// trial.
    /// </summary>
    private void blockButtons(){
        noneButton.interactable = false;
        continueButton.interactable = true;
        if (blocks == 2)
        {
            blockButtonsForTest(true);
        }
    }

    /// <summary>
    /// Keys mirror the buttons: Space continues, C answers J, M answers K and B answers none. Each
    /// key acts only while its button is interactable, so keys follow the same gating.
    /// </summary>
    void Update(){
        if (testFlag){
            if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
            {
                continuarButton();
            }
            if (Input.GetKeyDown(KeyCode.C) && jButton.interactable)
            {
                jButton.interactable = false;
                respUsuario += "J";
                blocks++;
                blockButtons();
            }
            if (Input.GetKeyDown(KeyCode.M) && kButton.interactable)
            {
                kButton.interactable = false;
                respUsuario += "K";
                blocks++;
                blockButtons();
            }
            if (Input.GetKeyDown(KeyCode.B) && noneButton.interactable)
            {
                respUsuario = "Ninguna";
                blockButtonsForTest(true);
            }
        }
    }

    /// <summary>
    /// Opens the pause popup under the TestParent object, passing a message that contains the
    /// experiment name, along with this game object.
    /// </summary>
    public void pauseExperiment(){
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }
}
