/*
 * Makes a clock clickable to travel between scenes: a press dips its graphics, and release plays a
 * click, calls FadeOn and loads the next scene. From WorkShop it loads the Inspector-set
 * sceneToLoad; from Shop it always loads WorkShop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reloj : MonoBehaviour
{

    public enum Place
    {
        WorkShop,
        Shop
    }

    /// <summary>
    /// Selects the destination in Clicked; sceneToLoad only matters when this is WorkShop.
    /// </summary>
    public Place place;
    [SerializeField] GameObject highLine;
    [SerializeField] GameObject graphics;
    [SerializeField] string sceneToLoad;

    private bool clicked;

    [SerializeField] Fade fade;

    private AudioSource audioSource;
    [SerializeField] AudioClip clickAudio;

    private void Awake()
    {
        // Clicks play through the main camera's AudioSource, so the scene needs a camera tagged
        // MainCamera that has that component.
        audioSource = Camera.main.GetComponent<AudioSource>();
        highLine.SetActive(false);
        fade = GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>();
    }

    private void OnMouseEnter()
    {
        highLine.SetActive(true);
    }

    private void OnMouseExit()
    {
        if (clicked)
        {
            graphics.transform.Translate(0, +0.05f, 0);
        }
        highLine.SetActive(false);
    }

    private void OnMouseDown()
    {
        clicked = true;
        graphics.transform.Translate(0, -0.05f, 0);
    }

    private void OnMouseUp()
    {
        clicked = false;
        StartCoroutine(Clicked());
        graphics.transform.Translate(0, +0.05f, 0);
    }

    public IEnumerator Clicked()
    {
        audioSource.PlayOneShot(clickAudio);
        fade.FadeOn();
        yield return new WaitForSeconds(0.65f);
        if(place == Place.WorkShop)
        {
            SceneManager.LoadScene(sceneToLoad);
        }
        else
        {
            SceneManager.LoadScene("WorkShop");
        }
    }

}
