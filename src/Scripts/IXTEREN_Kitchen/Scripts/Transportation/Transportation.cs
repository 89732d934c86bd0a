/*
 * Moves one spawned road vehicle in a straight line from its spawn point to a target and reports
 * when it arrives. Create instantiates the prefab, attaches this component and calls Init. Init
 * copies the status, sets the sorting layer and facing, and enables movement. Update then steps
 * the vehicle toward TargetPos; on arrival OnFinish fires and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 控制交通物件
/// </summary>

public class Transportation : MonoBehaviour
{
    public delegate void TransportationDelegate(Transportation transportation, SpawnPos spawnPos);
    public TransportationStatus TransportationAbilityValue;

    public bool CanMove = false;

    public TransportationDelegate OnFinish = null;

    public static Transportation Create(GameObject prefab, Vector3 spawnPos, TransportationStatus transportationStatusValue)
    {

        var obj = GameObject.Instantiate(prefab, spawnPos, Quaternion.identity);
        Transportation b = obj.AddComponent<Transportation>();
        b.Init(transportationStatusValue);
        return b;
    }

    public void Init(TransportationStatus value)
    {
        TransportationAbilityValue.SpawnPos = value.SpawnPos;
        TransportationAbilityValue.TargetDir = value.TargetDir;
        TransportationAbilityValue.TargetPos = value.TargetPos;
        TransportationAbilityValue.MoveSpeed = value.MoveSpeed;
        TransportationAbilityValue.StayTime = value.StayTime;
        CanMove = true;
        SortSprite(TransportationAbilityValue.SpawnPos);
        SetTransportationOriented(TransportationAbilityValue.TargetDir);
    }

    /// <summary>
    /// Bottom puts every SpriteRenderer on this object and its children on Road_Front, and Top puts
    /// them on Road_Back; any other SpawnPos leaves the layers as they were.
    /// </summary>
    public void SortSprite(SpawnPos spawnPos)
    {
        switch (spawnPos)
        {
            case SpawnPos.Bottom:
                SpriteRenderer[] SpriteListBottom_L = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

                for (int i = 0; i < SpriteListBottom_L.Length; i++)
                {
                    SpriteListBottom_L[i].sortingLayerName = "Road_Front";
                }
                break;
            case SpawnPos.Top:

                SpriteRenderer[] SpriteListTop_L = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

                for (int i = 0; i < SpriteListTop_L.Length; i++)
                {
                    SpriteListTop_L[i].sortingLayerName = "Road_Back";
                }
                break;
        }
    }

    // Use this for initialization
    public virtual void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        if (CanMove)  //CanMove
        {
            MoveToTargetPos();
        }
    }

    /// <summary>
    /// Flips the root by sign only: an x scale of 2 becomes -2 for Right and stays 2 for Left.
    /// Because Abs is taken first, repeated calls give the same result. The direction is then
    /// passed on to TransportationSelf if one is attached.
    /// </summary>
    public void SetTransportationOriented(TargetDirection targetDirection)
    {
        Vector3 Scaling = transform.localScale;
        Scaling.x = (Mathf.Abs(Scaling.x) * (targetDirection == TargetDirection.Right ? -1 : 1));
        transform.localScale = Scaling;

        TransportationSelf ts = gameObject.GetComponent<TransportationSelf>();

        if (ts != null)
        {
            ts.SetTransportationStatus(targetDirection);
        }
    }

    private void MoveToTargetPos()
    {
        if (transform.position != TransportationAbilityValue.TargetPos)
        {
            // MoveTowards never overshoots, so the position lands exactly on TargetPos and the
            // equality test above becomes true; at MoveSpeed 2 the object moves 2 units per
            // second.
            Vector3 newPos = Vector3.MoveTowards(transform.position, TransportationAbilityValue.TargetPos, Time.deltaTime * TransportationAbilityValue.MoveSpeed);
            transform.position = newPos;
        }
        else
        {
            FinishToTargetPos();
        }
    }

    public virtual void FinishToTargetPos()
    {
        // CanMove is cleared before the callback so Update stops moving this object during the
        // frame before Destroy takes effect.
        CanMove = false;
        OnFinish(this, TransportationAbilityValue.SpawnPos);
        Destroy(gameObject);
    }

    public void SetCurrentTransportationStatus(object sender, TrafficLightChangeEventArgs e)
    {
        // Matches an event-handler signature for traffic light changes: CanPass false halts the
        // vehicle in place and true resumes its movement.
        CanMove = e.CanPass;
        print(">>>CurrentTransportation訊息: " + e.CanPass);
    }
}
