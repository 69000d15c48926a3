using UnityEngine;

/// <summary>
/// The swipe tutorial of the level HUD; a HideGameobject button on its panel closes it.
/// </summary>
public class SwipeTutorial : MonoBehaviour
{
    public GameObject tutorialPanel;

    public void ShowSwipeTutorial()
    {
        tutorialPanel.SetActive(true);
    }
}
