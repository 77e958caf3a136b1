using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each trial hides a car behind one of three doors. The first click opens another door showing a
/// goat. The second click opens all doors and records the final pick, whether kept or changed.
/// </summary>
public class MontyHall : MonoBehaviour
{
    //Mojón para indicar las repeticiones
    public readonly int REPETICIONES = 20;
    string experimentName = "Monty Hall";
    //Mojón para inicializar funciones de aleatoriedad 
    private OperacionesLogicasGenerales olg;
    //Mojón parasaber la puntuación del experimento
    private MontyHallScore mHScore;
    //Mojón para guardar las todas las puntuaciones de las repeticiones
    private List<MontyHallScore> score;
    //Mojón para guardar el nombre de las cabeceras en la construcción de los datos
    private List<string> renderHeader;
    //Mojón para la construcción de los datos
    private List<string[]> renderScore;
    //Mojón para saber los datos del mismo experimento 
    public GameObject experimentScores;
    //Mojón para saber la pausa del experimento
    public GameObject popUpPause;
    public bool testFlag;
    //Imagen detrás de la puerta izquierda
    public Image leftImg;
    //Imagen detrás de la puerta central
    public Image centerImg;
    //Imagen detrás de la puerta derecha
    public Image rightImg;
    //Mojón para la puerta izquierda
    public Button leftDoor;
    //Mojón para la puerta central
    public Button centerDoor;
    //Mojón para la puerta derecha
    public Button rightDoor;
    //Mojón para continuar
    public Button continueButton;
    //Mojón para la puerta cerrada
    public Sprite puertaCerrada;
    //Mojón para la puerta abierta
    public Sprite puertaAbierta;
    //Mojón para la puerta perdedora
    public Sprite goat;
    //Mojón para la puerta ganadora
    public Sprite car;
    //Mojón para indicar la respuesta correcta
    private int preResponse;
    //Mojón para indicar si la puerta fué abierta
    private bool opened;
    //Mojón para indicar el indice de las repeticiones
    private int indice;
    //Mojón para indicar la primera opcion de la prueba
    private string primerOpcion;
    //Mojón para indicar la segunda opcion de la prueba
    private string segundaOpcion;
    //Mojón para indicar la respuesta correcta rebuscado
    private string respuestaCorrecta;

    // Start is called before the first frame update
    void Start()
    {
        newMontyHall();
        SessionToken.experiment = experimentName;
    }

    #region Pausar experimento
    public void pauseExperiment()
    {
        Instantiate(popUpPause, GameObject.FindWithTag("TestParent").transform).GetComponent<PopPauseMenu>().newPausePopUp(ConfGeneral.pauseTextPart1 + experimentName + ConfGeneral.pauseTextPart2, gameObject);

    }
    #endregion

    /// <summary>
    /// resetOptions enables the doors, so blockButtonsForTest must run after it to leave only
    /// continue usable before the first trial.
    /// </summary>
    public void newMontyHall()
    {
        indice = 0;
        score = new List<MontyHallScore>();
        olg = new OperacionesLogicasGenerales();
        renderScore = new List<string[]>();
        renderHeader = new List<string>();
        resetOptions();
        blockButtonsForTest(true);

    }

    private void resetOptions()
    {
        // The black tint hides the prize sprites until openTheDoor turns them white.
        leftImg.color = Color.black;
        centerImg.color = Color.black;
        rightImg.color = Color.black;
        leftDoor.image.sprite = puertaCerrada;
        centerDoor.image.sprite = puertaCerrada;
        rightDoor.image.sprite = puertaCerrada;
        leftDoor.interactable = true;
        centerDoor.interactable = true;
        rightDoor.interactable = true;
        opened = false;
        respuestaCorrecta = "";
        primerOpcion = "";
        segundaOpcion = "";
    }

    /// <summary>
    /// Both choices are set before continue works again, because only openAllDoors, after the
    /// second click, re-enables it. With indice 0 nothing is recorded. The call that moves indice
    /// past REPETICIONES records the last trial and shows the results, so REPETICIONES rows are
    /// stored.
    /// </summary>
    public void continuar()
    {

        if (indice != 0)
        {
            mHScore = new MontyHallScore();
            mHScore.Indice = indice;
            mHScore.PrimerOpcion = primerOpcion;
            mHScore.SegundaOpcion = segundaOpcion;
            mHScore.RespuestaCorrecta = respuestaCorrecta;
            score.Add(mHScore);
        }
        resetOptions();
        // Unity's int Random.Range excludes the upper bound, giving 0, 1 or 2.
        preResponse = Random.Range(0, 3);
        setAnswerImg(preResponse);
        blockButtonsForTest(false);
        indice++;
        if (indice > REPETICIONES)
        {
            print("Terminamos!");
            print("");

            for (int i = 0; i < score.Count; i++)
            {
                string[] temp = new string[5];
                temp[0] = score[i].Indice.ToString();
                temp[1] = score[i].PrimerOpcion;
                temp[2] = score[i].SegundaOpcion;
                temp[3] = score[i].RespuestaCorrecta;
                temp[4] = "False";
                // A row scores True when the final pick equals the car door.
                if (temp[3].Equals(temp[2]))
                {
                    temp[4] = "True";
                }
                renderScore.Add(temp);
            }

            renderHeader.Add("Índice");
            renderHeader.Add("Primer opcion");
            renderHeader.Add("Segunda opcion");
            renderHeader.Add("Respuesta Correcta");
            Instantiate(experimentScores, GameObject.FindWithTag("TestParent").transform).GetComponent<ResultsManager>().newExperimentResult(renderScore, renderHeader, REPETICIONES);
            closeNowMontyHall();
        }
    }

    #region cerrar 
    public void closeNowMontyHall()
    {
        Destroy(gameObject);
    }
    #endregion

    #region Abrir puertas y mostrar el color segun respuesta correcta o incorrecta
    /// <summary>
    /// On the first click, opens a door drawn with the car door, preResponse, passed in, redrawn
    /// until it is not the clicked door. The clicked door stays enabled so the player may keep it.
    /// The second click reveals everything.
    /// </summary>
    public void openLeftDoor()
    {
        int temp = olg.getRandomNoRepeat(0, 3, preResponse);
        if (!opened)
        {
            // Redraws at random until a different door comes up, so the loop has no fixed number
            // of iterations.
            while (temp == 0)
            {
                temp = olg.getRandomNoRepeat(0, 3, preResponse);
            }

            openTheDoor(temp);

            primerOpcion = "IZQUIERDA";
        }
        else
        {
            openAllDoors();
            segundaOpcion = "IZQUIERDA";
        }
    }

    public void openCenterDoor()
    {
        int temp = olg.getRandomNoRepeat(0, 3, preResponse);
        if (!opened)
        {
            while (temp == 1)
            {
                temp = olg.getRandomNoRepeat(0, 3, preResponse);
            }

            openTheDoor(temp);

            primerOpcion = "CENTRAL";
        }
        else
        {
            openAllDoors();
            segundaOpcion = "CENTRAL";
        }
    }


    public void openRightDoor()
    {
        int temp = olg.getRandomNoRepeat(0, 3, preResponse);
        if (!opened)
        {
            while (temp == 2)
            {
                temp = olg.getRandomNoRepeat(0, 3, preResponse);
            }

            openTheDoor(temp);
            primerOpcion = "DERECHA";
        }
        else
        {
            openAllDoors();
            segundaOpcion = "DERECHA";
        }
    }

    private void openAllDoors()
    {
        openTheDoor(0);
        openTheDoor(1);
        openTheDoor(2);
        // Locks the doors and enables continue, ending the trial.
        blockButtonsForTest(true);
    }

    /// <summary>
    /// Disabling the opened door keeps it out of the second pick. Setting opened switches the door
    /// handlers to their second-click branch.
    /// </summary>
    private void openTheDoor(int door)
    {
        switch (door)
        {
            case 0:
                leftDoor.image.sprite = puertaAbierta;
                leftImg.color = Color.white;
                leftDoor.interactable = false;
                break;
            case 1:
                centerDoor.image.sprite = puertaAbierta;
                centerImg.color = Color.white;
                centerDoor.interactable = false;
                break;
            case 2:
                rightDoor.image.sprite = puertaAbierta;
                rightImg.color = Color.white;
                rightDoor.interactable = false;
                break;
        }
        opened = true;
    }
    #endregion

    #region bloquear 
    private void blockButtonsForTest(bool blocked)
    {
        leftDoor.interactable = !blocked;
        centerDoor.interactable = !blocked;
        rightDoor.interactable = !blocked;
        continueButton.interactable = blocked;
    }
    #endregion

    #region imagen de respuesta
    /// <summary>
    /// Sets the sprites only. They stay hidden by the black tint from resetOptions until a door
    /// opens.
    /// </summary>
    private void setAnswerImg(int door)
    {
        switch (door)
        {
            case 0:
                leftImg.sprite = car;
                centerImg.sprite = goat;
                rightImg.sprite = goat;
                respuestaCorrecta = "IZQUIERDA";
                break;
            case 1:
                leftImg.sprite = goat;
                centerImg.sprite = car;
                rightImg.sprite = goat;
                respuestaCorrecta = "CENTRAL";
                break;
            case 2:
                leftImg.sprite = goat;
                centerImg.sprite = goat;
                rightImg.sprite = car;
                respuestaCorrecta = "DERECHA";
                break;
        }
    }
    #endregion

    void Update()
    {
        // Space works here whatever the value of testFlag.
        if (Input.GetKeyDown(KeyCode.Space) && continueButton.interactable)
        {
            continuar();
        }
    }

}
