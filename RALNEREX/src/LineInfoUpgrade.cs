/*
 * A Unity UI row that shows a name with a current and an optional next-level value, as plain text,
 * as rows of star objects, or as a colored rich-text attribute line. The three-string SetData
 * clears both star rows and then calls the attribute overload with NextLevel as the bonus and
 * isEnhance false. The attribute overload parses its value and bonus as floats and restarts a
 * coroutine from Utils that animates txt_attributeVal over 0.4 seconds; OnDisable stops it.
 */
using RALNEREX.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class LineInfoUpgrade : MonoBehaviour
{
    public Image Img_Icon;

    public Text Txt_Name;
    public Text Txt_Current;
    public Text Txt_NextLevel;
    public GameObject Go_Arrow;

    public GameObject[] ListStarCurrent;
    public GameObject[] ListStarNextLevel;

    [Header("Line Info")]
    public Image img_AttributeFrameEnhance;
    public Sprite sp_upgrade;
    public Sprite sp_enhance;
    public Text txt_attributeName;
    public Text txt_attributeVal;
    public Color Col_Enhance;

    /// <summary>
    /// Parsed numbers from the latest attribute call, passed to the text animation.
    /// </summary>
    float valCurrent = 0;
    float valBonus = 0;
    Coroutine PlayTextCoroutine;
    public void SetData(string Name, string Current, string NextLevel)
    {
        Txt_Name.text = Name;
        Txt_Current.text = Current;

        if(NextLevel != null)
        {
            Txt_NextLevel.text = NextLevel;
            Go_Arrow.SetActive(true);
        }
        else
        {
            Txt_NextLevel.text = string.Empty;
            Go_Arrow.SetActive(false);
        }
        for (int i = 0; i < ListStarNextLevel.Length; i++)
        {
            ListStarNextLevel[i].SetActive(false);
        }
        for (int i = 0; i < ListStarCurrent.Length; i++)
        {
            ListStarCurrent[i].SetActive(false);
        }
        gameObject.SetActive(true);

        // Four arguments resolve to the five-parameter overload, so a non-null NextLevel also
        // appears as a green "+NextLevel" in the attribute text.
        SetData(Name, Current, NextLevel, false);
    }

    public void SetData(string AttributeName, string AttributeValue, string AttributeBonus = null, bool isEnhance = false, bool isMaxEnhance = false)
    {
        if(img_AttributeFrameEnhance != null)
        {
            img_AttributeFrameEnhance.enabled = isEnhance;
        }

        if(txt_attributeName != null)
        {
            txt_attributeName.color = isEnhance ? Col_Enhance : Color.white;
            txt_attributeName.text = AttributeName;
        }
        if (txt_attributeVal != null)
        {
            if(isMaxEnhance == false)
            {
                // For value "10", bonus "5", not enhanced, this gives "<color=#4ACFEC>10</color>
                // <color=#95FFAE>+5</color>".
                txt_attributeVal.text = string.Format("<color={0}>{1}</color> {2}", isEnhance ? "#F8A632" : "#4ACFEC", AttributeValue,
                AttributeBonus != null ? string.Format("<color=#95FFAE>+{0}</color>", AttributeBonus) : string.Empty);

            }
            else
            {
                // At max enhance, the bonus is left out even when one is given.
                txt_attributeVal.text = string.Format("<color={0}>{1}</color>", isEnhance ? "#F8A632" : "#4ACFEC", AttributeValue);
            }
        }

        gameObject.SetActive(true);
        valCurrent = 0;
        valBonus = 0;
        // TryParse leaves 0 when the input is null or not a number, so such values animate as 0.
        float.TryParse(AttributeValue, out valCurrent);
        float.TryParse(AttributeBonus, out valBonus);

        // The object can still be inactive here if a parent is inactive, and Unity cannot start a
        // coroutine on an inactive object.
        if (gameObject.activeInHierarchy == true)
        {
            // Stopping the earlier run keeps two animations from writing the same text at once.
            if(PlayTextCoroutine != null)
            {
                StopCoroutine(PlayTextCoroutine);
            }
            PlayTextCoroutine = StartCoroutine(RALNEREX.Extensions.Utils.PlayTextUpgradeReady(txt_attributeVal, valCurrent, valBonus, 0.4f));
        }
    }

    public void SetData(string Name, int Current, int NextLevel)
    {
        Txt_Name.text = Name;

        Txt_NextLevel.text = string.Empty;
        Txt_Current.text = string.Empty;
        // With Current 3 and five star objects, the first three are shown and the last two hidden.
        for (int i = 0; i < ListStarCurrent.Length; i++)
        {
            if (i < Current)
                ListStarCurrent[i].SetActive(true);
            else
                ListStarCurrent[i].SetActive(false);
        }

        // A NextLevel of 0 or less hides the whole next-level star row and the arrow.
        if(NextLevel > 0)
        {
            for (int i = 0; i < ListStarNextLevel.Length; i++)
            {
                if (i < NextLevel)
                    ListStarNextLevel[i].SetActive(true);
                else
                    ListStarNextLevel[i].SetActive(false);
            }

            Go_Arrow.SetActive(true);
        }
        else
        {
            for (int i = 0; i < ListStarNextLevel.Length; i++)
            {
                ListStarNextLevel[i].SetActive(false);
            }

            Go_Arrow.SetActive(false);
        }
    }

    private void OnDisable()
    {
        if(PlayTextCoroutine != null)
        {
            StopCoroutine(PlayTextCoroutine);
        }
    }
}
