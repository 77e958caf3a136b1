/// <summary>
/// Holds one mental-rotation trial: its number, the participant's answer, the expected answer and
/// whether the two matched. MentalRotation fills it through the setters after each answered trial
/// and reads it back through the getters to build the result rows.
/// </summary>
public class MentalRotationScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private bool correcto;

    public int getIndice()
    {
        return indice;
    }

    public void setIndice(int indice)
    {
        this.indice = indice;
    }

    public string getRespuestaUsuario()
    {
        return respuestaUsuario;
    }

    public void setRespuestaUsuario(string respuestaUsuario)
    {
        this.respuestaUsuario = respuestaUsuario;
    }

    public string getRespuestaCorrecta()
    {
        return respuestaCorrecta;
    }

    public void setRespuestaCorrecta(string respuestaCorrecta)
    {
        this.respuestaCorrecta = respuestaCorrecta;
    }

    public bool getCorrecto()
    {
        return correcto;
    }

    public void setCorrecto(bool correcto)
    {
        this.correcto = correcto;
    }
}
