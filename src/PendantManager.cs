/*
 * Keeps one static score shared by every instance, raised or lowered by one per call.
 */
using UnityEngine;

public class PendantManager : MonoBehaviour
{
    public bool pulsarGrande;
    public static int puntos;

    public void Aumentar()
    {
        puntos += 1;
    }

    public void Disminuir()
    {
        puntos -= 1;
    }
}
