/*
 * Plain data holder for one colour-plate trial: its number, the typed answer and the expected
 * number.
 */
using UnityEngine;

public class ColorVisionScore
{

	private int indice;
	private string respuestaUsuario;
	private string respuestaCorrecta;

	public int Indice {
		get {
			return indice;
		}
		set {
			indice = value;
		}
	}

	public string RespuestaUsuario {
		get {
			return respuestaUsuario;
		}
		set {
			respuestaUsuario = value;
		}
	}

	public string RespuestaCorrecta {
		get {
			return respuestaCorrecta;
		}
		set {
			respuestaCorrecta = value;
		}
	}
}
