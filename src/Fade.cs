/*
 * Shows the black overlay for one second of scaled time each time FadeOn is called. It starts
 * hidden.
 */
using System.Collections;
using UnityEngine;

public class Fade : MonoBehaviour
{
    [SerializeField] GameObject black;

    private void Awake()
    {
        black.SetActive(false);
    }

    public void FadeOn()
    {
        StartCoroutine(FadeAnim());
    }

    IEnumerator FadeAnim()
    {
        black.SetActive(true);
        yield return new WaitForSeconds(1f);
        black.SetActive(false);
    }
}
