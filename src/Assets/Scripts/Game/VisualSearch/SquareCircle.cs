using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SquareCircle : MonoBehaviour
{

    private bool square; //Indica si el objeto es cuadratico(true) o circular(false)

    public List<Sprite> shapes;//Formas, 0 cuadrado, 1 circular
 



    /// <summary>
    /// Needs both a `BoxCollider2D` and a `CircleCollider2D`, plus two sprites. Only the collider
    /// matching the shape stays enabled: box for square, circle for circular.
    /// </summary>
    public void newSquareCircle(bool square)
    {

        this.square = square;

        if (square)
        {
            GetComponent<CircleCollider2D>().enabled = false; //Desactiva el collider del oponente, por ejemplo si el objeto es componente cubico, habilita solo el box collider
            this.gameObject.GetComponent<Image>().sprite = shapes[0];
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false; //Desactiva el collider del oponente, por ejemplo si el objeto es componente circular, habilita solo el circle collider
            this.gameObject.GetComponent<Image>().sprite = shapes[1];
        }


    }

	private void OnTriggerEnter2D(Collider2D other)
	{
        // Only circular objects add to the shared static `VisualSearch.qtyCollision`. Square
        // objects never count collisions.
        if (!this.square)
        {
            Debug.Log("Triggered");
            VisualSearch.qtyCollision++;
        }
	}
}
