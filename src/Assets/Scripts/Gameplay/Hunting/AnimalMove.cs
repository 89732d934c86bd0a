using UnityEngine;
public class AnimalMove : MonoBehaviour
{
    public int rollSpeed;

    // Update is called once per frame
    public void Update()
    {
        MoveAnimals();
    }
    private void MoveAnimals()
    {
        // Moves straight down at rollSpeed units per second, independent of frame rate.
        transform.Translate(new Vector3(0, -1 * rollSpeed * Time.deltaTime, 0));
    }

}
