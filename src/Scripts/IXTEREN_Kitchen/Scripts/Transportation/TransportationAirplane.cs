/*
 * Flies an airplane through a list of waypoints at a fixed 3.5 units per second, firing an
 * Animator trigger for each new waypoint. On reaching the second-to-last waypoint it raises
 * OnTakeOff and waits five seconds before heading for the last one. On reaching the last waypoint
 * it raises OnFinish and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飛機控制類
/// </summary>
public class TransportationAirplane : MonoBehaviour
{
    public delegate void TransportationDelegate(TransportationAirplane transportation, SpawnPos spawnPos);

    public List<Vector3> TransportationAirPathList;
    private Vector3 targetPos;
    private int currentPathIndex = 0;
    private Animator airplaneAni;
    private bool isFlight = false;

    public TransportationDelegate OnFinish = null;
    public TransportationDelegate OnTakeOff = null;

    void Awake()
    {
        airplaneAni = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {
        // The path list must hold at least one point; the first target is index 0 and gets no
        // animator trigger.
        targetPos = TransportationAirPathList[currentPathIndex];
        isFlight = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFlight)
        {
            if (Vector3.Distance(this.gameObject.transform.position, targetPos) < 0.01f)
            {
                // Clearing isFlight keeps the arrival check from starting the coroutine again on
                // later frames while it waits.
                isFlight = false;
                StartCoroutine(SetNextTarget());
            }
            else
            {
                this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, targetPos, Time.deltaTime * 3.5f);
            }

        }
    }

    IEnumerator SetNextTarget()
    {
        currentPathIndex++;
        // With 4 points: reaching points 0 and 1 moves the index to 1 and 2 and flight continues.
        // Reaching point 2 makes it 3, the last index, so OnTakeOff fires and the plane waits 5 s.
        // Reaching point 3 makes it 4 and ends the flight.
        if (currentPathIndex < TransportationAirPathList.Count - 1)
        {
            SetAirplaneStatus();
        }
        else if (currentPathIndex == TransportationAirPathList.Count - 1)
        {
            OnTakeOff(this, SpawnPos.Air);
            yield return new WaitForSeconds(5);
            SetAirplaneStatus();
        }
        else if (currentPathIndex >= TransportationAirPathList.Count)
        {
            OnFinish(this, SpawnPos.Air);
            Destroy(this.gameObject);
        }
        isFlight = true;
    }


    private void SetAirplaneStatus()
    {
        targetPos = TransportationAirPathList[currentPathIndex];
        // Trigger names follow the new index, e.g. Trigger_2 when heading for point 2.
        airplaneAni.SetTrigger("Trigger_" + currentPathIndex);
    }
}
