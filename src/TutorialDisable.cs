/*
 * Hides this object at load when the Nivel01 preference equals 1.
 */
using UnityEngine;

public class TutorialDisable : MonoBehaviour
{
    private void Awake()
    {
        if (PlayerPrefs.GetInt("Nivel01") == 1)
        {
            gameObject.SetActive(false);
        }
    }
}
