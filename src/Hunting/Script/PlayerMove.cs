/*
 * Moves this object right every frame by basicMoveSpeed times the bear speed bonus, which it reads
 * once from the HuntingController on the main camera. It also publishes each frame's step in the
 * static totalSpeed.
 */
using UnityEngine;

[System.Serializable]

public class PlayerMove : MonoBehaviour
{
    public float basicMoveSpeed;

    [SerializeField]
    static public Vector3 totalSpeed;

    public float bearsPlusSpeed;

    HuntingController huntingController;

    public bool canShoot = true;

    // Use this for initialization
    void Start()
    {
        huntingController = Camera.main.GetComponent<HuntingController>();

        bearsPlusSpeed = huntingController.bearSpeedBonus;
    }

    // Update is called once per frame
    void Update()
    {
        totalSpeed = new Vector3((bearsPlusSpeed * basicMoveSpeed) * Time.deltaTime, 0, 0);

        transform.position += totalSpeed;
    }
}
