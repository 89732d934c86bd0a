using UnityEngine;

/// <summary>
/// Start also runs in the editor, so child sprites are re-layered while editing.
/// </summary>
[ExecuteInEditMode]
public class SortTransportationSprite : MonoBehaviour {

    public string SortLayerName;

	// Use this for initialization
	void Start () {

        SortSpriteLayer();
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void SortSpriteLayer(){
        SpriteRenderer[] SpriteRender2Ds = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

        foreach(SpriteRenderer temp in SpriteRender2Ds){
            // Inactive children are skipped, because GetComponentsInChildren is called without
            // includeInactive.
            temp.sortingLayerName = "Road_Front";
        }
    }

}
