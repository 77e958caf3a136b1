/*
 * Sets an image's sprite and visibility and stores a string that callers read back with getValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockAudiometer : MonoBehaviour {
    
    public Image blockImage;
    private string value;

    /// <summary>
    /// Transparent keeps the sprite assigned but sets alpha to 0; otherwise the image is opaque
    /// white, so the sprite shows in its own colours.
    /// </summary>
    public void setBlockParameter(Sprite image, string value, bool transparent)
    {
        blockImage.sprite = image;
        this.value = value;
        if (!transparent) {
            blockImage.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            blockImage.color = new Color32(255, 255, 255, 0);
        }
        
    }

    public string getValue()
    {
        return value;
    }
}
