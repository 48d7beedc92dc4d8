/*
 * Every fixed step reads the Language preference. For Russian or English it sets the GUIText font,
 * and its text as well when ChangeText is true, from the matching fields. Any other value leaves
 * both unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class GUITextLanguage : MonoBehaviour
{
    public bool ChangeText = true;

    public string RussianText;

    public string EnglishText;

    public Font RussianFont;

    public Font EnglishFont;

    public void FixedUpdate()
    {
        if (PlayerPrefs.GetString("Language") == "Russian")
        {
            if (this.ChangeText)
            {
                base.GetComponent<GUIText>().text = this.RussianText;
            }
            base.GetComponent<GUIText>().font = this.RussianFont;
        }
        if (PlayerPrefs.GetString("Language") == "English")
        {
            if (this.ChangeText)
            {
                base.GetComponent<GUIText>().text = this.EnglishText;
            }
            base.GetComponent<GUIText>().font = this.EnglishFont;
        }
    }
}
