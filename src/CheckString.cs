/*
 * Flags whether a trigger collider tagged String is touching this object; String reads two of
 * these flags.
 */
using UnityEngine;

public class CheckString : MonoBehaviour
{
    public bool enganchado;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "String")
        {
            enganchado = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "String")
        {
            enganchado = false;
        }
    }

}
