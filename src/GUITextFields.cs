/*
 * Once at Start, appends each entry of Strings, followed by a newline, to the existing text of a
 * GUIText or a TextMesh, chosen by TextType.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextFields : MonoBehaviour
{
    public string[] Strings;

    public TextTypeEnum TextType;

    /// <summary>
    /// Starts at -1 so that the first increment reads index 0.
    /// </summary>
    private int StringCounter = -1;

    public void Start()
    {
        while (this.StringCounter + 1 < this.Strings.Length)
        {
            this.StringCounter++;
            if (this.TextType == TextTypeEnum.GUIText)
            {
                base.GetComponent<GUIText>().text = base.GetComponent<GUIText>().text + this.Strings[this.StringCounter] + "\n";
            }
            if (this.TextType == TextTypeEnum.Text_Mesh)
            {
                base.GetComponent<TextMesh>().text = base.GetComponent<TextMesh>().text + this.Strings[this.StringCounter] + "\n";
            }
        }
    }
}
