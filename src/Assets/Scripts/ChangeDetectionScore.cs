/*
 * Record for one change-detection trial: its number, the user's "Misma"/"Diferente" answer, the
 * expected answer, and the correctness flag set by ChangeDetection.continuar, all through get/set
 * methods.
 */
using UnityEngine;


public class ChangeDetectionScore {
	private int indice;
	private string respuestaUsuario;
	private string respuestaCorrecta;
	private bool correcto;

	public int getIndice (){return this.indice;}
	public void setIndice (int indice){this.indice = indice;}
	public string getRespuestaUsuario () {return this.respuestaUsuario;}
	public void setRespuestaUsuario (string respuestaUsuario){this.respuestaUsuario = respuestaUsuario;}
	public string getRespuestaCorrecta () {return this.respuestaCorrecta;}
	public void setRespuestaCorrecta (string respuestaCorrecta){this.respuestaCorrecta = respuestaCorrecta;}
	public bool getCorrecto () {return this.correcto;}
	public void setCorrecto (bool correcto){this.correcto = correcto;}
}
