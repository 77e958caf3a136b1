//Clase para puntuaciones de metacontraste

public class MetaconstrastMaskingScore
{
    //Mojón para el índice de la puntuación
    private int indice;
    //Mojón para la respuesta correcta
    private string respuestaCorrecta;
    //Mojón para la respuesta del usuario
    private string respuestaUsuario;
    //Mojón para indicar si fué enmascarado
    private string enmascarado;

    #region Getters && Setters
    /// <summary>
    /// One row per trial. Enmascarado holds "PRESENTE" or "NO PRESENTE", and both answers hold one
    /// of the four position labels set by MetacontrastMasking.
    /// </summary>
    public int Indice { get => indice; set => indice = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string Enmascarado { get => enmascarado; set => enmascarado = value; }
    #endregion
}
