/*
 * Applies the sorting layer, sorting order and optional material set in the inspector to the
 * renderer of the sibling ParticleSystem, in edit mode as well as play mode.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[ExecuteInEditMode]
public class ParticleControl : MonoBehaviour {
    ParticleSystem Target;
    Renderer TargetRenderer;
    public Material material;
    public int orderLayer;
    public string sortingLayer = "Default";

    /// <summary>
    /// Can also be run from the context menu. With no material assigned, sorting is still applied
    /// and the renderer keeps its current material.
    /// </summary>
    [ContextMenu("Default Apply")]
    public void Awake () {
        if (GetComponent<ParticleSystem>())
        {
            Target = GetComponent<ParticleSystem>();
            TargetRenderer = Target.GetComponent<Renderer>();
            TargetRenderer.sortingOrder = orderLayer;
            TargetRenderer.sortingLayerName = sortingLayer;

            if (material == null)
            {
                Debug.LogWarning(">>> 要給予的材質球為空");
                return;
            }
            TargetRenderer.material = material;
        }
	}
}
