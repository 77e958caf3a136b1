/// <summary>
/// Plain record for one word-completion trial: its index, the typed letter, the correct letter and
/// the frame that was shown. WordSuperiority adds one per accepted answer and turns them into
/// result rows.
/// </summary>
public class WordSuperiorityScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    private string estimuloOriginal;

    //Setters and getters.
    public int Indice
    {
        get { return indice; }
        set { indice = value; }
    }

    public string RespuestaUsuario
    {
        get { return respuestaUsuario; }
        set { respuestaUsuario = value; }
    }

    public string RespuestaCorrecta
    {
        get { return respuestaCorrecta; }
        set { respuestaCorrecta = value; }
    }

    public string EstimuloOriginal
    {
        get { return estimuloOriginal; }
        set { estimuloOriginal = value; }
    }
}
