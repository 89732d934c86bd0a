/*
 * Runs one fish in the fishing mini-game: it swims back and forth across the fish panel, loses
 * life over time, and can be caught or escape. Create instantiates the prefab, attaches a Fish and
 * copies its settings through Init. Start then picks the first turn point and runs
 * FishEscapeProbability every 2 seconds, starting after 1 second. Update moves the fish only while
 * CatchStatus is false. Touching the "ScoreArea" trigger counts the catch, raises OnDeath and then
 * OnGetScore, and destroys the fish. Catching, escaping and dying all share the static
 * Hook.HookStatus flag, and a catch also updates the FishingController counters.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Stores.CommonData;
using TMPro;
using System;

[Serializable]
public class Fish : MonoBehaviour
{
    public VoidDelegate OnDeath, OnGetScore;
    FishCategory m_fishCategory;
    /// <summary>
    /// Defaults used until Init runs; Init overwrites speed, life and escape chance from the fish's
    /// data.
    /// </summary>
    private float m_moveSpeed = 1.5f;
    /// <summary>
    /// Divisor for the random viewport height in SetTarget, so turn points stay between 0 and about
    /// 0.69 of the screen height.
    /// </summary>
    private float yMaxRang = 1.45f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_fishScore;
    public Vector3 m_targetPosition;
    private int m_life = 25;
    private int m_escapeProbability = 9;

    [SerializeField]
    public Target m_target = Target.Right;
    public Vector3 m_targetPositionPanel;
    public bool CatchStatus;
    public enum Target
    {
        Left,
        Right
    }

    public delegate void VoidDelegate(Fish fish, FishCategory fishCategory);

    /// <summary>
    /// Init runs before the first frame, so Start already sees the chosen direction and data.
    /// </summary>
    public static Fish Create(GameObject prefab, Target target, Vector3 pos, FishclassData fishclassData)
    {
        GameObject fishGameObject = Instantiate(prefab, pos, Quaternion.identity);
        Fish fish = fishGameObject.AddComponent<Fish>();
        fish.Init(target, fishclassData);
        return fish;
    }

    void Init(Target target, FishclassData fishclassData)
    {
        m_target = target;

        // Life drains by 2 per escape tick, and the first tick comes after 1 second and then every
        // 2 seconds. Example: StayTime 5 gives life 30, which needs 15 ticks, so the fish dies at
        // about 1 + 14 × 2 = 29 seconds.
        m_life = fishclassData.StayTime + 25;
        m_escapeProbability = fishclassData.EscapeProbability;
        m_moveSpeed = fishclassData.MoveSpeed;
        m_fishCategory = fishclassData.FishCategory;
        m_fishScore = fishclassData.Score;
    }

    void Start()
    {
        SetTarget();
        InvokeRepeating("FishEscapeProbability", 1f, 2f);
    }

    void Update()
    {
        if (CatchStatus == false)
        {
            UpdatePosition();
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("ScoreArea"))
        {
            Hook.HookStatus = false;

            GameObject getFishEffectRes = Resources.Load<GameObject>(@"MiniGame/FishingGame/Effects/GetFish");
            GameObject getFishEffect = Instantiate(getFishEffectRes, this.transform.position, Quaternion.identity);
            Destroy(getFishEffect, 2);

            GameObject getScoreNumberRes = Resources.Load<GameObject>(@"MiniGame/FishingGame/Effects/GetScore");
            GameObject getScoreNumber = Instantiate(getScoreNumberRes, this.transform.position, Quaternion.identity);
            // The score popup is created as a separate object, so it outlives this fish and is
            // destroyed 2 seconds later.
            getScoreNumber.GetComponentInChildren<TextMeshPro>().text = "+" + m_fishScore;
            Destroy(getScoreNumber, 2);
            // The catch is counted under the FishCategory named by the object's name without
            // "(Clone)". The prefab name must therefore match an enum member, or Enum.Parse
            // throws.
            FishingController.FishTotalCountRecordDictionary[((FishCategory)Enum.Parse(typeof(FishCategory), this.name.Replace("(Clone)", string.Empty)))] += 1;

            FishingController.GetFishCount++;

            // OnDeath runs before OnGetScore, and both run before the object is destroyed.
            OnDeath(this, m_fishCategory);
            OnGetScore(this, m_fishCategory);
            Destroy(this.gameObject);
        }
    }

    private void SetTarget()
    {
        // Random.value is in 0..1, so dividing by 1.45 gives a viewport y of about 0 to 0.69.
        float random = UnityEngine.Random.value / yMaxRang;
        float randomXRange = UnityEngine.Random.Range(1f, 2f);
        Vector3 localScale = transform.localScale;
        // The sign of the x scale flips the sprite: negative when heading Right, positive when
        // heading Left. The size is kept.
        localScale.x = Mathf.Abs(localScale.x) * ((m_target == Target.Right) ? -1 : 1);
        transform.localScale = localScale;

        if (transform.childCount > 0)
        {
            Vector3 scale = transform.GetChild(0).localScale;
            scale.x = Mathf.Abs(scale.x) * ((m_target == Target.Right) ? -1 : 1);
            transform.GetChild(0).localScale = scale;
        }
        // Casting the enum gives viewport x 0 for Left and 1 for Right. Only the y part survives,
        // because the next line replaces x.
        m_targetPosition = Camera.main.ViewportToWorldPoint(new Vector3((int)m_target, 1 * random, -Camera.main.transform.position.z));

        // X becomes the panel edge divided by 1–2, so the turn point lands between the edge and
        // half of it. Example: a max X of 8 with a divisor of 1.6 gives x = 5.
        m_targetPosition.x = (m_target == Target.Right) ? m_targetPosition.x = CameraMove.fishPanelMAX_X / randomXRange : m_targetPosition.x = CameraMove.fishPanelMIN_X / randomXRange;
        m_targetPositionPanel = m_targetPosition;
    }

    private void UpdatePosition()
    {
        Vector3 pos = Vector3.MoveTowards(transform.position, m_targetPositionPanel, m_moveSpeed * Time.deltaTime);
        // When the fish is within 0.1 units of the turn point, it reverses direction and picks a
        // new random point. The fish therefore patrols back and forth without stopping.
        if (Vector3.Distance(pos, m_targetPosition) < 0.1f)
        {
            m_target = (m_target == Target.Left) ? Target.Right : Target.Left;
            SetTarget();
        }

        transform.position = pos;
    }

    /// <summary>
    /// 魚隨時間減少生命
    /// 如果魚被釣上來則計算逃跑機率
    /// </summary>
    void FishEscapeProbability()
    {
        if (CatchStatus == false)
        {
            SetDamage(2);
        }
        else
        {
            // The int Range excludes its max, so this is 0 with a chance of 1 in
            // m_escapeProbability on each tick. A value of 9 means a 1-in-9 chance every 2
            // seconds, and a value of 1 means the fish escapes on the first tick.
            int escapeProbability = UnityEngine.Random.Range(0, m_escapeProbability);
            if (escapeProbability == 0)
            {
                Hook.HookStatus = false;

                GameObject explosionEffectRes = Resources.Load<GameObject>(@"MiniGame/FishingGame/Effects/Explosion");
                GameObject explosionEffect = Instantiate(explosionEffectRes, this.transform.position, Quaternion.identity);
                Destroy(explosionEffect, 1);

                OnDeath(this, m_fishCategory);
                Destroy(this.gameObject);
            }
        }
    }

    public void SetDamage(int damage)
    {
        m_life -= damage;
        if (m_life <= 0)
        {
            OnDeath(this, m_fishCategory);
            Destroy(this.gameObject);
        }
    }
}
