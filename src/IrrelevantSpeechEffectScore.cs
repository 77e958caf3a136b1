/*
 * Plain record of one IrrelevantSpeechEffect trial: trial number, typed answer, the digit sequence
 * shown and the voice label played, read back to build result rows.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class IrrelevantSpeechEffectScore
{

    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string idiomaVoz;

    public int Indice { get { return indice; } set { indice = value; } }
    public string RespuestaUsuario { get { return respuestaUsuario; } set { respuestaUsuario = value; } }
    public string RespuestaCorrecta { get { return respuestaCorrecta; } set { respuestaCorrecta = value; } }
    public string IdiomaVoz { get { return idiomaVoz; } set { idiomaVoz = value; } }

}
