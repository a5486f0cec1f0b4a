/*
 * Plays a timed scene that the player can fast-forward by holding the left mouse button, then
 * loads sceneToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpeedUp : MonoBehaviour
{
    private bool clicking;

    [SerializeField] float timeToWait;
    [SerializeField] string sceneToLoad;

    [SerializeField] int IDPlayer;

    private void Awake()
    {
        PlayerPrefs.SetInt("CurrentPlayer", IDPlayer + 1);
        GameManager.currentPlayer = IDPlayer + 1;
        StartCoroutine(Waiting());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            clicking = true;
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            clicking = false;
        }
        Time.timeScale = clicking ? 3f : 1f;
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(timeToWait);
        // WaitForSeconds uses scaled time, so holding the button throughout turns a timeToWait of
        // 9 into 3 real seconds; timeScale persists across scene loads, so it is reset here.
        Time.timeScale = 1f;
       
        SceneManager.LoadScene(sceneToLoad);
    }




}
