/*
 * Exposes one method that deactivates the object it sits on.
 */
using UnityEngine;

public class HideGameobject : MonoBehaviour
{
    public void HideThis()
    {
        gameObject.SetActive(false);
    }
}
