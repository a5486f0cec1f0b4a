/*
 * Builds the workshop for the current player: it spawns that player's clock under relojHolder and
 * shows one gear per earlier player. Player 6 gets all five gears plus lastReloj.
 */
using UnityEngine;

public class WorkShopManager : MonoBehaviour
{

    public GameObject[] reloj = new GameObject[5];
    [SerializeField] GameObject[] gear = new GameObject[5];
    [SerializeField] GameObject lastReloj;
    [SerializeField] Transform relojHolder;

    private void Awake()
    {
        lastReloj.SetActive(false);
        gear[0].SetActive(false);
        gear[1].SetActive(false);
        gear[2].SetActive(false);
        gear[3].SetActive(false);
        gear[4].SetActive(false);

        // Player numbers 1 to 5 map to reloj indices 0 to 4; player 6 gets no clock here.
        if (GameManager.currentPlayer <= 5)
        {
            Instantiate(reloj[GameManager.currentPlayer - 1], relojHolder.position, relojHolder.rotation, relojHolder);
        }

        // Shows the first currentPlayer minus one gears, so player 3 gets gear[0] and gear[1];
        // player 1 shows none.
        switch (GameManager.currentPlayer)
        {
            case 2:
                gear[0].SetActive(true);
                break;
            case 3:
                gear[0].SetActive(true);
                gear[1].SetActive(true);
                break;
            case 4:
                gear[0].SetActive(true);
                gear[1].SetActive(true);
                gear[2].SetActive(true);
                break;
            case 5:
                gear[0].SetActive(true);
                gear[1].SetActive(true);
                gear[2].SetActive(true);
                gear[3].SetActive(true);
                break;
            case 6:
                gear[0].SetActive(true);
                gear[1].SetActive(true);
                gear[2].SetActive(true);
                gear[3].SetActive(true);
                gear[4].SetActive(true);
                lastReloj.SetActive(true);
                break;
        }
    }
}
