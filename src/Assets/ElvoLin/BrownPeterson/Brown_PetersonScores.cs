/*
 * Holds one Brown-Peterson trial record: index, typed and correct letters, and the word-task tally
 * as display text. Brown_Peterson fills one per trial and reads them back for the results table.
 */
using UnityEngine;

public class Brown_PetersonScores{
    
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    /// <summary>
    /// Text such as "4 de 6 Correctos", built in continuar from numAciertos and longInt rather than
    /// stored as a number.
    /// </summary>
    private string aciertosPalabras;

    public int Indice {
        get{
            return indice;
        }
        set{
            indice = value;
        }
    }

    public string RespuestaUsuario {
        get{
            return respuestaUsuario;
        }
        set
        {
            respuestaUsuario = value;
        }
    }

    public string RespuestaCorrecta{
        get{
            return respuestaCorrecta;
        }
        set{
            respuestaCorrecta = value;
        }
    }

    public string AciertosPalabras
    {
        get{
            return aciertosPalabras;
        }
        set{
            aciertosPalabras = value;
        }
    }
}
