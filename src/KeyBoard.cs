/*
 * On-screen keyboard that edits a list of InputFields one at a time, with indexPlaceString
 * choosing the current one. newKeyBoard must be called first to attach the fields and pick the
 * letter or number layout. Key buttons then call setLetter, spacePressed and backPressed to edit
 * the current field, while enterPressed or setCurrentIndexInput move to another field.
 * changeAbc123 swaps layouts along with every field's content type, and blockKeyboard locks or
 * unlocks input as a whole.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class KeyBoard : MonoBehaviour {

    private List<InputField> inputs = new List<InputField>();
    public GameObject abcBlock;
    public GameObject numBlock;
    public Button enterABC;
    public Button enterNum;
    public Button changeToABC;
    public Button changeToNum;
    public GameObject generalBlock;

    private int indexPlaceString; 

    void Start()
    {
        indexPlaceString = 0;
    }

    public void newKeyBoard(List<InputField> placeStrings, Boolean allowChange, Boolean startWithABC, Boolean enterAble)
    {
        inputs = placeStrings;
        changeToABC.interactable = allowChange;
        changeToNum.interactable = allowChange;
        abcBlock.SetActive(startWithABC);
        numBlock.SetActive(!startWithABC);
        // With a single field there is nowhere for enter to move, so both enter keys are disabled;
        // enterAble set to false disables them as well.
        if (placeStrings.Count == 1 || !enterAble)
        {
            enterABC.interactable = false;
            enterNum.interactable = false;
        }
        if (!startWithABC)
        {
            for(int i = 0; i < inputs.Count; i++)
            {
                inputs[i].contentType = InputField.ContentType.IntegerNumber;
            }
        }
        
    }

    /// <summary>
    /// The pressed button's GameObject name is the text it types, appended to the current field.
    /// </summary>
    public void setLetter(Button key) {
        inputs[indexPlaceString].text = inputs[indexPlaceString].text + key.name;
    }

    public void spacePressed()
    {
        inputs[indexPlaceString].text = inputs[indexPlaceString].text + " ";
    }

    public void backPressed()
    {
        // The guard keeps Substring from receiving a negative length on an empty field.
        if (inputs[indexPlaceString].text.Length > 0)
        {
            inputs[indexPlaceString].text = inputs[indexPlaceString].text.Substring(0,inputs[indexPlaceString].text.Length - 1);
        }
    }

    public void enterPressed()
    {
        // Moves to the next field but stops at the last one: with 3 fields, index 2 stays 2.
        indexPlaceString = Math.Min(indexPlaceString + 1, inputs.Count - 1);
    }

    public void changeAbc123()
    {
        if(abcBlock.activeSelf)
        {
            numBlock.SetActive(true);
            abcBlock.SetActive(false);
            for (int i = 0; i < inputs.Count; i++)
            {
                inputs[i].contentType = InputField.ContentType.IntegerNumber;
            }
        }else if (numBlock.activeSelf)
        {
            numBlock.SetActive(false);
            abcBlock.SetActive(true);
            for (int i = 0; i < inputs.Count; i++)
            {
                inputs[i].contentType = InputField.ContentType.Standard;
            }
        }
    }

    /// <summary>
    /// Blocking activates generalBlock and makes every field non-interactable. Unblocking selects
    /// each field in turn, which leaves the last field in the list focused.
    /// </summary>
    public void blockKeyboard(Boolean block)
    {
        generalBlock.SetActive(block);
        for(int i = 0; i < inputs.Count; i++)
        {
            inputs[i].interactable = !block;
            if (!block)
            {
                inputs[i].Select();
            }  
        }
    }

    public void setCurrentIndexInput(int currentIndex)
    {
        indexPlaceString = currentIndex;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
