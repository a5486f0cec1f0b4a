/*
 * Turns a click on this object into a score change through the PendantManager found by tag.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    [SerializeField] private bool puntosPositivos;
    [SerializeField] private bool pendantGrande;

    PendantManager pm;

    private void Awake()
    {
        pm = GameObject.FindGameObjectWithTag("PendantManager").GetComponent<PendantManager>();
    }

    private void OnMouseDown()
    {
        // A positive target gains points only when pendantGrande equals the manager's
        // pulsarGrande; a mismatch loses points.
        if (puntosPositivos)
        {
            if (pendantGrande && pm.pulsarGrande)
            {
                pm.Aumentar();
            }
            else if (!pendantGrande && !pm.pulsarGrande)
            {
                pm.Aumentar();
            }
            else
            {
                pm.Disminuir();
            }
            
        }
        else
        {
            pm.Disminuir();
            Debug.Log("Quitar puntos " + PendantManager.puntos);
        }
    }
}
