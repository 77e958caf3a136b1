/*
 * Holds one Spatial Cueing trial as SpatialCueing.continuar records it. It stores the index, the
 * measured tiempo in seconds, and EnTiempo, set true only when tiempo is above 0. It also stores
 * the gaze and target sides as IZQUIERDA or DERECHA, or a dash when no time was measured.
 */
using System;

class SpatialCueingScores
{
    private int indice;
    private double tiempo;
    private Boolean enTiempo;
    private String ojos;
    private String ubicacionestimulo;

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

    public double Tiempo
    {
        get
        {
            return tiempo;
        }

        set
        {
            tiempo = value;
        }
    }

    public bool EnTiempo
    {
        get
        {
            return enTiempo;
        }

        set
        {
            enTiempo = value;
        }
    }

    public string Ojos
    {
        get
        {
            return ojos;
        }

        set
        {
            ojos = value;
        }
    }
    public string Ubicacionestimulo
    {
        get
        {
            return ubicacionestimulo;
        }

        set
        {
            ubicacionestimulo = value;
        }
    }
}
