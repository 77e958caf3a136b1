/// <summary>
/// Holds one trial's record: the trial number, the user's upper-cased typed letters and the letters
/// shown, which are compared when results are built.
/// </summary>
public class PositionErrorScore
{
    private int indice;
    private string respuestaUsuario;
    private string respuestaCorrecta;
    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
}
