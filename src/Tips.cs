using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the gun screen's tips one after another.
/// </summary>
public class Tips : MonoBehaviour
{
    public Text tipText;
    public string[] tips;

    int tipIndex;

    public void ShowTip()
    {
        tipText.text = tips[tipIndex];
        tipIndex = (tipIndex + 1) % tips.Length;
    }
}
