/*
 * Holds one Signal Detection trial as SignalDetection.continuar records it, through plain
 * properties that are read back when the results rows are built.
 */
using System;
using UnityEngine;

public class SignalDetectionScores
{

    private int indice;
    private String respuestaUsuario;
    private String respuestaCorrecta;
  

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

    /// <summary>
    /// Holds DETECTADO or NO DETECTADO, compared with RespuestaCorrecta by string Equals to fill
    /// the True/False column.
    /// </summary>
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
