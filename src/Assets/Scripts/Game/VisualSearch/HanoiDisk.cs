/*
 * Configures a HanoiDisk UI image: its weight picks its colour and width, and its place among its
 * siblings serves as its stacking order, read and set through the sibling index.
 */
using UnityEngine;
using UnityEngine.UI;

public class HanoiDisk : MonoBehaviour
{

    private int peso; //Menor peso disco mas pequeño (0,1,2,3,4) rojo,verde,azul,amarillo,morado (50,70,90,110,130)
    
    private readonly Color32 ROJO = new Color32(255, 0, 0, 255);
    private readonly Color32 VERDE = new Color32(0, 255, 0, 255);
    private readonly Color32 AZUL = new Color32(0, 0, 255, 255);
    private readonly Color32 AMARILLO = new Color32(255, 255, 0, 255);
    private readonly Color32 MORADO = new Color32(255, 0, 255, 255);

    /// <summary>
    /// Weights 0 to 4 give widths 50, 70, 90, 110 and 130 and the colours in the constants above.
    /// Any other weight keeps width 100 and leaves the colour unchanged; the height is always 30.
    /// </summary>
    public void newHanoiDisk(int peso)
    {
        this.peso = peso;
        int widthScaled = 100 ;

        switch (peso)
        {
            case 0:
                GetComponent<Image>().color = ROJO;
                widthScaled = 50;
                break;
            case 1:
                GetComponent<Image>().color = VERDE;
                widthScaled = 70;
                break;
            case 2:
                GetComponent<Image>().color = AZUL;
                widthScaled = 90;
                break;
            case 3:
                GetComponent<Image>().color = AMARILLO;
                widthScaled = 110;
                break;
            case 4:
                GetComponent<Image>().color = MORADO;
                widthScaled = 130;
                break;
        }

        GetComponent<RectTransform>().sizeDelta = new Vector2(widthScaled, 30); //Escala el objeto en X.Y
        // Places the new disk first among its siblings.
        transform.SetAsFirstSibling()
;    }

    public void setNewOrderAsChild(int order)
    {
        transform.SetSiblingIndex(order);
    }

    /// <summary>
    /// Returns the same index that setNewOrderAsChild writes.
    /// </summary>
    public int getCurrentOrder()
    {
        return transform.GetSiblingIndex();
    }

    public int getPeso()
    {
        return peso;
    }




}
