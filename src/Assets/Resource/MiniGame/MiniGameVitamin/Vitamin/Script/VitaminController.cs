/*
 * Drives a panel that refills mini-game play energy in one of three ways: using a vitamin item,
 * buying one with diamonds, or watching an ad. On Awake it asks PlayerData to refresh player info
 * and the vitamin price, then picks the assistant sprite. It then runs CheckCurrentLastPlaytimes,
 * which redraws the counters and rewires the vitamin button. That check also fires the exit
 * button's click handlers once energy is above zero. UseVitamin, BuyVitamin and WatchAd each
 * change PlayerData and then rerun the same check, and so does the Timer's finish event.
 */
using Assets.Resource.Common;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.Resource.MiniGame
{
    public class VitaminController : MonoBehaviour
    {
        [Header("[遊戲物件]")]
        public MainComponent Main;
        /// <summary>
        /// Serialized so that its references can be set in the Inspector. Every UI write in this
        /// controller goes through these fields.
        /// </summary>
        [Serializable]
        public struct MainComponent
        {
            public Image AssistantImage;
            public Image DiamondImage;
            public Sprite[] AssistantSpriteArray;
            public TextMeshProUGUI LastPlayTimesText;
            public TextMeshProUGUI VitaminAmountText;
            public TextMeshProUGUI VitaminMethodText;
            public TextMeshProUGUI LastWatchAdTimesText;
            public Button VitaminBtn;
            public Button WatchAdBtn;
            public Button ExitBtn;

            public TimerInfo Timer;
        }

        void Awake()
        {
            InitAwake();
        }

        public void InitAwake()
        {
            GetPlayerInfo();
            GetItemInfo();
            SetAssistanImage();
            CheckCurrentLastPlaytimes();
        }

        void Start()
        {
            Main.Timer.OnTimerFinished += new EventHandler(timerInfo_OnTimerFinished);
        }

        public void GetPlayerInfo()
        {
            PlayerData.Instance.GetPlayerInfo();
        }

        public void GetItemInfo()
        {
            PlayerData.Instance.GetVitaminBPrice();
        }

        void SetAssistanImage()
        {
            var AssistantID = PlayerData.Instance.Data_Assistant.ActiveAssistant.AssistantID;
            if (!string.IsNullOrEmpty(AssistantID))
            {
                // Telly uses sprite 0 and Lerme uses sprite 1. Any other ID leaves the current
                // sprite unchanged.
                switch (AssistantID)
                {
                    case "Telly":
                        Main.AssistantImage.sprite = Main.AssistantSpriteArray[0];
                        break;
                    case "Lerme":
                        Main.AssistantImage.sprite = Main.AssistantSpriteArray[1];
                        break;
                }
            }
        }

        void RefreshItemStatus(ObscuredInt playeTimes)
        {
            // Example: energy 0, 3 ads left and 0 vitamins shows "0", "3/ 10", the diamond price,
            // and the buy handler.
            Main.Timer.CurrentNum = (int)playeTimes;
            Main.LastPlayTimesText.text = playeTimes.ToString();
            Main.LastWatchAdTimesText.text = PlayerData.Instance.RemainWatchADTimes.ToString() + "/ 10";
            var VitaminInventory = PlayerData.Instance.VitaminData.VitaminBQty;
            Main.VitaminAmountText.text = VitaminInventory.ToString();
            // This runs after every action, so listeners are cleared first. Adding without
            // clearing would stack one more handler per refresh.
            Main.VitaminBtn.onClick.RemoveAllListeners();
            // With fewer than one vitamin, the button buys one with diamonds and shows the price.
            // Otherwise it uses one and shows the localized restore text.
            if ((int)VitaminInventory < 1)
            {
                Main.DiamondImage.enabled = true;
                Main.VitaminMethodText.text = PlayerData.Instance.VitaminData.PriceD.ToString();
                Main.VitaminBtn.onClick.AddListener(() => BuyVitamin());
            }
            else
            {
                Main.DiamondImage.enabled = false;
                Main.VitaminMethodText.text = GameData.GameTextList["TM_RestoreOnce"].Text;
                Main.VitaminBtn.onClick.AddListener(() => UseVitamin());
            }

        }

        void CheckCurrentLastPlaytimes()
        {
            var LastPlaytimes = PlayerData.Instance.Player_MiniGameEnergy;
            RefreshItemStatus(LastPlaytimes);
            // With energy above zero, this triggers the exit button's click handlers. At zero or
            // below, the panel stays open with refreshed values.
            if ((int)LastPlaytimes > 0)
            {
                Main.ExitBtn.onClick.Invoke();
                return;
            }
        }

        public void UseVitamin()
        {
            PlayerData.Instance.AddMiniGamePlayTimesByVitaminB();
            CheckCurrentLastPlaytimes();
        }

        public void BuyVitamin()
        {
            var diamond = PlayerData.Instance.Player_Diamond;
            // When Player_Diamond is null, no comparison is made and the purchase goes ahead.
            if (diamond != null && diamond < (int)PlayerData.Instance.VitaminData.PriceD)
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_DiamondNotEnough", "TM_OK", null);
                return;
            }
            PlayerData.Instance.BuyVitaminB();
            CheckCurrentLastPlaytimes();
        }

        public void WatchAd()
        {
            // Shows a hint and stops when no ad views remain.
            if ((int)PlayerData.Instance.RemainWatchADTimes < 1)
            {
                HintFrame.InstantiateFrame(HintFrameType.Normal, "TM_Hint", "TM_TimesNotEnough", "TM_OK", null);
                return;
            }

            PlayerData.Instance.AddMiniGamePlayTimesByWatchAD();
            CheckCurrentLastPlaytimes();
        }

        void timerInfo_OnTimerFinished(object sender, EventArgs e)
        {
            CheckCurrentLastPlaytimes();
        }

    }

}
