/// <summary>
/// Holds one Sternberg Search trial as SternbergSearch.continuar records it, as plain properties.
/// It stores the trial index, the user's and the correct answer (PERTENECE or NO PERTENECE), and
/// Muestras, the red and blue samples joined by a dash.
/// </summary>
public class SternbergSearchScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string muestras;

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

    public string Muestras
    {
        get
        {
            return muestras;
        }

        set
        {
            muestras = value;
        }
    }
}
