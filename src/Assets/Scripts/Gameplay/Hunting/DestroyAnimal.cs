/*
 * Destroys the animal once it falls to y -2.3. On a HuntingBullet trigger, it removes the bullet
 * and the animal at once, spawns meat, and increments the count keyed by the name minus its
 * seven-character "(Clone)" suffix. It does not refresh the on-screen count.
 */
using System.Collections.Generic;
using UnityEngine;

public class DestroyAnimal : MonoBehaviour
{
    //捕中時生成的物
    string meatPath = "MiniGame/Hunting/Animals/Meat/meat";
    // Update is called once per frame
    void Update()
    {
        if(this.transform.position.y <= -2.3)
        {   
            Destroy(this.gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "HuntingBullet")
        {
            Destroy(col.gameObject);
            //捕中時的肉塊
            GameObject meat = Instantiate(Resources.Load(meatPath),this.transform.position,Quaternion.identity )as GameObject;
            Destroy(this.gameObject);
            AnimalSpawnController._HuntedAnimalsDictionary[this.name.Remove(this.name.Length-7,7)]++;
        }
    }
}
