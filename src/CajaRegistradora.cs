/*
 * Makes an object play a sound when clicked, with the same hover highlight and press dip as the
 * other clickable props. Input is ignored while GameManager.canClick is false, and Update hides
 * the highlight in that state.
 */
using UnityEngine;

public class CajaRegistradora : MonoBehaviour
{
    [SerializeField] GameObject highLine;
    [SerializeField] GameObject graphics;
    [SerializeField] AudioSource audioSource;
    [SerializeField] AudioClip sound;

    private bool clicked;

    private void Awake()
    {
        highLine.SetActive(false);
    }

    private void Update()
    {
        if (!GameManager.canClick)
        {
            highLine.SetActive(false);
        }
    }

    private void OnMouseEnter()
    {
        if (!GameManager.canClick)
        {
            return;
        }
        highLine.SetActive(true);
    }

    private void OnMouseExit()
    {
        if (!GameManager.canClick)
        {
            return;
        }
        if (clicked)
        {
            graphics.transform.Translate(0, +0.05f, 0);
        }
        highLine.SetActive(false);
    }

    private void OnMouseDown()
    {
        if (!GameManager.canClick)
        {
            return;
        }
        clicked = true;
        // Lowers the graphics by 0.05 units while the button is held; OnMouseUp or OnMouseExit
        // lifts them back.
        graphics.transform.Translate(0, -0.05f, 0);
    }

    private void OnMouseUp()
    {
        if (!GameManager.canClick)
        {
            return;
        }
        clicked = false;
        Clicked();
        graphics.transform.Translate(0, +0.05f, 0);
    }

    private void Clicked()
    {
        // PlayOneShot lets repeated clicks overlap instead of cutting each other off.
        audioSource.PlayOneShot(sound);
    }
}
