/*
 * Translates the object along its own axes every frame: down by rollSpeed per second, and sideways
 * by 2 per second. It moves left while y is between -1 and 1.5 and x is positive, and right
 * otherwise.
 */
using UnityEngine;

public class SheepMove : MonoBehaviour
{

    public int rollSpeed;

    public void Update()
    {
        Type01Move();
    }

    void Type01Move()
    {
        //get the x and y value
        float temp_y, temp_x;

        Vector3 temp = this.transform.position;

        temp_x = temp.x;

        temp_y = this.transform.position.y;

        this.transform.Translate(new Vector3(temp_y < 1.5 && temp_y > -1 && temp_x > 0 ? -2 * Time.deltaTime : 2 * Time.deltaTime, -1 * rollSpeed * Time.deltaTime, 0));
    }

}
