/*
 * Runs one round as a singleton. Awake publishes instance and hooks the countdown timer. Start
 * pauses time until TimeStart, picks one boss style, spawns the configured animals per line and
 * creates the first frisbee. From the frisbee's mouse events it sizes and rotates the aim arrow,
 * and after each hit or miss it spawns the next frisbee. A miss is broadcast so every subscribed
 * animal laughs. Combo deltas from animals accumulate in ComboNum. Animals replace themselves
 * through Animal_Creat(line, go), and on timeout the score and combo are reported and GameOver is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

public class ComboData : System.EventArgs
{
    public int Num { get; set; }
}

public class FrisbeeManager : MonoBehaviour
{
    public static FrisbeeManager instance;

    /// <summary>
    /// Counts of animals to spawn at start on the up, center and down lines, plus the running
    /// score.
    /// </summary>
    [Serializable]
    public class LevelSetting
    {
        public int UP_BossNum;
        public int CENTER_BossNum;
        public int DOWN_BossNum;

        private float _Score;
        public float Score
        {
            get
            {
                return _Score;
            }

            // The setter adds rather than replaces: assigning -20 to a stored 40 leaves 20 and
            // refreshes the score text to "20". Callers pass deltas through assignment, and
            // instance must be set.
            set
            {
                _Score += value;
                FrisbeeManager.instance.ScoreText.text = FrisbeeManager.instance.levelsetting._Score.ToString();
            }
        }
    }

    [Header("[元件]")]
    public Transform TargetCanves;

    public GameObject Arrow;
    private RectTransform Arrow_Rect;

    public GameObject Frisbee;
    private FrisbeeControl FrisbeeCtrl;
    public Sprite FrisbeeHitFx;

    public GameObject Treasure;

    //遊戲時間
    public TimerFunc CountDownTimer;

    //所有得分
    public TextMeshProUGUI ScoreText;

    //Combo UI
    public GameObject ComboText;
    [HideInInspector]
    public int ComboNum = 0;
    private float Shoot_Dis;

    //Boss
    public Transform TipsPos;
    public Image TipsUi;

    [Header("[目標元件]")]
    public Sprite[] Animals_BossTipsUi;
    public GameObject[] Animals_BossTips;
    public GameObject[] Animals_Boss;
    public GameObject[] Animals_Normal;
    public List<Frisbee_Animales_Control> Animals_Ctrl = new List<Frisbee_Animales_Control>();

    [Header("[數值設定]")]
    public LevelSetting levelsetting;
    public GameObject[] LeftPoint;
    public GameObject[] RightPoint;

    [HideInInspector]
    public GameObject FrisbeeGo;
    [HideInInspector]
    public GameObject TreasureCtrl;

    /// <summary>
    /// Press and current drag screen positions, filled by the frisbee's mouse events and read by
    /// Power_Arrow_Ctrl.
    /// </summary>
    private Vector2[] TouchPosLog = new Vector2[2];

    [HideInInspector]
    public Vector2 Shoot_Dir;

    public event EventHandler Send_AllMiss_Event;

    private int BossStyle;

    List<GetDataFrisbeeOut> templist = new List<GetDataFrisbeeOut>();

    /// <summary>
    /// Counts tracked animals whose CanMove is false, storing the running count in the static
    /// InScenesAnimal.
    /// </summary>
    public static int Check_Line_Animals
    {
        get
        {
            InScenesAnimal = 0;
            foreach (var item in instance.Animals_Ctrl)
            {
                if (!item.CanMove)
                {
                    InScenesAnimal++;
                }
            }

            return InScenesAnimal;
        }
    }

    public float FrisbeeSpeed = 1;

    static int InScenesAnimal;

    /// <summary>
    /// Number of tracked animals whose Type is BOSS; Animal_Creat uses it to decide when a normal
    /// animal may appear.
    /// </summary>
    private int Check_Type
    {
        get
        {
            check_Num = 0;

            foreach (var item in Animals_Ctrl)
            {
                if (item.Type.Equals(Frisbee_Animal_Type.BOSS))
                {
                    check_Num++;
                }
            }

            return check_Num;
        }
    }

    public static bool GameOver;

    int check_Num;

    /// <summary>
    /// GameOver is static, so each new manager resets it here. CountDownTimer must be assigned for
    /// the subscription.
    /// </summary>
    void Awake()
    {
        instance = this;
        GameOver = false;

        CountDownTimer.OnTimeIsUp += TimerFunc_OnTimeIsUp;
    }
    void Start()
    {
        // The game starts paused; TimeStart resumes it.
        Time.timeScale = 0;

        //設定Boss
        BossStyle = UnityEngine.Random.Range(0, Animals_BossTips.Length);

        TipsUi.sprite = Animals_BossTipsUi[BossStyle];
        GameObject BG = Instantiate(Animals_BossTips[BossStyle]);
        BG.transform.SetParent(TipsPos);
        BG.transform.localPosition = Vector3.zero;
        BG.transform.localScale = Vector3.one;

        // Each count spawns that many animals on the line, so one line can hold several.
        for (int i = 0; i < levelsetting.UP_BossNum; i++)
        {
            Animal_Creat(0);
        }
        for (int i = 0; i < levelsetting.CENTER_BossNum; i++)
        {
            Animal_Creat(1);
        }
        for (int i = 0; i < levelsetting.DOWN_BossNum; i++)
        {
            Animal_Creat(2);
        }

        Frisbee_Creat();

        Arrow.SetActive(false);
        Arrow_Rect = Arrow.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Spawns a frisbee under the canvas child "Frisbee(G)" at its origin. The speed assignment
    /// runs before the frisbee's Start while both touch points are still zero, so the velocity it
    /// sets is zero. Start then sets the real speed.
    /// </summary>
    public void Frisbee_Creat()
    {
        FrisbeeGo = Instantiate(Frisbee);
        FrisbeeGo.transform.SetParent(TargetCanves.transform.FindChild("Frisbee(G)"));
        FrisbeeCtrl = FrisbeeGo.GetComponent<FrisbeeControl>();
        FrisbeeCtrl.transform.localPosition = Vector2.zero;
        FrisbeeCtrl.Shoot_Speed = FrisbeeSpeed;
    }

    public void Animal_Creat(int line)
    {
        Animal_Creat(line, line + 1);
    }

    /// <summary>
    /// Replaces an animal. Its laugh subscription is removed, a new animal is spawned on the same
    /// line, and then the old one is untracked and destroyed. Because the old one is still in
    /// Animals_Ctrl during spawning, it counts toward Check_Type.
    /// </summary>
    public void Animal_Creat(int line, Frisbee_Animales_Control go)
    {
        Send_AllMiss_Event -= go.Get_Laugh_Event;
        Animal_Creat(line, line + 1);
        Animals_Ctrl.Remove(go);
        Destroy(go.gameObject);
    }

    /// <summary>
    /// Spawns one animal for each line index from min up to max−1; the index also selects LeftPoint
    /// and RightPoint.
    /// </summary>
    public void Animal_Creat(int min, int max)
    {
        int StartPos;
        GameObject Temp_target;
        for (int i = min; i < max; i++)
        {
            // 0 starts at the left point and 1 at the right; the integer Range excludes its upper
            // bound.
            StartPos = UnityEngine.Random.Range(0, 2);

            Temp_target = null;

            int SetNum = UnityEngine.Random.Range(0, 10);

            // With at least two BOSS-type animals tracked, a draw of 0–2 out of 0–9 (30%) picks a
            // random normal prefab; otherwise the session's boss prefab is used.
            if (Check_Type >= 2 && SetNum < 3)
            {
                int Bosd_Style = UnityEngine.Random.Range(0, Animals_Normal.Length);
                Temp_target = Animals_Normal[Bosd_Style];
            }
            else
            {
                Temp_target = Animals_Boss[BossStyle];
            }

            switch (StartPos)
            {
                case 0:
                    Animal_Setting(i, StartPos, Temp_target, LeftPoint[i].transform.localPosition);
                    break;

                case 1:
                    Animal_Setting(i, StartPos, Temp_target, RightPoint[i].transform.localPosition);
                    break;
            }
        }

    }

    private void Animal_Setting(int i, int StartPos, GameObject Target, Vector3 pos)
    {
        GameObject G = null;
        G = Instantiate(Target);

        switch (i)
        {
            case 0:
                G.transform.SetParent(TargetCanves.transform.FindChild("Animal(G)/UP"));
                break;
            case 1:
                G.transform.SetParent(TargetCanves.transform.FindChild("Animal(G)/Center"));
                break;
            case 2:
                G.transform.SetParent(TargetCanves.transform.FindChild("Animal(G)/Down"));
                break;
        }

        G.transform.localPosition = pos;
        Frisbee_Animales_Control Temp_Status = G.GetComponent<Frisbee_Animales_Control>();
        // Side and line are set before the animal's Start runs; its Update uses them to choose the
        // end point.
        Temp_Status.SelfStatus.Position = StartPos;
        Temp_Status.SelfStatus.LogLine = i;

        Send_AllMiss_Event += Temp_Status.Get_Laugh_Event;

        Animals_Ctrl.Add(G.GetComponent<Frisbee_Animales_Control>());
    }

    /// <summary>
    /// Arrow width follows the drag length in screen pixels, clamped to 50–150 with height 100, and
    /// the arrow points along the drag. Example: a 200-pixel drag gives width 150.
    /// </summary>
    void Power_Arrow_Ctrl()
    {
        Shoot_Dir = (TouchPosLog[1] - TouchPosLog[0]);

        Shoot_Dis = Shoot_Dir.magnitude;
        Arrow_Rect.sizeDelta = new Vector2(Mathf.Clamp(Shoot_Dis, 50, 150), 100);

        Arrow.transform.right = Shoot_Dir;
    }

    /// <summary>
    /// 飛盤位置檢查
    /// </summary>
    public void Frisbee_Chack_Pos()
    {
        if (FrisbeeCtrl == null)
        {
            Debug.LogWarning(">>> 未產生飛盤物件");
            return;
        }

        Vector3 temp = FrisbeeGo.transform.localPosition;
    }

    public void Treasure_Creat(Vector3 Temp_pos)
    {
        TreasureCtrl = Instantiate(Treasure);
        TreasureCtrl.transform.SetParent(TargetCanves);
        TreasureCtrl.transform.localPosition = Temp_pos;

        // Sprite index 0–4, since the upper bound is exclusive.
        int sprite_num = UnityEngine.Random.Range(0, 5);

        TreasureControl treasureControl = TreasureCtrl.GetComponent<TreasureControl>();
        treasureControl.Change_Sprite(sprite_num);
    }
    public void TimeStart()
    {
        Time.timeScale = 1;
        SoundPlayer.ButtonSFX();
    }

    public void Get_MouseDown(object snder, System.EventArgs e)
    {
        Arrow.SetActive(true);
        TouchPosLog[0] = Input.mousePosition;
    }

    public void Get_MousePress(object snder, System.EventArgs e)
    {
        TouchPosLog[1] = Input.mousePosition;
        Power_Arrow_Ctrl();
    }

    public void Get_MouseUp(object snder, System.EventArgs e)
    {
        Arrow.SetActive(false);
    }

    /// <summary>
    /// A hit only spawns the next frisbee; scoring is done by the animal that was hit.
    /// </summary>
    public void Get_Hit_Event(object sender, System.EventArgs e)
    {
        Frisbee_Creat();
    }

    /// <summary>
    /// A miss clears the combo, spawns the next frisbee, makes every subscribed animal laugh and
    /// plays a clip loaded from Resources.
    /// </summary>
    public void Get_Miss_Event(object sender, System.EventArgs e)
    {
        ComboNum = 0;
        Frisbee_Creat();

        Send_AllMiss_Event(this, EventArgs.Empty);

        string SoundFileName = @"MiniGame/Frisbee/Audio/笑聲";

        AudioClip AudioClip = Resources.Load<AudioClip>(SoundFileName);
        SoundPlayer.PlaySFX(AudioClip);
    }

    /// <summary>
    /// Num is added, so an animal's reset with −ComboNum brings the total to 0. From 3 upward, a
    /// combo label appears at a random offset within ±100 of the canvas center. For example, it
    /// shows "3COMBO!!" with the number enlarged by size=+50 rich text.
    /// </summary>
    public void Get_Combo_Event(object sender, ComboData e)
    {
        ComboNum += e.Num;

        if (ComboNum >= 3)
        {
            float randomX = UnityEngine.Random.Range(-100f, 100f);
            float randomY = UnityEngine.Random.Range(-100f, 100f);

            GameObject Combo = Instantiate(ComboText);
            Combo.transform.SetParent(TargetCanves);
            Combo.transform.localPosition = new Vector2(randomX, randomY);
            TextMeshProUGUI text = Combo.GetComponentInChildren<TextMeshProUGUI>();
            text.text = "<size=+50>" + ComboNum + "</size>" + "COMBO!!";
        }
    }

    /// <summary>
    /// Reports the score cast to int together with the current combo, then sets GameOver, which
    /// halts animal movement.
    /// </summary>
    private void TimerFunc_OnTimeIsUp(object sender, EventArgs e)
    {
        MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.FrisbeeGame, (int)levelsetting.Score, ComboNum);
        GameOver = true;
    }
}
