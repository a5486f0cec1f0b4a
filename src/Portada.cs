/*
 * Runs the title screen: picking a language saves it and swaps flats for buttons, and Jugar plays
 * a click, fades and loads Shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portada : MonoBehaviour
{
    [SerializeField] GameObject buttons;
    [SerializeField] GameObject flats;
    Fade fade;
    AudioSource audioSource;
    [SerializeField] AudioClip clickedAudio;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        fade = GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>();
        buttons.SetActive(false);
        flats.SetActive(true);
    }

    public void Salir()
    {
        Application.Quit();
    }

    public void Jugar()
    {
        StartCoroutine(JugarAnim());
    }

    public void SelectLanguage(string language)
    {
        // TextLanguage reads this key only in its Awake, so texts already loaded keep their
        // language.
        PlayerPrefs.SetString("Language", language);
        audioSource.PlayOneShot(clickedAudio);
        buttons.SetActive(true);
        flats.SetActive(false);
    }


    IEnumerator JugarAnim()
    {
        audioSource.PlayOneShot(clickedAudio);
        fade.FadeOn();
        // Half a second of scaled time passes between FadeOn and loading Shop.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene("Shop");
    }
}
