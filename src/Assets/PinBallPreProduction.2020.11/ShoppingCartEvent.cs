/*
 * Handles objects that land in the shopping cart trigger. A ball entering for the first time
 * reports its category through the optional UserDefinedMethod. It then gets heavier gravity, is
 * marked as entered and plays the cart sound. A penguin reports through UserDefinedPenguinMethod.
 * Every entering collider is rescaled, and after a quarter second balls are frozen. Each one is
 * then reparented under the cart object found in Awake.
 */
using Assets.Scripts;
using Assets.Scripts.PinBall;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShoppingCartEvent : MonoBehaviour
{
    private GameObject ShoppingCart;
    public delegate void CustomizationMethodByBallCategory(BallCategory Category);
    public delegate void CustomizationMethodByPenguinCategory(string Category);

    public CustomizationMethodByBallCategory UserDefinedMethod;
    public CustomizationMethodByPenguinCategory UserDefinedPenguinMethod;


    private void Awake()
    {
        ShoppingCart = GameObject.Find("shopping_cart");
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Unity runs an OnTriggerEnter2D that returns IEnumerator as a coroutine, which is what allows
    /// the 0.25-second wait below.
    /// </summary>
    private IEnumerator OnTriggerEnter2D(Collider2D ColliderElement)
    {


        if (ColliderElement.tag.Equals(PinballGlobal.BallTagName))//如果是球
        {
            // The IsAlreadyEntered flag keeps a ball that enters again from reporting its category
            // or playing the sound a second time.
            if (ColliderElement.GetComponent<PinBallBase>().IsAlreadyEntered == false)//第一次進去
            {
                if(UserDefinedMethod != null)
                {
                    UserDefinedMethod(ColliderElement.GetComponent<PinBallBase>().CurrentCategory);
                }

                ColliderElement.GetComponent<Rigidbody2D>().gravityScale = 9;
                ColliderElement.GetComponent<PinBallBase>().IsAlreadyEntered = true;
                gameObject.GetComponent<AudioSource>().Play();
            }
        }
        else if(ColliderElement.tag.Equals(PinballGlobal.PenguinTagName))//如果是企鵝
        {
            if (UserDefinedPenguinMethod != null)
            {
                UserDefinedPenguinMethod(PinballGlobal.PenguinTagName);
            }
        }

        ColliderElement.transform.localScale = GlobalInit.ElementInShoppingCartScaleSize;

        yield return new WaitForSeconds(0.25f);

        if (ColliderElement.tag.Equals(PinballGlobal.BallTagName))//如果是球
        {
            // A Static body no longer moves under physics, so the ball stays where it landed once
            // it is parented to the cart.
            ColliderElement.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }


        ColliderElement.transform.parent = ShoppingCart.transform;//確定小孩為新父結點             

        yield return null;
    }

}
