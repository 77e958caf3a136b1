//Clase para puntuaciones de Efecto  Modalidad

public class ModalityEffectScore
{
    //Mojón para saber el índice de la puntuación
    private int indice;
    //Mojón para la respuesta del usuario
    private string respuestaUsuario;
    //Mojón para la respuesta correcta
    private string respuestaCorrecta;
    //Mojón para el tipo de estímulo
    private string tipoestimulos;

    #region Getters && Setters
    /// <summary>
    /// One row per trial. Tipoestimulos is "LETRAS" for on-screen digits and "VOZ" for audio, and
    /// RespuestaCorrecta is the seven-digit sequence.
    /// </summary>
    public int Indice { get => indice; set => indice = value; }
    public string RespuestaUsuario { get => respuestaUsuario; set => respuestaUsuario = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public string Tipoestimulos { get => tipoestimulos; set => tipoestimulos = value; }
    #endregion
}
