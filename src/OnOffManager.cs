/*
 * Button handlers that play the click sound, then hide or show the given object.
 */
using UnityEngine;

public class OnOffManager : MonoBehaviour
{
    public AudioSource buttonAudioSource;

    public void SetFasle(GameObject g)
    {
        buttonAudioSource.Play();
        g.SetActive(false);
    }

    public void SetActive(GameObject g)
    {
        buttonAudioSource.Play();
        g.SetActive(true);
    }
}
