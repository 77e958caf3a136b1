/*
 * Runs a four-phase tone audiometry test: left ear, right ear, then left and right again with a
 * masking noise in the opposite ear. Each phase steps through seven tone sources from the lowest
 * index to the highest. For each one it raises the volume step from 1 to 10 until the user answers
 * yes, and records the outcome on a 70-cell grid of 10 volume rows by 7 frequency columns. The yes
 * and no handlers advance the shared counters currentVolume, currentHz and fase, and they call
 * configuracionPrueba when a phase's last frequency has been answered. After the fourth phase, the
 * grid snapshots collected in listAudiometerResults are formatted into a results panel and this
 * object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Oscillator : MonoBehaviour 
{
    //tonos 125hz,250hz,500hz,1000hz,2000hz,4000hz,8000hz
    private string experimentName = "Audiometro";
    //Sonidos para reproducir los tonos y el enmascarado
    public AudioSource audio125hz;
    public AudioSource audio250hz;
    public AudioSource audio500hz;
    public AudioSource audio1000hz;
    public AudioSource audio2000hz;
    public AudioSource audio4000hz;
    public AudioSource audio8000hz;
    /// <summary>
    /// Played only in phases 3 and 4, panned to the ear opposite the tone and set 0.1 louder than
    /// it.
    /// </summary>
    public AudioSource mask;
    //Elementos UI en pantalla
    public Sprite[] tools;
    public Text preguntaText;
    public Text hz;
    public Text volume;
    public Text headerText;
    public Button reproducir;
    public Button si;
    public Button no;
    public Button upVolume;
    public Button downVolume;
    public Button upHz;
    public Button downHz;
    //ShowInfo
    public Animation showAudiometerTable;
    public Animation hideaudiometerTable;
    public Button blockerShowInfoAudiometerTable;
    public Button tableShowInfoAudiometer;
    //Rejilla
    public Image blockAudiometro;
    public Transform blockAudiometroParent;
    /// <summary>
    /// Grid cells in row-major order, index = (volume step - 1) * 7 + (frequency step - 1);
    /// newAudiometrotest fills it with 70 cells.
    /// </summary>
    private List<Image> blocks = new List<Image>();

    private AudiometerResults audiometerResult;
    /// <summary>
    /// Grows by 11 rows per finished phase: 10 volume rows plus one separator row.
    /// </summary>
    private List<AudiometerResults> listAudiometerResults;
    private List<string> renderHeader;
    private List<string[]> renderScore;
    //controlador de las fases del experimento
    private int currentVolume = 1, currentHz = 1, pan, fase;
    private bool maskered;
    public GameObject popUpPause;
    public GameObject experimentScores;
	// Use this for initialization
	private void Start () {
        newAudiometrotest();
        SessionToken.experiment = experimentName;
    }

    /// <summary>
    /// Cells are appended to blocks without clearing it, so the 70-cell grid assumes this runs once
    /// per object; answer controls stay hidden until a tone has played.
    /// </summary>
    public void newAudiometrotest()
    {
        renderHeader = new List<string>();
        renderScore = new List<string[]>();
        listAudiometerResults = new List<AudiometerResults>();
        for (int i = 0; i < 70; i++)
        {
            GameObject temp = Instantiate(blockAudiometro.gameObject, blockAudiometroParent);
            temp.GetComponent<BlockAudiometer>().setBlockParameter(tools[0],"--",true);
            blocks.Add(temp.GetComponent<Image>());
        }
        //DESHABILITAR BOTONES DE RESPUESTA
        preguntaText.gameObject.SetActive(false);
        si.gameObject.SetActive(false);
        no.gameObject.SetActive(false);
        
        StartCoroutine(configuracionPrueba(1));
    }

    /// <summary>
    /// Waits two seconds, blanks every cell, resets frequency and volume to step 1, and sets the
    /// ear and masking for the given phase. Phase 1 waits for the play button, while phases 2 to 4
    /// play their first tone at once, which also schedules the answer controls. A value outside
    /// 1..4 leaves pan, masking and header unchanged.
    /// </summary>
    IEnumerator configuracionPrueba(int fase)
    {
        si.gameObject.SetActive(false);
        no.gameObject.SetActive(false);
        preguntaText.gameObject.SetActive(false);
        yield return new WaitForSeconds(2);
        for (int i = 0; i < blocks.Count; i++)
        {
            blocks[i].GetComponent<BlockAudiometer>().setBlockParameter(tools[0], "--", true);
        }
        print("Entering phase " + fase);
        currentHz = 1;
        currentVolume = 1;
        this.fase = fase;
        switch (fase)
        {
            case 1:
                pan = -1;
                maskered = false;
                headerText.text = "Prueba del oido izquierdo";
                break;
            case 2:
                pan = 1;
                maskered = false;
                headerText.text = "Prueba del oido derecho";
                reproducirTonoButton(); //Cuando empieza la fase 2 reproducimos el primer sonido
                break;
            case 3:
                pan = -1;
                maskered = true;
                headerText.text = "Prueba del oido izquierdo (enmascarado)";
                reproducirTonoButton(); //Cuando empieza la fase 3 reproducimos el primer sonido
                break;
            case 4:
                pan = 1;
                maskered = true;
                headerText.text = "Prueba del oido derecho (enmascarado)";
                reproducirTonoButton(); //Cuando empieza la fase 4 reproducimos el primer sonido
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Hides the play button, plays the current tone, and shows the yes/no controls three seconds
    /// later so an answer can't come in before the tone has had time to play.
    /// </summary>
    public void reproducirTonoButton()
    {
        reproducir.gameObject.SetActive(false);
        Invoke("enableElementsDuringTest", 3);
        reproducirTono(pan,maskered);
    }

    //===========================================AÑADIR RESPUESTAS
    public void siResponse()
    {
        // A yes marks the cell at the current volume and frequency as heard; volume then resets so
        // the next frequency starts again from the quietest step.
        setResponse(calcularPosicionRespuesta(), true);//set de la celda correspondiente en la rejilla
        if (currentVolume != 1) { currentVolume = 1; }//Nos aseguramos que en la siguiente frecuencia el volumen sea el mas bajo

        // Frequency steps 1..6 move on to the next one; step 7 (8000 Hz) closes the phase.
        if (currentHz != 7)
        {
            currentHz++;
        }
        else
        {
            if (fase != 4)
            {
                generatePhaseResults();
                // fase += 1 updates the field before it is passed, and the coroutine also stores
                // it, so the next phase number is kept either way.
                StartCoroutine(configuracionPrueba(fase += 1));
                return;
            }
            else
            {
                generatePhaseResults();
                // In the last phase each stored row is packed into four two-value columns, e.g.
                // the volume label with the 125 Hz value, to match the four header strings added
                // below.
                for (int i = 0; i < listAudiometerResults.Count; i++)
                {
                    string[] temp = new string[4];
                    temp[0] = listAudiometerResults[i].Volume+" | "+listAudiometerResults[i].Hz125;
                    temp[1] = listAudiometerResults[i].Hz250+" | "+listAudiometerResults[i].Hz500;     
                    temp[2] = listAudiometerResults[i].Hz1000 +" | "+ listAudiometerResults[i].Hz2000;
                    temp[3] = listAudiometerResults[i].Hz4000+" | "+listAudiometerResults[i].Hz8000;
                  
                    renderScore.Add(temp);
                }

                renderHeader.Add("Vol | 125Hz");
                renderHeader.Add("250Hz|500Hz");     
                renderHeader.Add("1000Hz|2000Hz");
                renderHeader.Add("4000Hz|8000Hz");
                // The results panel is parented under the object tagged TestParent; FindWithTag
                // returns null when no active object has that tag.
                Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, listAudiometerResults.Count);
                destroyThis();
            }      
            // Destroy takes effect at the end of the frame, so these lines still run and hide the
            // answer controls.
            si.gameObject.SetActive(false);
            no.gameObject.SetActive(false);
            preguntaText.gameObject.SetActive(false);
            return;
        }

        // The phase continues: play the next frequency at volume step 1 and show the answer
        // controls again after three seconds.
        reproducirTono(pan,maskered);
        si.gameObject.SetActive(false);
        no.gameObject.SetActive(false);
        preguntaText.gameObject.SetActive(false);
        Invoke("enableElementsDuringTest", 3);
    }
    

    public void noResponse()
    {
        // A no raises the volume one step and replays the same frequency; only a no at step 10
        // records the frequency as not heard, in the top row (cells 63..69).
        if (currentVolume != 10)
        {
            currentVolume++;
        }
        else//Si damos en el ultimo numero es decir el 10 y decimos no, quiere decir que no hemos escuchado
        {
            setResponse(calcularPosicionRespuesta(), false);
            currentVolume = 1;
            //Tendremos que cambiar de frecuencia
            if (currentHz != 7)
            {
                currentHz++;
            }
            else
            {
                // Same phase-end handling as siResponse: move to the next phase, or build the
                // final table after phase 4.
                if (fase != 4)
                {
                    generatePhaseResults();
                    StartCoroutine(configuracionPrueba(fase += 1));
                    return;
                }
                else
                {
                    generatePhaseResults();
                    for (int i = 0; i < listAudiometerResults.Count; i++)
                    {
                        string[] temp = new string[4];
                        temp[0] = listAudiometerResults[i].Volume + " | " + listAudiometerResults[i].Hz125;
                        temp[1] = listAudiometerResults[i].Hz250 + " | " + listAudiometerResults[i].Hz500;
                        temp[2] = listAudiometerResults[i].Hz1000 + " | " + listAudiometerResults[i].Hz2000;
                        temp[3] = listAudiometerResults[i].Hz4000 + " | " + listAudiometerResults[i].Hz8000;

                        renderScore.Add(temp);
                    }

                    renderHeader.Add("Vol |125Hz");
                    renderHeader.Add("250Hz|500Hz");
                    renderHeader.Add("1000Hz|2000Hz");
                    renderHeader.Add("4000Hz|8000Hz");
                    Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, listAudiometerResults.Count);
                    destroyThis();
                }
                si.gameObject.SetActive(false);
                no.gameObject.SetActive(false);
                preguntaText.gameObject.SetActive(false);
                return;
            }
        }
        // Debug trace of the new volume step before the louder tone plays.
        print(currentVolume + " Curr Vol");
        si.gameObject.SetActive(false);
        no.gameObject.SetActive(false);
        preguntaText.gameObject.SetActive(false);
        Invoke("enableElementsDuringTest", 3);
        reproducirTono(pan,maskered);
    }

    /// <summary>
    /// Snapshots the grid into 10 rows of 7 cell values, one row per volume step, then appends a
    /// separator row so each phase's rows stay apart in the final table.
    /// </summary>
    private void generatePhaseResults()
    {
        string temp = "";
        int inc = 0;
        int index = 0;
       
        while (index < blocks.Count)
        {
            inc = 0;
            while (inc < 7)
            {
                temp += (blocks[index].GetComponent<BlockAudiometer>().getValue()) + ",";
                index++;
                inc++;
            }//Lineas completas
            inc = 0;
            string[] resultsTemp = temp.Split(',');
            audiometerResult = new AudiometerResults();
            // index has already moved past the row, so the first row gets 7 / 7 = 1 and is
            // labelled "1%", and the last gets 70 / 7, giving "10%".
            audiometerResult.Volume = (index / 7) + "%";
            audiometerResult.Hz125 = resultsTemp[0];
            audiometerResult.Hz250 = resultsTemp[1];
            audiometerResult.Hz500 = resultsTemp[2];
            audiometerResult.Hz1000 = resultsTemp[3];
            audiometerResult.Hz2000 = resultsTemp[4];
            audiometerResult.Hz4000 = resultsTemp[5];
            audiometerResult.Hz8000 = resultsTemp[6];
            listAudiometerResults.Add(audiometerResult);
            temp = "";
        }
        // Separator row of marker strings added after each phase's ten rows.
        audiometerResult = new AudiometerResults();
        audiometerResult.Volume = "#";
        audiometerResult.Hz125 = "#";
        audiometerResult.Hz250 = "N";
        audiometerResult.Hz500 = "E";
        audiometerResult.Hz1000 = "X";
        audiometerResult.Hz2000 = "T";
        audiometerResult.Hz4000 = "#";
        audiometerResult.Hz8000 = "#";
        listAudiometerResults.Add(audiometerResult);
    }

    /// <summary>
    /// Maps step 1..10 linearly to AudioSource volume as 0.001 * val - 0.0005, e.g. step 4 gives
    /// 0.0035; any other value gives 0, which is silent.
    /// </summary>
    public float translateVolume(int val)
    {
        float temp = 0;
        switch (val)
        {
            case 1:
                temp = 0.0005f;
                break;
            case 2:
                temp = 0.0015f;
                break;
            case 3:
                temp = 0.0025f;
                break;
            case 4:
                temp = 0.0035f;
                break;
            case 5:
                temp = 0.0045f;
                break;
            case 6:
                temp = 0.0055f;
                break;
            case 7:
                temp = 0.0065f;
                break;
            case 8:
                temp = 0.0075f;
                break;
            case 9:
                temp = 0.0085f;
                break;
            case 10:
                temp = 0.0095f;
                break;
            default:
                break;
        }
        return temp;
    }

    /// <summary>
    /// Row-major cell index: (currentVolume - 1) * 7 + currentHz - 1. For volume 3 and frequency 5
    /// that is 14 + 5 - 1 = 18. A volume outside 1..10 leaves volumeUp at 0, so the cell falls in
    /// the first row.
    /// </summary>
    private int calcularPosicionRespuesta()
    {
        int inc = currentHz;
        int volumeUp = 0;
        switch (currentVolume)
        {
            case 1:
                volumeUp = 0;
                break;
            case 2:
                volumeUp = 7;
                break;
            case 3:
                volumeUp = 14;
                break;
            case 4:
                volumeUp = 21;
                break;
            case 5:
                volumeUp = 28;
                break;
            case 6:
                volumeUp = 35;
                break;
            case 7:
                volumeUp = 42;
                break;
            case 8:
                volumeUp = 49;
                break;
            case 9:
                volumeUp = 56;
                break;
            case 10:
                volumeUp = 63;
                break;
        }
        return volumeUp + inc - 1;
    }

    //Setteamos la respuesta dentro de la rejilla
    private void setResponse(int position,bool correct)
    {
        // The phase picks the symbol text and the tools sprite index: heard answers use sprites 0,
        // 1, 4, 5 and not-heard answers use 2, 3, 6, 7. A phase outside 1..4 writes an empty label
        // with sprite 0.
        string val = "";
        int icon = 0;
        if (correct)
        {
            switch (fase)
            {
                case 1:
                    val = "X ";
                    icon = 0;
                    break;
                case 2:
                    val = "O ";
                    icon = 1;
                    break;
                case 3:
                    val = "□ ";
                    icon = 4;
                    break;
                case 4:
                    val = "Δ ";
                    icon = 5;
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (fase)
            {
                case 1:
                    val = "X>";
                    icon = 2;
                    break;
                case 2:
                    val = "<O";
                    icon = 3;
                    break;
                case 3:
                    val = "□>";
                    icon = 6;
                    break;
                case 4:
                    val = "<Δ";
                    icon = 7;
                    break;
                default:
                    break;
            }
        }
        blocks[position].GetComponent<BlockAudiometer>().setBlockParameter(tools[icon], val,false);
    }

    //Despues de dar a la respuesta o a la reproduccion del tono deshabilitamos esos elementos hasta que termine de reproducir el tono
    private void enableElementsDuringTest()
    {
        // Reached only through Invoke by method name, so renaming this method breaks those calls
        // without a compile error.
        si.gameObject.SetActive(true);
        no.gameObject.SetActive(true);
        preguntaText.gameObject.SetActive(true);
    }

    private void reproducirTono(float panP,bool maskered)
    {
        // The volume comes from the shared currentVolume step, not from a parameter; callers pass
        // the fields pan and maskered.
        float valor = translateVolume(currentVolume);
        if (maskered)
        {
            // The mask sits 0.1 above the tone volume, e.g. 0.1035 at step 4.
            mask.volume = valor + 0.1f;
            mask.panStereo = -panP; //AL ENMASCARADO LO REPRODUCIMOS EN EL OIDO QUE NO CORRESPONDE, DE AHI EL -panP
            mask.Play();
        }

        // Only the source for the current frequency step is reconfigured and played.
        switch (currentHz)
        {
            case 1:
                audio125hz.volume = valor;
                audio125hz.panStereo = panP;
                audio125hz.Play();
                break;
            case 2:
                audio250hz.volume = valor;
                audio250hz.panStereo = panP;
                audio250hz.Play();
                break;
            case 3:
                audio500hz.volume = valor;
                audio500hz.panStereo = panP;
                audio500hz.Play();
                break;
            case 4:
                audio1000hz.volume = valor;
                audio1000hz.panStereo = panP;
                audio1000hz.Play();
                break;
            case 5:
                audio2000hz.volume = valor;
                audio2000hz.panStereo = panP;
                audio2000hz.Play();
                break;
            case 6:
                audio4000hz.volume = valor;
                audio4000hz.panStereo = panP;
                audio4000hz.Play();
                break;
            case 7:
                audio8000hz.volume = valor;
                audio8000hz.panStereo = panP;
                audio8000hz.Play();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Set the pause menu of the experiment
    /// </summary>
    public void pauseExperiment()
    {
        // Opens the pause popup under TestParent, passing the composed pause text and this test's
        // GameObject.
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, this.gameObject);
    }

    public void destroyThis()
    {
        Destroy(this.gameObject);
    }

    public void showInstructions()
    {
        // When the blocker button is interactable the table is hidden and the blocker stops
        // catching clicks; otherwise the table is shown and the blocker catches clicks.
        if (blockerShowInfoAudiometerTable.interactable)
        {
            hideaudiometerTable.Play("hideAudiometerTable");
            blockerShowInfoAudiometerTable.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            showAudiometerTable.Play("showAudiometerTable");
            blockerShowInfoAudiometerTable.GetComponent<Image>().raycastTarget = true;
        }
    }
}
/// <summary>
/// One table row: a volume label and the seven per-frequency cell values as strings, filled by
/// generatePhaseResults.
/// </summary>
public class AudiometerResults
{
    private int index;
    private string volume;
    private string hz125;
    private string hz250;
    private string hz500;
    private string hz1000;
    private string hz2000;
    private string hz4000;
    private string hz8000;

    public int Index { get => index; set => index = value; }
    public string Volume { get => volume; set => volume = value; }
    public string Hz125 { get => hz125; set => hz125 = value; }
    public string Hz250 { get => hz250; set => hz250 = value; }
    public string Hz500 { get => hz500; set => hz500 = value; }
    public string Hz1000 { get => hz1000; set => hz1000 = value; }
    public string Hz2000 { get => hz2000; set => hz2000 = value; }
    public string Hz4000 { get => hz4000; set => hz4000 = value; }
    public string Hz8000 { get => hz8000; set => hz8000 = value; }
}
