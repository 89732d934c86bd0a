using UnityEngine;

public class FacePosition : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Looks up "Player" by name every frame and snaps onto it.
        this.transform.position = GameObject.Find("Player").transform.position;
    }
}
