/*
 * Applies sortLayer and sortLv to this particle system's renderer once on Start, in edit mode as
 * well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortParticle : MonoBehaviour
{
    public string sortLayer;
    public int sortLv = 5;
    void Start()
    {
        GetComponent <ParticleSystem>().GetComponent<Renderer> ().sortingOrder = sortLv;
        GetComponent <ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortLayer;
    } 
}
