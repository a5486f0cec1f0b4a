/*
 * Keeps static state that other scripts share, reset on each Awake: the click switch and the
 * current player (1 when unset). It also plays the paper sound and activates the first animation.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static bool canClick;
    public static int currentPlayer;

    [SerializeField] GameObject firstAnimation;
    [SerializeField] AudioClip papelAudio;

    private AudioSource audioSource;

    private void Awake()
    {
        canClick = true;
        currentPlayer = PlayerPrefs.GetInt("CurrentPlayer", 1);
        // Needs the MainCamera-tagged camera with an AudioSource.
        audioSource = Camera.main.GetComponent<AudioSource>();
    }

    public void SonidoPapel()
    {
        audioSource.PlayOneShot(papelAudio);
    }

    public void ActivateFirstAnimation()
    {
        firstAnimation.SetActive(true);
    }
}
