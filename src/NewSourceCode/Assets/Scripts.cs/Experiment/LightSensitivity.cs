using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the test twice, left eye first and then right eye. Each correct answer lowers the stimulus
/// alpha by 50. The phase ends on the fifth correct answer or after three failures in a row, and
/// one row per phase goes to the results.
/// </summary>
public class LightSensitivity : MonoBehaviour
{
    private string experimentName = "Light Sensitivity";

    public Text stimuli;
    public Text indications;
    public Button up, down, left, right;
    //Aqui se guarda la ultima direccion usada
    private int correctDirection, lastDirection, userChoice;
    private int stimuliSize;
    private int fails, corrects;
    //Esta variable del 1 al 2 indicara si es ojo derecho o izquierdo
    private int fase;
    private byte stimuliOpacity;

    private List<string> renderHeader;
    private List<string[]> renderScore;

    //El prefab que me instanciara las escalas al final del test
    public GameObject experimentScores;

    //Prefab del popup
    public GameObject popUpPause;

    public void newLightSensitivity()
    {
        renderScore = new List<string[]>();
        indications.text = "Cubra su ojo izquierdo sin presionarlo mientras indica a que dirección apunta la figura donde se encuentra la abertura del circulo.";
        //Aqui se indica el pase ya sera ojo izquierdo o derecho
        fase = 1;
        corrects = 0;
        stimuli.color = new Color32(94, 94, 94, stimuliOpacity);
        //Opacidad del estimulo, en esta caso se maneja en una escala del 0 al 255
        stimuliOpacity = 255;
        stimuli.color = new Color32(94, 94, 94, stimuliOpacity);
        userChoice = 0;
        lastDirection = -1;
        stimuliSize = 70;
        setDirectionAndCorrectAns();
        fails = 0;
    }

    public void pauseExperiment()
    {
        GameObject auxpop = Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform);
        auxpop.GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);
    }

    //Este metodo indica si la respuesta = true/false
    private void prepareTrial(bool correct)
    {
        print(correctDirection + "- " + userChoice);
        if (correct)
        {
            if (corrects < 4)
            {
                // At most four steps happen before the fifth correct answer ends the phase: 255,
                // 205, 155, 105, 55. The byte therefore never goes below zero.
                stimuliOpacity -= 50;
                fails = 0;
                corrects++;
            }
            else
            {
                // Reached on the fifth correct answer of the phase. A failure does not reset the
                // count, so the five need not be consecutive.
                newPhase();
            }
            
            //Cambio de opacidad en el estimulo
            stimuli.fontSize = stimuliSize;
            stimuli.color = new Color32(94, 94, 94, stimuliOpacity);
        }
        else
        {
            // Any correct answer sets this back to 0, so only three failures in a row end the
            // phase.
            fails++;
            if (fails >= 3)
            {
                //Se guarda la ultima opacidad que si detecto
                if (corrects > 0) stimuliOpacity += 50;
                newPhase();
                stimuli.fontSize = stimuliSize;
                stimuli.color = new Color32(94, 94, 94, stimuliOpacity);
            }
        }

        // The new direction is drawn while lastDirection still holds the current one, and only
        // then is lastDirection updated. This keeps consecutive stimuli from pointing the same
        // way.
        setDirectionAndCorrectAns();
        lastDirection = correctDirection;

    }

    private void newPhase()
    {
        string auxside = "Izquierdo";
        if (fase==2)
        {
            auxside = "Derecho";
        }
        // One result row per phase: eye, alpha on the 0-255 scale, and the failure count when the
        // phase ended.
        string[] temp = { auxside, stimuliOpacity.ToString() + "%", fails.ToString() };
        renderScore.Add(temp);
        fase++;
        // fase goes from 1 to 2 to 3, so results are shown after the second phase.
        if (fase >= 3)
        {
            renderHeader = new List<string>();
            renderHeader.Add("Ojo");
            renderHeader.Add("Opacidad (0-255%)");
            renderHeader.Add("Fallas en ojo");
            GameObject scoreObject = Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform);
            scoreObject.GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, 2);
            destroyThis();
        }
        else
        {
            fails = 0;
            corrects = 0;
            // Font size goes from 70 to 30 for the second eye. prepareTrial applies it to the text
            // after this returns.
            stimuliSize -= 40;
            stimuliOpacity = 255;
            indications.text = "Ahora cubra su ojo derecho sin presionarlo mientras indica a que dirección apunta la figura donde se encuentra la abertura del circulo.";
        }

    }

    //Destruir si mismo
    public void destroyThis()
    {
        Destroy(gameObject);
    }

    //Metodo para calcular la siguiente posicion y la direccion correcta.
    private void setDirectionAndCorrectAns()
    {
        // The upper bound is exclusive, so this gives 1 to 4. A repeat of the last direction is
        // redrawn by recursion, with a 3/4 chance of success on each try.
        correctDirection = Random.Range(1, 5);
        if (lastDirection == correctDirection)
        {
            setDirectionAndCorrectAns();
        }
        switch (correctDirection)
        {
            // Direction codes must match the arrow handlers: 1 right, 2 up, 3 left, 4 down.
            case 1:
                //Gira a la derecha
                stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 90);
                break;
            case 2:
                //Gira arriba
                stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 180);
                break;
            case 3:
                //Gira a la izquierda
                stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 270);
                break;
            case 4:
                //Gira abajo
                stimuli.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
                break;
            default:
                break;
        }
    }

    //'Desde este punto son los eventos para cuando el usuario presione las flechas del teclado
    public void upPressed()
    {
        userChoice = 2;
        if (userChoice == correctDirection)
        {
            prepareTrial(true);
        }
        else
        {
            prepareTrial(false);
        }
    }

    public void downPressed()
    {
        userChoice = 4;
        if (userChoice == correctDirection)
        {
            prepareTrial(true);
        }
        else
        {
            prepareTrial(false);
        }
    }

    public void leftPressed()
    {
        userChoice = 3;
        if (userChoice == correctDirection)
        {
            prepareTrial(true);
        }
        else
        {
            prepareTrial(false);
        }
    }

    public void rightPressed()
    {
        userChoice = 1;
        if (userChoice == correctDirection)
        {
            prepareTrial(true);
        }
        else
        {
            prepareTrial(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        newLightSensitivity();
        SessionToken.experiment = experimentName;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            upPressed();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            downPressed();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            leftPressed();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            rightPressed();
        }
    }
}
