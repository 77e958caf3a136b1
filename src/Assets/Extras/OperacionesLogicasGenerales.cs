using System.Collections.Generic;
using UnityEngine;

public class OperacionesLogicasGenerales : MonoBehaviour
{
    /*Getter para obtener los numeros aleatorios, nunca repetidos*/
    public int getRandomNoRepeat(int min, int max, int lastChoice)
    {
        int auxNumber = Random.Range(min, max);

        while (lastChoice == auxNumber)
        {
            auxNumber = Random.Range(min, max);
        }

        return auxNumber;
    }

    /*
     * Funcion para cerrar la aplicacion
     */
    public void closeProgramGenerally()
    {
        Application.Quit();
    }

    /*Getter para obtener un caracter de la lista delimitando 
        los que pueden aparecer y asegurarse de que no se repitan entre ellos*/
    public string getPredefinedNoRepeatRandom(string dictionary, string lastSample)
    {
        string auxRandom = dictionary[Random.Range(0, dictionary.Length)].ToString();

        while (lastSample.Contains(auxRandom))
        {
            auxRandom = dictionary[Random.Range(0, dictionary.Length)].ToString();
        }

        return auxRandom;
    }

    /*Funcion que compara dos cadenas de caracteres, si estos son iguales, en lugar o no pero en cantidad y no se repiten.*/
    public bool compararCadenaCompleta(string cadena1, string cadena2)
    {
        if (cadena1.Length != cadena2.Length)
        {
            return false;
        }
        for (int i = 0; i < cadena1.Length; i++)
        {
            if (!cadena2.Contains(cadena1[i].ToString()))
            {
                return false;
            }

            for (int j = 0; j < cadena1.Length; j++)
            {
                for (int k = j + 1; k < cadena1.Length; k++)
                {
                    if (cadena1[j] == cadena1[k])
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /*
     * Funcion que compara si tienen algo en común las cadenas de caracteres.
     */
    public bool buscarMatching(string cadena1, string cadena2)
    {
        for (int i = 0; i < cadena1.Length; i++)
        {
            if (cadena2.Contains(cadena1[i].ToString()))
            {
                return true;
            }
        }

        return false;
    }

    /*Getter para obtener los numeros aleatorios, nunca repetidos*/
    public int getPredefinedRandomNoRepeatNumbers(int min, int max, List<int> lastNumbs)
    {
        int aux = Random.Range(min, max);

        for (int i = 0; i < lastNumbs.Count; i++)
        {
            while (aux == lastNumbs[i])
            {
                aux = Random.Range(min, max);
                i = 0;
            }
        }

        return aux;
    }
}
