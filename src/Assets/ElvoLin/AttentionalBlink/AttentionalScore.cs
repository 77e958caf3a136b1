/*
 * Holds the outcome of one letter-stream trial: index, letter pattern, the user's and correct
 * answers and the correctness flag. AttentionalBlink.validarRespuesta fills it and the results
 * table reads it back.
 */
using UnityEngine;

public class AttentionalScore{
    
    /// <summary>
    /// Trial number from 1 to 20, copied from AttentionalBlink.indice when the trial is scored.
    /// </summary>
    private int indice;
    private string respuestaCorrecta;
    private string respuestaUsuario;
    /// <summary>
    /// The full sequence of letters shown in that trial.
    /// </summary>
    private string path;
    private bool correcto;

    public int getIndice(){
        return indice;
    }

    public void setIndice(int indice) {
        this.indice = indice;
    }

    public string getRespuestaCorrecta(){
        return respuestaCorrecta;
    }

    public void setRespuestaCorrecta(string respuestaCorrecta) {
        this.respuestaCorrecta = respuestaCorrecta;
    }

    public string getRepuestaUsuario(){
        return respuestaUsuario;
    }

    public void setRespuestaUsuario(string respuestaUsuario) {
        this.respuestaUsuario = respuestaUsuario;
    }
    
    public bool getCorrecto(){
        return correcto;
    }

    public void setCorrecto(bool correcto) {
        this.correcto = correcto;
    }

    public string getPath() {
        return path;
    }

    public void setPath(string path) {
        this.path = path;
    }
}
