using UnityEngine;
using UnityEngine.UI;

public class RandomPay : MonoBehaviour
{
    public Sprite[] payHands;
    // Start is called before the first frame update
    void Start()
    {
        // The int Range excludes Length, so the index stays valid as long as payHands is not
        // empty.
        gameObject.GetComponent<Image>().sprite = payHands[Random.Range(0, payHands.Length)];
    }
}
