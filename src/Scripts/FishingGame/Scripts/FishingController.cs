/*
 * Awake resets the static records and subscribes to the countdown timer, looking up a GameTimer
 * object when none is assigned. Start fills the pond up to MaxFishCount. Each fish is drawn by
 * weighted chance from FishDataList, loaded from Resources under its category name and wired to
 * OnDeath and OnGetScore. A death lowers the pond count and schedules a refill after RespawnDelay.
 * When the timer fires, gameOver stops refills and scoring, the score goes to
 * MiniGameScoreController, and the Loading scene opens with MiniGameScore as the next scene.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Stores.CommonData
{
    // Runs the fishing game: keeps the pond stocked with fish, counts the fish caught (in total and
    // by kind), adds up their scores and hands the score to the score scene when the time is up.
    public class FishingController : MonoBehaviour
    {
        /// <summary>
        /// Static, so it outlives this scene. Awake rebuilds it with a zero for every FishCategory
        /// so that each round starts empty.
        /// </summary>
        public static Dictionary<FishCategory, int> FishTotalCountRecordDictionary = NewCountRecord();
        public static int GetFishCount;

        [Header("[魚的預製物路徑]")]
        public string FishPrefabPath = "MiniGame/FishingGame/Fish/";
        [Header("[魚的出生點]")]
        public Transform[] SpawnPointArray;
        [Header("[池中魚的數量]")]
        public int MaxFishCount = 6;
        [Header("[補魚的間隔 (秒)]")]
        public float RespawnDelay = 1f;
        [Header("[分數]")]
        public TextMeshProUGUI ScoreText;
        public TimerFunc CountDownTimer;

        public List<FishclassData> FishDataList = NewFishDataList();

        private ObscuredInt playerScore;
        private int fishInPond;
        private bool gameOver;

        void Awake()
        {
            FishTotalCountRecordDictionary = NewCountRecord();
            GetFishCount = 0;
            Hook.HookStatus = false;
            playerScore = 0;

            if (CountDownTimer == null)
            {
                GameObject gameTimer = GameObject.Find("GameTimer");
                if (gameTimer != null)
                {
                    CountDownTimer = gameTimer.GetComponent<TimerFunc>();
                }
            }
            if (CountDownTimer != null)
            {
                // Subscribed only when a timer was found; without one, nothing in this class sets
                // gameOver.
                CountDownTimer.OnTimeIsUp += TimerFunc_OnTimeIsUp;
            }
        }

        void Start()
        {
            ShowScore();
            // The loop body is empty because SpawnFish does the work. Its false result (game over,
            // no spawn points or a missing prefab) ends the loop, so a failing spawn can't spin
            // forever.
            while (fishInPond < MaxFishCount && SpawnFish())
            {
            }
        }

        static Dictionary<FishCategory, int> NewCountRecord()
        {
            Dictionary<FishCategory, int> record = new Dictionary<FishCategory, int>();
            foreach (FishCategory category in Enum.GetValues(typeof(FishCategory)))
            {
                record.Add(category, 0);
            }
            return record;
        }

        static List<FishclassData> NewFishDataList()
        {
            List<FishclassData> list = new List<FishclassData>()
            {
                NewFishData(1, FishCategory.Sardine, 40f, 12, 10, 2.0f, 10),
                NewFishData(2, FishCategory.Salmon, 30f, 10, 10, 1.5f, 20),
                NewFishData(3, FishCategory.Tuna, 20f, 8, 5, 2.5f, 30),
                NewFishData(4, FishCategory.Octopus, 10f, 6, 0, 1.0f, 50)
            };

            // Turns the weights into percentages. Here 40+30+20+10 = 100, so Sardine gets 40%,
            // Salmon 30%, Tuna 20% and Octopus 10%. Weights with another sum are scaled the same
            // way.
            float total = 0f;
            foreach (FishclassData data in list)
            {
                total += data.CreateProbability;
            }
            foreach (FishclassData data in list)
            {
                data.CreateProbabilityPercent = data.CreateProbability / total * 100f;
            }
            return list;
        }

        static FishclassData NewFishData(int id, FishCategory category, float createProbability, int escapeProbability, int stayTime, float moveSpeed, int score)
        {
            return new FishclassData
            {
                ID = id,
                FishNameENG = category.ToString(),
                CreateProbability = createProbability,
                EscapeProbability = escapeProbability,
                StayTime = stayTime,
                MeatType = id,
                MoveSpeed = moveSpeed,
                FishCategory = category,
                Score = score
            };
        }

        FishclassData ChooseFishData()
        {
            // A roulette pick. For example, a roll of 75 passes Sardine (75−40 = 35) and Salmon
            // (35−30 = 5), then lands on Tuna because 5 < 20.
            float roll = UnityEngine.Random.Range(0f, 100f);
            foreach (FishclassData data in FishDataList)
            {
                if (roll < data.CreateProbabilityPercent)
                {
                    return data;
                }
                roll -= data.CreateProbabilityPercent;
            }
            // Reached when the roll is exactly 100, which Unity's float Random.Range can return,
            // or when rounding leaves a remainder; the last entry takes that case.
            return FishDataList[FishDataList.Count - 1];
        }

        bool SpawnFish()
        {
            if (gameOver || SpawnPointArray == null || SpawnPointArray.Length == 0)
            {
                return false;
            }

            FishclassData data = ChooseFishData();
            // The path is the folder plus the enum name, for example
            // MiniGame/FishingGame/Fish/Tuna.
            GameObject prefab = Resources.Load<GameObject>(FishPrefabPath + data.FishCategory);
            if (prefab == null)
            {
                Debug.LogWarning(">>> 找不到魚的預製物: " + FishPrefabPath + data.FishCategory);
                return false;
            }

            Transform spawnPoint = SpawnPointArray[UnityEngine.Random.Range(0, SpawnPointArray.Length)];
            // A spawn point left of the camera's x gives Target.Right; one at or right of it gives
            // Target.Left.
            Fish.Target target = spawnPoint.position.x < Camera.main.transform.position.x ? Fish.Target.Right : Fish.Target.Left;

            Fish fish = Fish.Create(prefab, target, spawnPoint.position, data);
            fish.OnDeath = Fish_OnDeath;
            fish.OnGetScore = Fish_OnGetScore;
            // Counted only after a successful spawn; Fish_OnDeath lowers it again.
            fishInPond++;
            return true;
        }

        void RespawnFish()
        {
            if (fishInPond < MaxFishCount)
            {
                SpawnFish();
            }
        }

        void Fish_OnDeath(Fish fish, FishCategory fishCategory)
        {
            fishInPond--;
            if (!gameOver)
            {
                // Invoked by method name, so TimerFunc_OnTimeIsUp can cancel pending refills.
                // RespawnFish checks the count again, so several pending refills can't push the
                // pond past MaxFishCount.
                Invoke("RespawnFish", RespawnDelay);
            }
        }

        void Fish_OnGetScore(Fish fish, FishCategory fishCategory)
        {
            if (gameOver)
            {
                return;
            }
            // The ObscuredInt is converted to int for the addition, and the sum is stored back
            // through the implicit conversion.
            playerScore = (int)playerScore + (int)fish.m_fishScore;
            ShowScore();
        }

        void ShowScore()
        {
            if (ScoreText != null)
            {
                ScoreText.text = playerScore.ToString();
            }
        }

        private void TimerFunc_OnTimeIsUp(object sender, EventArgs e)
        {
            gameOver = true;
            CancelInvoke("RespawnFish");
            MiniGameScoreController.SetMiniGameScoreStatus(MiniGameCategory.FishingGame, playerScore, 0);
            // The score and the next scene name are stored before the switch to the Loading scene.
            Loading.NextScene = "MiniGameScore";
            SceneManager.LoadScene("Loading");
        }
    }
}
