/*
 * Sets the text of its assigned UI Text label through newLabel.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class LabelGenerator : MonoBehaviour{

    public Text label;

    public void newLabel(String text)
    {
        label.text = text;
    }

}
