/*
 * A scene-wide instance that, on Awake, registers itself and moves its transform to the world
 * origin. It also hides every SauceObj except the one whose index equals SetSauceType, unless that
 * is AllOpen. Set_LPObject_Pos moves LP_Object through that instance.
 */
using UnityEngine;

public class Liquid_CreateControl : MonoBehaviour
{
    [SerializeField]
    public enum SauceType
    {
        SoySauce = 0,
        SesameOil = 1,
        AllOpen = 2
    }
    [SerializeField]
    public enum ContainerType
    {
        Bowl = 0,
        Cup = 1,
        None = 2
    }

    public SauceType SetSauceType = SauceType.SoySauce;
    public GameObject[] SauceObj;
    public GameObject[] ContainerObj;
    public Transform LP_Object;
    public static Liquid_CreateControl instance;

    void Awake()
    {
        instance = this;
        SetSauceMat();
        transform.position = Vector3.zero;
    }

    public static void Set_LPObject_Pos(Vector3 SetPos)
    {
        instance.LP_Object.position = SetPos;
        Debug.Log(string.Format(">>> {0}物件的位置：{1}", instance.LP_Object.name, SetPos));
    }
    void SetSauceMat()
    {
        if (SetSauceType != SauceType.AllOpen)
        {
            for (int i = 0; i < SauceObj.Length; i++)
            {
                // Index matches the enum value, so SauceObj must follow the order SoySauce,
                // SesameOil.
                if (i != (int)SetSauceType)
                {
                    SauceObj[i].SetActive(false);
                }
            }
        }
    }
}
