using UnityEngine;

public class SlowSpeed : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D ColliderElement)
    {
        if (ColliderElement.tag.Equals("Ball"))
        {
            // This gravity is lower than the cart's 9, and the tag literal must stay equal to
            // PinballGlobal.BallTagName.
            ColliderElement.GetComponent<Rigidbody2D>().gravityScale = 5;
        }
    }
}
