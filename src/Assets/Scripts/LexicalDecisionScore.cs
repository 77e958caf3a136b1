/// <summary>
/// Holds one answered trial (its number, the user's answer, the expected answer and the stimulus
/// shown); LexicalDecision fills it and later turns it into a result row.
/// </summary>
public class LexicalDecisionScore
{
    private int indice;
    private string respuestaCorrecta;
    private string respuestaUsuario;
    private string muestra;


    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public string Muestra { get => muestra; set => muestra = value; }
}
