//Clase para puntuaciones de monty hall

public class MontyHallScore
{
    //Mojón para la respuesta elegida por el usuario
    private string primerOpcion;
    //Mojón para la respuesta elegida por el usuario (cambiada)
    private string segundaOpcion;
    //Mojón para la respuesta correcta
    private string respuestaCorrecta;
    //Mojón para manejar la repeticion
    private int indice;

    #region Getters && setters
    /// <summary>
    /// One row per trial, with door labels IZQUIERDA, CENTRAL or DERECHA. Equal PrimerOpcion and
    /// SegundaOpcion means the player kept the first pick.
    /// </summary>
    public string PrimerOpcion { get => primerOpcion; set => primerOpcion = value; }
    public string SegundaOpcion { get => segundaOpcion; set => segundaOpcion = value; }
    public string RespuestaCorrecta { get => respuestaCorrecta; set => respuestaCorrecta = value; }
    public int Indice { get => indice; set => indice = value; }

    #endregion
}
