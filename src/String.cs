/*
 * Tracks whether one rotatable string piece has both ends connected, adding itself to
 * StringManager.totalStrings in Awake.
 */
using UnityEngine;

public class String : MonoBehaviour
{
    [SerializeField] GameObject stringGraphics;
    [SerializeField] CheckString[] checkString = new CheckString[2];

    private AudioSource audioSource;
    [SerializeField] AudioClip cadenaClick;

    public bool good;

    private void Awake()
    {
        StringManager.totalStrings += 1;
        audioSource = Camera.main.GetComponent<AudioSource>();
    }

    private void Update()
    {
        // good is recomputed every frame, so rotating a piece away after connecting clears it
        // again.
        if (checkString[0].enganchado && checkString[1].enganchado)
        {
            good = true;
        }
        else
        {
            good = false;
            
        }

        
    }

    public void Rotate90()
    {
        // Once StringManager reports the puzzle solved, clicks no longer rotate the piece or play
        // the sound.
        if (!StringManager.correct)
        {
            audioSource.PlayOneShot(cadenaClick);
            stringGraphics.transform.Rotate(0, 0, -90);
        }
    }

    private void Correct()
    {
        Debug.Log("Bien Hecho");
    }
    private void Incorrect()
    {
        Debug.Log("Esta mal");
    }
}
