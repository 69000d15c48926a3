/*
 * Types a string into textt one character at a time. StartTexting stores the string, clears the
 * display and, after 0.5 seconds, starts TypeText, which appends a letter and plays typingSound
 * every letterPause seconds. Update watches for the display to match the target and then disables
 * the component one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour 
{

    public Text textt;
    public AudioSource audioSource;
    public AudioClip typingSound;

    private string myText;
    public float letterPause = 0.2f;

	public void StartTexting(string s)
	{
		myText = s;
        textt.text = string.Empty;
		Invoke ("Method" , 0.5f);
	}
	
	private void Method()
    {
        StartCoroutine (TypeText ());
    }

    void Update()
    {
        if (textt.text== myText)
        {
            StartCoroutine( disable());
        }
    }

    IEnumerator disable()
    { 
        yield return new WaitForSeconds(1f);
        GetComponent<TextTyper>().enabled = false;
    }

	IEnumerator TypeText()
	{
		// With "Hi" and a letterPause of 0.2, "H" shows at 0.5 s and "i" at 0.7 s. An empty string
		// already matches in Update.
		foreach (char letter in myText.ToCharArray()) 
		{
			textt.text += letter;
            audioSource.PlayOneShot(typingSound);
			yield return new WaitForSeconds (letterPause);
		}
	}
}
