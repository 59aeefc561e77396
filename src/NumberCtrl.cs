/*
 * Shows a numeric string as a row of pooled digit sprites centered on offsetX at height y.
 * SetValue grows or shrinks the pooled list to the string's length. It then gives each digit its
 * sprite from the NumberSpriteSource and the theme's number color, and scales and places it.
 * ClearValue returns all digits to the pool. The sorting-layer methods switch digits between two
 * layers and need SetValue to have run once, because the list is created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberCtrl : MonoBehaviour
{
    /* fields */
    public NumberSpriteSource source;
    public float y;
    public float offsetX;
    private List<GameObject> digits;

    /* method */
    private void RemoveDigit(GameObject digitObj)
    {
        // Unparented before release, so the pooled object no longer moves with this one.
        digitObj.transform.SetParent(null);
        PoolCtrl.Instance.ReleaseObject(digitObj);
        digits.Remove(digitObj);
    }

    public void SetValue(string str)
    {
        if (digits == null)
        {
            digits = new List<GameObject>();
        }

        // Longer strings shrink: up to 4 characters use 0.5, 5 use 0.4, and 6 or more use 0.3.
        float scale = 0.5f;
        if (str.Length > 4)
        {
            scale = 0.4f;
        }
        if (str.Length > 5)
        {
            scale = 0.3f;
        }

        // Digits are removed from or added at the end until the counts match, so existing ones are
        // reused.
        while (digits.Count != str.Length)
        {
            if (digits.Count > str.Length)
            {
                RemoveDigit(digits[digits.Count - 1]);
            }
            else
            {
                GameObject digit = PoolCtrl.Instance.GetObject(EntityType.Digit);
                digits.Add(digit);
                digit.transform.SetParent(transform, false);
            }
        }

        for (int i = 0; i < digits.Count; i++)
        {
            // '+' maps to sprite 10 and each digit to its own index; any other character makes
            // int.Parse throw.
            int sourceIndex = (str[i] == '+'? 10: int.Parse(str[i].ToString()));
            digits[i].GetComponent<SpriteRenderer>().sprite = source.Get(sourceIndex);
            digits[i].GetComponent<SpriteRenderer>().color = ThemeCtrl.Instance.CurTheme.numberColor;
            digits[i].transform.localScale = new Vector3(scale, scale, 1f);
            // Centers the row: for "128" at scale 0.5 the x positions are offsetX - 0.5, offsetX
            // and offsetX + 0.5.
            digits[i].transform.localPosition = new Vector3(
                offsetX - digits.Count * scale / 2f + scale / 2f + i * scale, y);
        }
    }

    public void ClearValue()
    {
        // Also handles a control whose value was never set, where digits is still null.
        while (digits != null && digits.Count > 0)
        {
            RemoveDigit(digits[digits.Count - 1]);
        }
    }

    public void SetSortingLayerBeforeShooting()
    {
        foreach (GameObject digit in digits)
        {
            digit.GetComponent<SpriteRenderer>().sortingLayerName = "BulletBlockDigit";
        }
    }

    public void SetSortingLayerAfterShooting()
    {
        foreach (GameObject digit in digits)
        {
            digit.GetComponent<SpriteRenderer>().sortingLayerName = "BlockDigit";
        }
    }
}
