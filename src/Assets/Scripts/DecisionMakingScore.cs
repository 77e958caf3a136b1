/*
 * Holds one questionnaire answer: the question number and the user's SI or NO text.
 * RespuestaCorrecta is a plain slot that DecisionMaking never fills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DecisionMakingScore
{

    private int indice;
    private string respuestaCorrecta;
    private string respuestaUsuario;

    /// <summary>
    /// Question number as counted by DecisionMaking.indice, starting at 1.
    /// </summary>
    public int Indice
    {
        get
        {
            return indice;
        }

        set
        {
            indice = value;
        }
    }

    public string RespuestaUsuario
    {
        get
        {
            return respuestaUsuario;
        }

        set
        {
            respuestaUsuario = value;
        }
    }

    public string RespuestaCorrecta
    {
        get
        {
            return respuestaCorrecta;
        }

        set
        {
            respuestaCorrecta = value;
        }
    }
}
