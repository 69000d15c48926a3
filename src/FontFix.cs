/*
 * Reassigns the chosen font to the required Text on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FontFix : MonoBehaviour
{
    public Font theFont;

    void OnEnable()
    {
        GetComponent<Text>().font = theFont;
    }
}
