using UnityEngine;
using UnityEngine.UI;

public class ASetOfResult : MonoBehaviour
{
    public GameObject label;
    public Transform labelParent;

    //generates a new set of results in a horizontal view.
    //returns if its good or bad to be pasted on the table
    public bool newSetOfResult(string[] result) {
        // The row colour and the return value depend only on the last element; "False" turns the
        // row red. "True"/"False" cells never become labels, and an empty array returns false.
        bool found = false;
        for (int i = 0; i < result.Length; i++)
        {
            if (result[result.Length-1].Equals("False")) {
                GetComponent<Image>().color = new Color32(255, 87, 87, 255);
            }
            else
            {
                found = true;
            }
            if (!result[i].Equals("False") && !result[i].Equals("True")) { 
                GameObject txt = Instantiate(label, labelParent);
                LabelGenerator lg = txt.GetComponent<LabelGenerator>();
                lg.newLabel(result[i]);
            }
            
        }
        return found;
    }
}
