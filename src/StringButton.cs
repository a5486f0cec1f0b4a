/*
 * Makes a clickable area rotate the String on this object or an ancestor by 90 degrees on mouse
 * release, showing holder while hovered.
 */
using UnityEngine;

public class StringButton : MonoBehaviour
{
    String thisString;
    [SerializeField] GameObject holder;

    private void Awake()
    {
        thisString = GetComponentInParent<String>();
        holder.SetActive(false);
    }

    private void OnMouseUp()
    {
        thisString.Rotate90();
    }

    private void OnMouseEnter()
    {
        holder.SetActive(true);
    }

    private void OnMouseExit()
    {
        holder.SetActive(false);
    }
}
