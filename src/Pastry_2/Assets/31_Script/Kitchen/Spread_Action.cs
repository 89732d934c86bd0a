/*
 * Lets the player sprinkle a topping onto the food by tapping. The sprite is split either into a
 * grid of splitCountX by splitCountY cells or into circlePiecesCount pie slices, and each piece
 * gets a paw hint. A click finds the piece under the pointer, counts one touch up to maxTouch,
 * adds to CurrentAction and scatters random copies of addOnFood. A full piece swaps its hint for a
 * brief OK effect. On release the per-piece counts are summed; when every piece is full, finishObj
 * is shown and IsFoodChangeNextStep is set.
 */
using UnityEngine;

public class Spread_Action : Food_Action {
    #region CuttingSystemParameter
    [Tooltip("你要用井字切割還是輻射切割")]
    public SplitType currentType;
    [Tooltip("輻射切分的話是從水平開始切分還是從垂直")]
    public RadialCutType radialType;
    [Tooltip("如果有完成鋪料後要顯示的物件請拉入食物預製物底下隱藏並放至於此")]
    public GameObject finishObj;
    [Tooltip("請將要鋪的物品隱藏放於食物的預製物底下並且拉入此欄位")]
    public GameObject addOnFood;
    [Tooltip("每個區塊要點幾下")]
    public int maxTouch;
    [Tooltip("灑料的生成上限")]
    public int bornTimesMax;
    [Tooltip("灑料的生成下限")]
    public int bornTimesMin;
    [Tooltip("X軸想要切成幾塊")]
    public int splitCountX;
    [Tooltip("Y軸想要切成幾塊")]
    public int splitCountY;
    [Tooltip("輻射狀想要切成幾塊")]
    public int circlePiecesCount;
    [Tooltip("輻射狀的準心生成半徑")]
    public float radialRadius;
    [Tooltip("隨機撒佈最大的半徑")]
    public float spreadRadius;
    /// <summary>
    /// The food is this object itself, and its transform position is used as the sprite's center in
    /// all cut math.
    /// </summary>
    GameObject foodReadyToSplit;
    GameObject spiceCollection;
    GameObject lockPointsCollection;
    /// <summary>
    /// World size of the sprite: its bounds size times the local scale.
    /// </summary>
    float foodWidth;
    float foodHeight;
    float pieceWidth; //X
    float pieceHeight; //Y
    float eachPieceAngle; //Angle
    
    /// <summary>
    /// For the radial pattern these two arrays use a single row, indexed [0, slice].
    /// </summary>
    bool[,] lockPosHasDestroy;
    GameObject[,] lockPoints;
    /// <summary>
    /// Grid corner positions, read only when drawing the debug lines.
    /// </summary>
    Vector3[,] cutPointsPosition;
    int[,] pieceTouchCount;
    int[] pieceRadialTouchCount;
    /// <summary>
    /// Start angle in degrees of each slice, kept in [0, 360); slice i covers [angles[i], angles[i]
    /// + eachPieceAngle).
    /// </summary>
    float[] angles;
    /// <summary>
    /// Cut coordinates along each axis, with splitCount + 1 entries so both outer edges are
    /// included.
    /// </summary>
    float[] cutPosition_X;
    float[] cutPosition_Y;
    string bearPawPath = "Cooking/Prefab/BearPaw/Bear's_Paw_Hint";
    
    #endregion
    private void Start() {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Spread;
        // InitValues has already built the split, so this call rebuilds the same cut data and
        // zeroes the touch counts.
        InitValues(currentType);
        ChooseSplitSystem(currentType);
        IsFoodChangeNextStep = false;
    }
    
    private void Update() {

        // Redraws the cut lines or slice boundaries every frame, since Debug.DrawLine lasts one
        // frame by default.
        ChooseDebugPattern(currentType);
    }

    #region CuttingSystem
    private void ChooseSplitSystem(SplitType splitType) {

        switch (splitType) {

            case SplitType.straightPattern:

                StraightSplitPattern();
                break;

            case SplitType.radialPattern:

                RadialSplitPattern();
                break;
        }
    }

    /// <summary>
    /// //直式切割
    /// </summary>
    private void StraightSplitPattern()
    {
        // A row of N pieces has N + 1 cut lines, e.g. splitCountX 3 gives 4 x positions.
        int arrayLength_X = splitCountX + 1;
        int arrayLength_Y = splitCountY + 1;

        cutPosition_X = new float[arrayLength_X];
        cutPosition_Y = new float[arrayLength_Y];

        SetCutAxisPos(cutPosition_X , foodReadyToSplit.transform.position.x , arrayLength_X , foodWidth , pieceWidth);
        SetCutAxisPos(cutPosition_Y, foodReadyToSplit.transform.position.y, arrayLength_Y, foodHeight, pieceHeight);

        cutPointsPosition = new Vector3[arrayLength_X, arrayLength_Y];

        for (int i = 0; i < arrayLength_X; i++) {

            for (int j = 0; j < arrayLength_Y; j++) {

                cutPointsPosition[i, j] = new Vector3(cutPosition_X[i], cutPosition_Y[j], 0);
            }
        }

        for (int i = 0; i < splitCountX; i++) {

            for (int j = 0; j < splitCountY; j++) {

                pieceTouchCount[i, j] = 0;
            }
        }

        DebugWithLine();
    }

    private void SetCutAxisPos(float[] axisPos , float foodAxisPos , int arrayLength , float foodAxisTotalLength , float pieceLength)
    {
        // Starts at the low edge and steps by pieceLength: a center x of 0, a foodWidth of 2 and
        // two pieces give -1, 0 and 1.
        axisPos[0] = foodAxisPos - (foodAxisTotalLength / 2.0f);

        for (int i = 1; i < arrayLength; i++) {

            axisPos[i] = axisPos[i - 1] + pieceLength;

        }
    }

    /// <summary>
    /// 輻射狀切割
    /// </summary>
    private void RadialSplitPattern()
    {
        for (int i = 0; i < circlePiecesCount; i++) {

            pieceRadialTouchCount[i] = 0;
        }

        switch (radialType) {

            case RadialCutType.fromVerticle:

                angles = new float[circlePiecesCount];

                for (int i = 0; i < circlePiecesCount; i++) {

                    // Slices start at the top and run counterclockwise: 4 slices of 90 degrees
                    // start at 90, 180, 270, and 360 wrapped to 0.
                    angles[i] = 90 + i * eachPieceAngle;

                    if (angles[i] >= 360) {

                        angles[i] -= 360;

                    }
                    else if (angles[i] < 0) {

                        angles[i] += 360;
                    }
                }
                break;
                
            case RadialCutType.fromHotizantal:

                angles = new float[circlePiecesCount];

                for (int i = 0; i < circlePiecesCount; i++) {

                    // Slices start from the right-hand side: 0, 90, 180 and 270 for 4 slices. No
                    // wrap is needed since the last start stays below 360.
                    angles[i] = i * eachPieceAngle;

                }
                break;
        }
           
    }

    //Debug 模式選擇
    private void ChooseDebugPattern(SplitType splitType)
    {
        switch (splitType) {

            case SplitType.straightPattern:

                DebugWithLine();
                break;

            case SplitType.radialPattern:

                DebugAngle();
                break;
        }
    }

    private void DebugWithLine()
    {
        for (int i = 0; i < splitCountX + 1; i++) {

            Debug.DrawLine(cutPointsPosition[i, 0], cutPointsPosition[i, splitCountY]);
        }

        for (int i = 0; i < splitCountY + 1; i++) {

            Debug.DrawLine(cutPointsPosition[0, i], cutPointsPosition[splitCountX, i]);
        }
    }

    private void DebugAngle()
    {
        for (int i = 0; i < circlePiecesCount; i++) {

            // Draws each slice boundary as a ray 2 units long from the food center.
            float tempX = foodReadyToSplit.transform.position.x + 2 * Mathf.Cos(angles[i] * Mathf.Deg2Rad);
            float tempY = foodReadyToSplit.transform.position.y + 2 * Mathf.Sin(angles[i] * Mathf.Deg2Rad);
            Debug.DrawLine(foodReadyToSplit.transform.position, new Vector3(tempX , tempY , 0));
        }
    }

    private void InitValues(SplitType type)
    {
        CurrentAction = 0;
        
        foodReadyToSplit = gameObject;

        // E.g. a sprite 4 units wide at scale 0.5 gives a foodWidth of 2, and splitCountX 4 then
        // gives a pieceWidth of 0.5.
        foodWidth = (foodReadyToSplit.GetComponent<SpriteRenderer>().sprite.bounds.max - foodReadyToSplit.GetComponent<SpriteRenderer>().sprite.bounds.min).x * foodReadyToSplit.transform.localScale.x;
        foodHeight = (foodReadyToSplit.GetComponent<SpriteRenderer>().sprite.bounds.max - foodReadyToSplit.GetComponent<SpriteRenderer>().sprite.bounds.min).y * foodReadyToSplit.transform.localScale.y;

        switch (type)
        {
            case SplitType.straightPattern:
                // Total touches for the whole step: 2 by 2 cells with maxTouch 3 gives 12.
                MaxAction = splitCountX * splitCountY * maxTouch;
                pieceWidth = foodWidth / splitCountX;
                pieceHeight = foodHeight / splitCountY;
                pieceTouchCount = new int[splitCountX, splitCountY];
                
                break;

            case SplitType.radialPattern:
                MaxAction = circlePiecesCount * maxTouch;
                pieceRadialTouchCount = new int[circlePiecesCount];
                // E.g. 6 slices give 60 degrees each.
                eachPieceAngle = 360f / circlePiecesCount;

                break;
        }

        // This must run before InitLockPoint, which places the grid hints from the cutPosition_X
        // and cutPosition_Y built here.
        ChooseSplitSystem(currentType);

        // The containers keep spawned spice and hint objects under this food, so they move and are
        // destroyed with it.
        spiceCollection = new GameObject("SpiceCollection");
        spiceCollection.transform.parent = this.transform;

        lockPointsCollection = new GameObject("LockPointsCollection;");
        lockPointsCollection.transform.parent = this.transform;
        InitLockPoint(currentType);
    }

    /// <summary>
    /// Zeroes the per-piece counters of the chosen pattern and leaves CurrentAction and the hints
    /// as they are.
    /// </summary>
    private void ResetTouchCounts(SplitType type)
    {
        switch (type) {

            case SplitType.straightPattern:
                for (int i = 0; i < splitCountX; i++) {

                    for (int j = 0; j < splitCountY; j++) {

                        pieceTouchCount[i, j] = 0;
                    }
                }
                break;

            case SplitType.radialPattern:
                for (int i = 0; i < circlePiecesCount; i++) {

                    pieceRadialTouchCount[i] = 0;

                }
                break;
        }
    }

    private void InitLockPoint(SplitType type)
    {
        switch (type) {

            case SplitType.straightPattern:
                lockPoints = new GameObject[splitCountX , splitCountY];
                lockPosHasDestroy = new bool[splitCountX , splitCountY];

                for (int i = 0; i < splitCountX; i++) {

                    for (int j = 0; j < splitCountY; j++) {

                        // An empty parent holds the hint prefab at the cell center, and scaling
                        // the parent to 0.5 shrinks the hint with it.
                        GameObject clickPoint = new GameObject("Paw");
                        clickPoint.transform.position = new Vector3(cutPosition_X[i] + pieceWidth / 2.0f, cutPosition_Y[j] + pieceHeight / 2.0f, 0);
                        GameObject paw = Instantiate(Resources.Load(bearPawPath) , new Vector3(cutPosition_X[i] + pieceWidth / 2.0f , cutPosition_Y[j] + pieceHeight / 2.0f , 0) , Quaternion.identity) as GameObject;
                        paw.transform.parent = clickPoint.transform;
                        clickPoint.transform.localScale = new Vector3(0.5f, 0.5f, 1);
                        
                        lockPoints[i , j] = clickPoint;
                        // Setting transform.parent keeps the world transform, so localScale is set
                        // again to make it 0.5 relative to the collection.
                        lockPoints[i , j].transform.parent = lockPointsCollection.transform;
                        lockPoints[i, j].transform.localScale = new Vector3(0.5f, 0.5f, 1);
                        lockPoints[i , j].SetActive(true);
                        // false means the hint still stands and the cell has not yet been reported
                        // full.
                        lockPosHasDestroy[i , j] = false;

                    }
                }

                break;

            case SplitType.radialPattern:

                lockPoints = new GameObject[1 , circlePiecesCount];
                lockPosHasDestroy = new bool[1 , circlePiecesCount];

                float insufficientFixedValue;
                if (foodWidth <= foodHeight) {
                    insufficientFixedValue = foodWidth;
                }
                else {
                    insufficientFixedValue = foodHeight;
                }

                switch(radialType) {

                    case RadialCutType.fromVerticle:

                        // The offset matches the 90-degree start used for angles, so each hint
                        // sits in the middle of its slice.
                        SpawnRadialLockpointPosition(90);
                        break;

                    case RadialCutType.fromHotizantal:

                        SpawnRadialLockpointPosition(0);

                        break;
                }
                break;
        }
    }//end of InitLockPoint

    private void SpawnRadialLockpointPosition(float angle)
    {
        for (int i = 0; i < circlePiecesCount; i++) {

            // Places the hint at the middle of slice i, radialRadius from the center: with 4
            // slices from horizontal and radius 1, slice 0 sits at 45 degrees, about (0.71, 0.71)
            // from the center.
            float angleX = foodReadyToSplit.transform.position.x + radialRadius * Mathf.Cos(((eachPieceAngle / 2.0f) + i * eachPieceAngle + angle) * Mathf.Deg2Rad);
            float angleY = foodReadyToSplit.transform.position.y + radialRadius * Mathf.Sin(((eachPieceAngle / 2.0f) + i * eachPieceAngle + angle) * Mathf.Deg2Rad);

            GameObject clickPoint = new GameObject("Paw");
            clickPoint.transform.position = new Vector3(angleX, angleY, 0);
            GameObject paw = Instantiate(Resources.Load(bearPawPath) , new Vector3(angleX , angleY , 0) , Quaternion.identity) as GameObject;
            paw.transform.parent = clickPoint.transform;
            clickPoint.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            lockPoints[0, i] = clickPoint;
            lockPoints[0, i].transform.parent = lockPointsCollection.transform;
        }
    }
    #endregion //end of CuttingSystem Method
    private void OnMouseDown() {
        // A zero deltaTime means the game is paused, so clicks are ignored.
        if (Time.deltaTime.Equals(0)) return;
        ChooseDetectPattern(currentType);
        SoundPlayer.PlaySFX(SoundEffectClip);
    }
    #region DetectInput
    private void ChooseDetectPattern(SplitType splitType) {

        switch (splitType) {

            case SplitType.straightPattern:

                StrightPatternInputDetector();
                break; 

            case SplitType.radialPattern:

                RadialPatternInputDetector();
                break;
        }
    }

    public void StrightPatternInputDetector()
    {
        var worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A zero-direction raycast returns the collider under the pointer, and its point is the
        // clicked world position.
        var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        Vector3 mousePos = hit.point;

        for (int i = 0; i < splitCountX; i++) {

            for (int j = 0; j < splitCountY; j++) {

                // Low edges are inclusive and high edges exclusive, so a click on a shared cut
                // line counts for one cell only.
                if (mousePos.x >= cutPosition_X[i] &&
                       mousePos.y >= cutPosition_Y[j] &&
                       mousePos.x < cutPosition_X[i + 1] &&
                       mousePos.y < cutPosition_Y[j + 1] &&
                       hit.collider.tag == "SpreadFood" &&
                       pieceTouchCount[i, j] < maxTouch) {

                    int tempI;
                    int tempJ;
                    tempI = i;
                    tempJ = j;
                    pieceTouchCount[tempI, tempJ]++;

                    CurrentAction++;

                    // Random.Range with ints excludes the upper bound, hence the + 1: min 2 and
                    // max 4 give 2, 3 or 4 pieces.
                    int amount = Random.Range(bornTimesMin, bornTimesMax + 1);

                    for (int i2 = 0; i2 < amount; i2++) {

                        // Each piece lands within a square of plus or minus spreadRadius around
                        // the click, with a random whole-degree rotation from 0 to 360.
                        GameObject newSpice = Instantiate(addOnFood, mousePos + new Vector3(Random.Range(-spreadRadius, spreadRadius), Random.Range(-spreadRadius, spreadRadius), 0), Quaternion.Euler(0.0f, 0.0f, Random.Range(0, 361)));
                        newSpice.SetActive(true);
                        newSpice.transform.parent = spiceCollection.transform;

                    }

                }
            }
        }
        // A second pass retires the hints of full cells, and the flag makes this happen only once
        // per cell.
        for (int i = 0; i < splitCountX; i++) {

            for (int j = 0; j < splitCountY; j++) {

                if (!lockPosHasDestroy[i, j]) {

                    if (pieceTouchCount[i, j] == maxTouch) {

                        GameObject OKLittle;
                        OKLittle = Instantiate(Resources.Load("CookingAction/Spread_Action/OKLittle"), lockPoints[i, j].transform.position, Quaternion.identity) as GameObject;
                        Destroy(OKLittle, 0.5f);
                        Destroy(lockPoints[i, j]);
                        lockPosHasDestroy[i, j] = true;

                    }
                }
            }
        }
    }

    public void RadialPatternInputDetector()
    {
        var worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        Vector3 mousePos = hit.point;

        Vector3 relativeMousePos = mousePos - foodReadyToSplit.transform.position;//按壓點的相對位置
        // Atan2 returns -180 to 180 degrees, and the next step maps that onto 0 to 360.
        float mouseAngle = Mathf.Atan2(relativeMousePos.y, relativeMousePos.x) * Mathf.Rad2Deg; //實際角度凍結

        //<0的話要加上360 與overHead相同
        if (mouseAngle < 0) {

            mouseAngle += 360;
        }

        for (int i = 0; i < circlePiecesCount; i++) {

            // Slice i matches when the angle lies in its range, the hit collider is tagged
            // SpreadFood and the slice is not yet full.
            if (mouseAngle >= angles[i] && mouseAngle < angles[i] + eachPieceAngle &&
                hit.collider.tag == "SpreadFood" && 
                pieceRadialTouchCount[i] < maxTouch) {

                pieceRadialTouchCount[i]++;
                SpawnSpiceOnRadial(mousePos);
            }
            // angle迴圈 可能跑過360度 但是mouseAngle沒跑過 所以+360 再作判斷
            else if (angles[i] < 360 && angles[i] + eachPieceAngle > 360 &&
                mouseAngle + 360 >= angles[i] && mouseAngle + 360 < angles[i] + eachPieceAngle &&
                hit.collider.tag == "SpreadFood" &&
                pieceRadialTouchCount[i] < maxTouch) {

                // This covers a slice whose range runs past 360: with 3 slices from vertical the
                // starts are 90, 210 and 330, so the last spans 330 to 450 and a click at 30
                // degrees is tested as 390.
                pieceRadialTouchCount[i]++;
                SpawnSpiceOnRadial(mousePos);

            }
        }

        for(int i = 0; i < circlePiecesCount; i++) {

            if(!lockPosHasDestroy[0 , i]) {

                if(pieceRadialTouchCount[i] == maxTouch) {

                    GameObject OKLittle;
                    OKLittle = Instantiate(Resources.Load("CookingAction/Spread_Action/OKLittle") ,lockPoints[0 , i].transform.position, Quaternion.identity) as GameObject;
                    Destroy(OKLittle, 0.5f);
                    Destroy(lockPoints[0, i]);
                    lockPosHasDestroy[0, i] = true;

                }
            }
        }
        
    }

    private void SpawnSpiceOnRadial(Vector3 mousePos)
    {
        // In the radial pattern CurrentAction rises here, once per accepted touch.
        CurrentAction++;
        SoundPlayer.PlaySFX(SoundEffectClip);

        int amount = Random.Range(bornTimesMin, bornTimesMax + 1);

        for (int i = 0; i < amount; i++) {

            GameObject newSpice = Instantiate(addOnFood, mousePos + new Vector3(Random.Range(-spreadRadius, spreadRadius), Random.Range(-spreadRadius, spreadRadius), 0), Quaternion.Euler(0.0f, 0.0f, Random.Range(0, 361)));
            newSpice.SetActive(true);
            newSpice.transform.parent = spiceCollection.transform;

        }

    }
    #endregion //end of DetectInput

    private void OnMouseUp() {

        // Completion is checked on release, after OnMouseDown has counted the touch.
        ProcessCheckPattern(currentType);
    }
    #region ProcessCheck
    private void ProcessCheckPattern(SplitType splitType) {

        switch (splitType) {

            case SplitType.straightPattern:

                CheckStrightProcess();
                break;

            case SplitType.radialPattern:

                CheckRadialProcess();
                break;
        }
    }


    private void CheckStrightProcess()
    {
        // individualSum is a running total and sum copies it, so both end as the sum of all cell
        // counts.
        int sum = 0;
        int individualSum = 0;

        for (int i = 0; i < splitCountX; i++) {

            for (int j = 0; j < splitCountY; j++) {

                individualSum += pieceTouchCount[i, j];
                sum = individualSum;

            }
        }

        // Counts are capped at maxTouch, so reaching the full product means every cell is full;
        // finishObj is optional.
        if (sum == (splitCountX * splitCountY * maxTouch)) {

            if(finishObj != null) {

                finishObj.SetActive(true);

            }
            IsFoodChangeNextStep = true;
        }


    }

    public void CheckRadialProcess()
    {
        int sum = 0;
        int individualSum = 0;

        for (int i = 0; i < circlePiecesCount; i++) {

            individualSum += pieceRadialTouchCount[i];
            sum = individualSum;

        }

        // E.g. 6 slices with maxTouch 2 finish at 12 touches.
        if (sum == (circlePiecesCount * maxTouch)) {

            if (finishObj != null) {

                finishObj.SetActive(true);

            }
            IsFoodChangeNextStep = true;
        }
    }
#endregion

    public override void SettingActionStatusType()
    {
        
    }

}
