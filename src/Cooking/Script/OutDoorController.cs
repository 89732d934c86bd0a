/*
 * Builds and animates the street backdrop of the cooking scene, mirrored for left- or right-hand
 * traffic through DriveSign. Start holds the cooking timer, schedules it to start five seconds
 * later and calls InitializeOutDoor. InitializeOutDoor loads street, landmark and vehicle prefabs
 * from Resources by country, places them relative to the camera viewport and starts slide-in
 * coroutines. The intro chains coroutines: the zebra crossing slides off, jumps to the far side
 * and slides back, which sets loadingFinish. Meanwhile the representative vehicle drives out, and
 * only then does TransportationController start. Until loadingFinish is set, Update steps the
 * crossing's sprites by how far it has travelled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using Facebook.Unity;
using Assets.Resource.MainMenu;

public class OutDoorController : MonoBehaviour
{
    #region 參數

    /// <summary>
    /// The country name selects the Resources subfolder and the prefab name prefix for the street
    /// and landmark prefabs.
    /// </summary>
    public CountryCategory OutDoorCountryCategory = CountryCategory.UK;
    public DriveDirection OutDoorDriveDirection = DriveDirection.LeftDrive;

    private bool isBottomGroundAllowed = true;
    private bool isTopGroundAllowed = true;
    private bool isAirAllowed = true;
    private bool isTransportationAllowed = true;

    [Header("[天空Controller]")]
    public SkyController SkyController;
    public SkyTimeCategory SkyTimeEnum;
    public Transform LandMarkObjPos;
    public GameObject NextLandMarkObj;
    public GameObject CurrentLandMarkObj;
    public GameObject PreviousLandMarkObj;
    public GameObject PrePreviousLandMarkObj;
    public string NextLandMarkObjStr;
    public string CurrentLandMarkObjStr;
    public string PreviousLandMarkObjStr;
    public string PrePreviousLandMarkObjStr;

    [Header("[交通工具Controller]")]
    public TransportationController TransportationController;
    public GameObject RepresentTransportation;
    public string RepresentTransportationStr;
    public Transform SpawnPos_Bottom_R;
    public Transform SpawnPos_Bottom_L;
    /// <summary>
    /// Set in InitializeOutDoor to ZebraCrossingPos_Target times DriveSign: 2.65 for right drive,
    /// -2.65 for left. Update measures the crossing's travel from this point.
    /// </summary>
    private float ZebraCrossingPos_Original;
    private float ZebraCrossingPos_Target = 2.65f;
    /// <summary>
    /// Added to the target to get the exit point, so right drive slides to -4.65 and left drive to
    /// 4.65 before the crossing jumps to the opposite sign.
    /// </summary>
    private float ZebraCrossingPos_Offset = 2f;
    public GameObject ZebraCrossingObj;
    public Sprite[] ZebraCrossingLSpriteArray;
    public Sprite[] ZebraCrossingRSpriteArray;
    /// <summary>
    /// Index of the next crossing sprite for Update to show; it only increases.
    /// </summary>
    int currentZebraCrossingStatus = 0;
    /// <summary>
    /// Travel needed per sprite step, computed as the absolute value of 2 × 2.65 divided by the
    /// sprite count: 5.3 / 4 = 1.325 with four sprites.
    /// </summary>
    float eachZebraCrossingStatusDistance = 0f;
    public GameObject TrafficLightObj;
    public event EventHandler<TrafficLightChangeEventArgs> OnTrafficLightChange;
    Animator trafficLightAni;
    /// <summary>
    /// One args object is reused for every OnTrafficLightChange raise, so listeners holding it see
    /// it change.
    /// </summary>
    public TrafficLightChangeEventArgs TrafficLightArgs = new TrafficLightChangeEventArgs();
    /// <summary>
    /// Starts true; SetTrafficLightStatus flips it on each call.
    /// </summary>
    bool canPassZebraCrossing = true;

    public Transform StreetObjPos;
    public GameObject CurrentStreetObj;
    public GameObject PreviousStreetObj;
    public string CurrentStreetObjStr;
    public string PreviousStreetObjStr;

    // 右方行駛 +1、左方行駛 -1 (the mirror factor of the street positions)
    private int DriveSign { get { return OutDoorDriveDirection == DriveDirection.RightDrive ? 1 : -1; } }

    public bool OutDoorDataLoadFinish = false;
    /// <summary>
    /// Set only by SetCloseShotStatusEnter. It gates both Update's sprite stepping and the intro in
    /// InitializeOutDoor.
    /// </summary>
    private bool loadingFinish = false;

    #endregion

    #region 事件

    private void Awake()
    {
        // Awake runs before Start, so SkyTimeEnum already holds the menu's choice when
        // InitializeOutDoor starts the SkyController.
        SkyTimeEnum = MainMenuController._SkyTimeEnum;
    }

    void Start()
    {
        PauseCooking();
        // Invoke finds StartCooking by its name, so renaming that method silently stops the timer
        // from starting.
        Invoke("StartCooking", 5f);
        InitializeOutDoor();
    }

    void Update()
    {
        if (!loadingFinish)
        {
            // Each step fires once the crossing has moved farther than the step distance times the
            // number of steps shown. The bound uses the L array's length while right drive indexes
            // the R array, so both arrays need the same length. With 4 sprites, the switches come
            // past 0, 1.325, 2.65 and 3.975 units.
            if ((Mathf.Abs(ZebraCrossingObj.transform.position.x - ZebraCrossingPos_Original) > eachZebraCrossingStatusDistance * currentZebraCrossingStatus) && currentZebraCrossingStatus < ZebraCrossingLSpriteArray.Length)
            {
                switch (OutDoorDriveDirection)
                {
                    case DriveDirection.RightDrive:
                        ZebraCrossingObj.GetComponent<SpriteRenderer>().sprite = ZebraCrossingRSpriteArray[currentZebraCrossingStatus];
                        break;
                    case DriveDirection.LeftDrive:
                        ZebraCrossingObj.GetComponent<SpriteRenderer>().sprite = ZebraCrossingLSpriteArray[currentZebraCrossingStatus];
                        break;
                    default:
                        break;
                }
                currentZebraCrossingStatus++;
            }
        }
    }

    #endregion

    #region 初始化戶外場景

    public void InitializeOutDoor()
    {
        SkyController.StartSkyController();
        // The intro runs only on the first pass, before SetCloseShotStatusEnter sets
        // loadingFinish.
        if (!loadingFinish)
        {
            RepresentTransportation.GetComponent<Animator>().Play("RepresentTransportation_Idle");
            StartCoroutine(SetCloseShotStatusExit());
        }
        ZebraCrossingPos_Original = (ZebraCrossingPos_Target) * DriveSign;
        ZebraCrossingObj.transform.position = new Vector3(ZebraCrossingPos_Original, ZebraCrossingObj.transform.position.y, ZebraCrossingObj.transform.position.z);
        eachZebraCrossingStatusDistance = Mathf.Abs(ZebraCrossingPos_Original * 2) / ZebraCrossingRSpriteArray.Length;

        // Multiplying by DriveSign * -1 negates x for right drive and keeps it for left, so the
        // positions set in the scene are the left-drive ones; x = 3 becomes -3 under right drive.
        RepresentTransportation.transform.position = new Vector3(RepresentTransportation.transform.position.x * DriveSign * -1, RepresentTransportation.transform.position.y, RepresentTransportation.transform.position.z);

        TrafficLightObj.transform.localPosition = new Vector3(TrafficLightObj.transform.localPosition.x * DriveSign * -1, TrafficLightObj.transform.localPosition.y, TrafficLightObj.transform.localPosition.z);
        trafficLightAni = TrafficLightObj.GetComponent<Animator>();


        // The vehicle prefab is parented under the first child of RepresentTransportation, so it
        // moves with that object and is destroyed with it.
        GameObject tempTransportation = Instantiate((GameObject)Resources.Load("MainMenu/Prefab/Transportation/" + RepresentTransportationStr), RepresentTransportation.transform.GetChild(0).transform.position, Quaternion.identity, RepresentTransportation.transform.GetChild(0).transform);

        tempTransportation.AddComponent<Transportation>();

        tempTransportation.GetComponent<Transportation>().SortSprite(SpawnPos.Bottom);
        // Left is the fallback for any other drive direction.
        TargetDirection TargetD = TargetDirection.Left;
        switch (OutDoorDriveDirection)
        {
            case DriveDirection.LeftDrive:
                TargetD = TargetDirection.Left;
                break;
            case DriveDirection.RightDrive:
                TargetD = TargetDirection.Right;
                break;
            default:
                break;
        }
        tempTransportation.GetComponent<Transportation>().SetTransportationOriented(TargetD);

        // The country name appears twice in the path: once as the folder and once as the prefab
        // name prefix before CurrentStreetObjStr.
        GameObject tempCurrentStreetObj = Instantiate((GameObject)Resources.Load("Cooking/Prefab/OutDoor/StreetObject/" + OutDoorCountryCategory.ToString() + "/" + OutDoorCountryCategory.ToString() + CurrentStreetObjStr), CurrentStreetObj.transform.position, Quaternion.identity, CurrentStreetObj.transform);
        GameObject tempPreviousStreetObj = Instantiate((GameObject)Resources.Load("Cooking/Prefab/OutDoor/StreetObject/" + OutDoorCountryCategory.ToString() + "/" + OutDoorCountryCategory.ToString() + PreviousStreetObjStr), PreviousStreetObj.transform.position, Quaternion.identity, PreviousStreetObj.transform);

        // Passing -posZ as the viewport depth converts points that lie at the camera's distance
        // from z = 0.
        float posZ = Camera.main.transform.position.z;
        // In viewport units, 1.5 is half a screen past the right edge and -0.5 is half a screen
        // past the left edge, so the incoming pieces start out of view on the side chosen by drive
        // direction.
        float tempHValue = OutDoorDriveDirection == DriveDirection.RightDrive ? 1.5f : -0.5f;
        Vector3 tempHPos = new Vector3(tempHValue, 0, -posZ);
        tempHPos = Camera.main.ViewportToWorldPoint(tempHPos);

        PreviousStreetObj.transform.position = StreetObjPos.position;
        CurrentStreetObj.transform.position = new Vector3(tempHPos.x, CurrentStreetObj.transform.position.y, CurrentStreetObj.transform.position.z);

        // The slide target mirrors that x across world x = 0, so 12 becomes -12. SetStreetObjEnter
        // moves StreetObjPos there.
        Vector3 targetHPos = new Vector3(-tempHPos.x, CurrentStreetObj.transform.position.y, CurrentStreetObj.transform.position.z);

        StartCoroutine(SetStreetObjEnter(targetHPos));


        GameObject tempNextLandMarkObj = Instantiate((GameObject)Resources.Load("Cooking/Prefab/OutDoor/LandMarkObject/" + OutDoorCountryCategory.ToString() + "/" + OutDoorCountryCategory.ToString() + NextLandMarkObjStr), NextLandMarkObj.transform.position, Quaternion.identity, NextLandMarkObj.transform);
        GameObject tempCurrentLandMarkObj = Instantiate((GameObject)Resources.Load("Cooking/Prefab/OutDoor/LandMarkObject/" + OutDoorCountryCategory.ToString() + "/" + OutDoorCountryCategory.ToString() + CurrentLandMarkObjStr), CurrentLandMarkObj.transform.position, Quaternion.identity, CurrentLandMarkObj.transform);
        GameObject tempPreviousLandMarkObj = Instantiate((GameObject)Resources.Load("Cooking/Prefab/OutDoor/LandMarkObject/" + OutDoorCountryCategory.ToString() + "/" + OutDoorCountryCategory.ToString() + PreviousLandMarkObjStr), PreviousLandMarkObj.transform.position, Quaternion.identity, PreviousLandMarkObj.transform);
        GameObject tempPrePreviousLandMarkObj = Instantiate((GameObject)Resources.Load("Cooking/Prefab/OutDoor/LandMarkObject/" + OutDoorCountryCategory.ToString() + "/" + OutDoorCountryCategory.ToString() + PrePreviousLandMarkObjStr), PrePreviousLandMarkObj.transform.position, Quaternion.identity, PrePreviousLandMarkObj.transform);

        // Viewport x values 0, 0.5 and 1 are the left edge, the center and the right edge of the
        // screen.
        Vector3 tempPrePreviousLandMarkPos = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0, -posZ));
        Vector3 tempPreviousLandMarkPos = Camera.main.ViewportToWorldPoint(new Vector3(.5f, 0, -posZ));
        Vector3 tempCurrentLandMarkPos = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0, -posZ));
        Vector3 tempNextLandMarkPos = Camera.main.ViewportToWorldPoint(new Vector3(tempHValue, 0, -posZ));

        NextLandMarkObj.transform.position = new Vector3(tempNextLandMarkPos.x, NextLandMarkObj.transform.position.y, NextLandMarkObj.transform.position.z);
        // The current and pre-previous x values are multiplied by DriveSign, so for left drive the
        // right-edge and left-edge positions are negated.
        CurrentLandMarkObj.transform.position = new Vector3(tempCurrentLandMarkPos.x * DriveSign, CurrentLandMarkObj.transform.position.y, CurrentLandMarkObj.transform.position.z);
        PreviousLandMarkObj.transform.position = new Vector3(tempPreviousLandMarkPos.x, PreviousLandMarkObj.transform.position.y, PreviousLandMarkObj.transform.position.z);
        PrePreviousLandMarkObj.transform.position = new Vector3(tempPrePreviousLandMarkPos.x * DriveSign, PrePreviousLandMarkObj.transform.position.y, PrePreviousLandMarkObj.transform.position.z);


        // Landmarks slide toward the left edge for right drive and toward the right edge for left
        // drive.
        float tempPos = (OutDoorDriveDirection == DriveDirection.RightDrive) ? 0 : 1;
        Vector3 tempPos2 = new Vector3(tempPos, 0, -posZ);

        tempPos2 = Camera.main.ViewportToWorldPoint(tempPos2);

        Vector3 TargetPos = new Vector3(tempPos2.x, LandMarkObjPos.position.y, LandMarkObjPos.position.z);

        StartCoroutine(SetLandMarkObjEnter(TargetPos));
    }

    #endregion

    #region Timer

    void PauseCooking()
    {
        // Disabling the timer keeps cooking time from running during the five-second intro.
        CookingManager.instance.TimerController.IsEnabled = false;
    }

    void StartCooking()
    {
        CookingManager.instance.TimerController.StartTimerOn();
    }

    #endregion

    #region Coroutines

    IEnumerator SetLandMarkObjEnter(Vector3 landMarkTargetPos)
    {
        while (LandMarkObjPos.position != landMarkTargetPos)
        {
            // Moves at 0.25 units per second. MoveTowards lands exactly on the target, so the
            // exact equality test does end the loop.
            LandMarkObjPos.position = Vector3.MoveTowards(LandMarkObjPos.position, landMarkTargetPos, Time.deltaTime * 0.25f);
            yield return null;
        }
    }

    IEnumerator SetCloseShotStatusExit()
    {
        // The exit target is on the side opposite the crossing's original spot, pushed out by the
        // offset: -4.65 for right drive, 4.65 for left.
        float tempTargetValue = (Mathf.Abs(ZebraCrossingPos_Target + ZebraCrossingPos_Offset) * DriveSign) * -1;
        while (ZebraCrossingObj.transform.position.x != tempTargetValue)
        {
            float tempPosX = Mathf.MoveTowards(ZebraCrossingObj.transform.position.x, tempTargetValue, Time.deltaTime * 0.8f);
            ZebraCrossingObj.transform.position = new Vector3(tempPosX, ZebraCrossingObj.transform.position.y, ZebraCrossingObj.transform.position.z);
            yield return null;
        }

        // Jumps the crossing to the same distance on its starting side, then shows the first
        // sprite again before it slides back in.
        ZebraCrossingObj.transform.position = new Vector3(-tempTargetValue, ZebraCrossingObj.transform.position.y, ZebraCrossingObj.transform.position.z);

        switch (OutDoorDriveDirection)
        {
            case DriveDirection.RightDrive:
                ZebraCrossingObj.GetComponent<SpriteRenderer>().sprite = ZebraCrossingRSpriteArray[0];
                break;
            case DriveDirection.LeftDrive:
                ZebraCrossingObj.GetComponent<SpriteRenderer>().sprite = ZebraCrossingLSpriteArray[0];
                break;
            default:
                break;
        }

        // The animator is turned off before the coroutine starts moving the vehicle, which stops
        // its idle animation from playing.
        RepresentTransportation.GetComponent<Animator>().enabled = false;
        // The crossing's re-entry and the vehicle's exit run at the same time.
        StartCoroutine(SetCloseShotStatusEnter());

        // 只有右方行駛與左方行駛才有此參數
        float representTransportationExitTargetPosX = (OutDoorDriveDirection == DriveDirection.RightDrive ? SpawnPos_Bottom_R.position.x : SpawnPos_Bottom_L.position.x);
        StartCoroutine(SetRepresentTransportationExit(representTransportationExitTargetPosX));
    }

    IEnumerator SetCloseShotStatusEnter()
    {
        // Slides back to ZebraCrossingPos_Original at 0.8 units per second; loadingFinish is set
        // only after the crossing arrives.
        float tempTargetValue = (ZebraCrossingPos_Target) * DriveSign;
        while (ZebraCrossingObj.transform.position.x != tempTargetValue)
        {
            float tempPosX = Mathf.MoveTowards(ZebraCrossingObj.transform.position.x, tempTargetValue, Time.deltaTime * 0.8f);
            ZebraCrossingObj.transform.position = new Vector3(tempPosX, ZebraCrossingObj.transform.position.y, ZebraCrossingObj.transform.position.z);
            yield return null;
        }
        loadingFinish = true;
    }

    IEnumerator SetRepresentTransportationExit(float targetPos)
    {
        while (RepresentTransportation.transform.position.x != targetPos)
        {
            float tempPosX = Mathf.MoveTowards(RepresentTransportation.transform.position.x, targetPos, Time.deltaTime * 1.5f);
            RepresentTransportation.transform.position = new Vector3(tempPosX, RepresentTransportation.transform.position.y, RepresentTransportation.transform.position.z);
            yield return null;
        }

        // TransportationController starts only after the representative vehicle has left and been
        // destroyed.
        Destroy(RepresentTransportation);
        TransportationController.StartTransportationController();
    }

    void SetTrafficLightStatus()
    {
        // The animator gets the flag before it flips, and listeners get it after. On the first
        // call, the animator receives CanPass true while OnTrafficLightChange sends CanPass false.
        trafficLightAni.SetBool("CanPass", canPassZebraCrossing);
        canPassZebraCrossing = (canPassZebraCrossing == true) ? false : true;

        // 要帶數值的
        TrafficLightArgs.CanPass = canPassZebraCrossing;
        OnTrafficLightChange(this.gameObject, TrafficLightArgs);
    }

    IEnumerator SetStreetObjEnter(Vector3 streetTargetPos)
    {
        while (StreetObjPos.position != streetTargetPos)
        {
            // Moves at 0.5 units per second; the loop ends when MoveTowards reaches the target
            // exactly.
            StreetObjPos.position = Vector3.MoveTowards(StreetObjPos.position, streetTargetPos, Time.deltaTime * 0.5f);
            yield return null;
        }
    }

    #endregion
}
