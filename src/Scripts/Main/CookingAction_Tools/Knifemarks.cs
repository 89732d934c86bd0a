using UnityEngine;

public class Knifemarks : MonoBehaviour {

    public GameObject KnifemarksObj;
    public Sprite Knifemarks_Blue;
    public Sprite Knifemarks_Red;
    bool hitFood;      // 判斷是否打中食物

    public delegate void VoidDelegate(bool hit);
    public VoidDelegate OnCut;

    // Use this for initialization
    void Start () {
        //get rid of Knife_marks after 0.25 sec.
        Destroy(gameObject, 0.25f);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    // 用於判斷刀痕是否有打到食材 Used to determine whether the knife hits the ingredients
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "CookingFoodIngredient")
        {
            // The collider is turned off after the first hit, so a mark reports at most one hit.
            gameObject.GetComponent<Collider2D>().enabled = false;
            print("Cut_Blue");
            KnifemarksObj.GetComponent<SpriteRenderer>().sprite = Knifemarks_Blue;
            hitFood = true;
            OnCut(true);
        }

    }

    void OnDestroy()
    {
        // hitFood makes OnCut fire exactly once per mark, either as a hit or as a miss.
        if(!hitFood)
        {
            OnCut(false);
        }
    }
}
