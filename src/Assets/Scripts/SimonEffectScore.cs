/*
 * Holds one Simon Effect trial as SimonEffect.continuar records it through plain get and set
 * methods. It stores the trial index, the correct and the given colour (ROJO or AZUL), and tiempo,
 * the seconds from stimulus onset to the last timer tick before the answer.
 */
using System;

public class simonEffectScores
{

    private int indice;
    private String respuestaCorrecta;
    private String respuestaUsuario;
    private double tiempo;

    public int getIndice()
    {
        return this.indice;
    }

    public void setIndice(int indice)
    {
        this.indice = indice;
    }

    public String getRespuestaCorrecta()
    {
        return this.respuestaCorrecta;
    }

    public void setRespuestaCorrecta(String respuestaCorrecta)
    {
        this.respuestaCorrecta = respuestaCorrecta;
    }

    public String getRespuestaUsuario()
    {
        return this.respuestaUsuario;
    }

    public void setRespuestaUsuario(String respuestaUsuario)
    {
        this.respuestaUsuario = respuestaUsuario;
    }

    public double getTiempo()
    {
        return this.tiempo;
    }

    public void setTiempo(double tiempo)
    {
        this.tiempo = tiempo;
    }

};
