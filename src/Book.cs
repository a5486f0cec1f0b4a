/*
 * Drives a clickable object that highlights on hover, dips its graphics while pressed and, on
 * release, calls FadeOn and GameManager.SonidoPapel before activating toActive and deactivating
 * toDesactive. Every mouse handler returns early while GameManager.canClick is false. Update
 * clears the highlight in that state so it never lingers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Book : MonoBehaviour
{
    [SerializeField] GameObject highLine;
    [SerializeField] GameObject graphics;
    [SerializeField] GameObject toActive;
    [SerializeField] GameObject toDesactive;
    [SerializeField] GameObject exclamacion;
    [SerializeField] bool eresLibro;
    [SerializeField] bool activarAnimPrinc;

    private bool clicked;

    [SerializeField] Fade fade;

    private GameManager gm;

    private void Awake()
    {
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
        highLine.SetActive(false);
    }

    private void Update()
    {
        // Polled each frame so a highlight shown before clicks were disabled is hidden even
        // without a mouse exit.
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
            // Restores the 0.05 dip from OnMouseDown when the pointer leaves during a press.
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
        graphics.transform.Translate(0, -0.05f, 0);
    }

    private void OnMouseUp()
    {
        if (!GameManager.canClick)
        {
            return;
        }
        clicked = false;
        StartCoroutine(Clicked());
        graphics.transform.Translate(0, +0.05f, 0);
    }

    public IEnumerator Clicked()
    {
        fade.FadeOn();
        gm.SonidoPapel();
        // The optional steps and the swap below run 0.65 scaled seconds after FadeOn was called.
        yield return new WaitForSeconds(0.65f);

        if (eresLibro)
        {
            exclamacion.SetActive(false);
        }
        if (activarAnimPrinc)
        {
            gm.ActivateFirstAnimation();
        }
        toActive.SetActive(true);
        toDesactive.SetActive(false);
    }

}
