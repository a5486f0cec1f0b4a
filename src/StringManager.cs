/*
 * Runs the timed string puzzle: each frame it counts down from levelTime and checks whether every
 * entry in strings is good. A solve plays the win sound, saves 1 under IDtoActive and loads
 * sceneToLoad three seconds later. Running out of time plays the lose sound and reloads the
 * current scene. The static timer and correct are reset in Awake so a reload starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StringManager : MonoBehaviour
{

    
    public static float timer;
    public float levelTime = 6f;

    public static bool oneError;
    public static int totalStrings;

    [SerializeField] String[] strings;

    [SerializeField] string IDtoActive;
    [SerializeField] string sceneToLoad;

    Fade fade;

    public static bool correct;
    private bool errorSonado;

    private AudioSource audioSource;
    [SerializeField] AudioClip ganarAudio;
    [SerializeField] AudioClip perderAudio;

    private void Awake()
    {
        errorSonado = false;
        correct = false;
        timer = levelTime;
        audioSource = Camera.main.GetComponent<AudioSource>();
        fade = GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>();

    }

    private void Start()
    {
        
    }

    private void Update()
    {

        timer -= Time.deltaTime;
        if (timer < 0)
        {
            // Called every frame once time is up; errorSonado inside Perder limits the lose sound
            // and reload to one run.
            StartCoroutine(Perder());
        }
        if (!correct)
        {
            bool giveTrue = true;
            for (int i = 0; i < strings.Length; i ++)
            {
                if (!strings[i].good)
                {
                    giveTrue = false;
                }
            }

            if (giveTrue)
            {
                // Ganar sets correct before its first yield, so the check above stops it from
                // starting again on the next frame.
                StartCoroutine(Ganar());                
            }

        }
    }

    IEnumerator Perder()
    {
        if (!correct && !errorSonado)
        {
            errorSonado = true;
            Debug.Log("Suena música");
            audioSource.PlayOneShot(perderAudio);
            yield return new WaitForSeconds(0.5f);
            // Rechecked because the puzzle may be solved during the half-second wait.
            if (!correct)
            {
                fade.FadeOn();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }

    IEnumerator Ganar()
    {
        audioSource.PlayOneShot(ganarAudio);
        correct = true;
        Debug.Log("Ganar");
        PlayerPrefs.SetInt(IDtoActive, 1);
        yield return new WaitForSeconds(3f);
        fade.FadeOn();
        SceneManager.LoadScene(sceneToLoad);

        
    }

}
