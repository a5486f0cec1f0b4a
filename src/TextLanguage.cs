/*
 * Sets a UI Text to its ES or EN string once, in Awake, from the saved Language preference.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLanguage : MonoBehaviour
{
    [SerializeField] string ES;
    [SerializeField] string EN;
    [SerializeField] int maxTextSizeEN = 41;
    Text thisText;

    private void Awake()
    {
        thisText = GetComponent<Text>();
        if (PlayerPrefs.GetString("Language") == "ES")
        {
            thisText.text = ES;
        }
        else
        {
            // Only the EN branch caps the best-fit size, at 41 by default.
            thisText.resizeTextMaxSize = maxTextSizeEN;
            thisText.text = EN;
        }
    }
}
