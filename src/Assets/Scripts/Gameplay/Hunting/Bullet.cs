using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float shootSpeed;
    public float bulletSurvivalTime;
    //接觸獲取方向
    MyTouchScript myTouchScript;
    Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        myTouchScript = Camera.main.GetComponent<MyTouchScript>();
        // Direction is read once at spawn, so later touches don't steer it. Normalizing keeps the
        // speed at shootSpeed whatever the touch vector's length.
        direction = new Vector3(myTouchScript.fireDirection.x,myTouchScript.fireDirection.y,this.transform.position.z).normalized;
        
        // Removed after bulletSurvivalTime seconds even if it hits nothing.
        Destroy(this.gameObject,bulletSurvivalTime);

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += shootSpeed * direction*Time.deltaTime;
    }
}
