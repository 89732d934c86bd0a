/*
 * Shows the player's remaining mini-game plays and, when none are left, a countdown to the next
 * recovery. Values come from PlayerData. InitPlayTimes reads them, redraws the count, button,
 * vitamin sprite and timer, and then stops the timer if plays have reached the limit. It runs on
 * every enable and again whenever the timer finishes, so the panel refreshes itself once the
 * recovery time passes.
 */
using Assets.Resource.Common;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Resource.MiniGame
{
    public class PlayTimesInfo : MonoBehaviour
    {
        [Header("[PlayTimesInfo]")]
        public MainComponent Main;
        [Header("[維他命物件]")]
        public VitaminComponent Vitamin;

        private ObscuredInt playerPlayTimes;
        private DateTime? nextUpdateTime;
        /// <summary>
        /// With a limit of 1, the recovery state applies only at 0 plays; 1 or more counts as
        /// available.
        /// </summary>
        private ObscuredInt playTimesLimit = 1;

        void Awake()
        {
            Main.TimerInfo.OnTimerFinished += timerInfo_OnTimerFinished;
            RefreshUIInfo();
        }

        void OnEnable()
        {
            InitPlayTimes();
        }

        public void InitPlayTimes()
        {
            GetPlayerMiniGameInfo();
            ShowPlayTimesInfo();
            RefreshUIInfo();
        }

        void Update()
        {

        }

        public void GetPlayerMiniGameInfo()
        {
            playerPlayTimes = PlayerData.Instance.Player_MiniGameEnergy;
            nextUpdateTime = PlayerData.Instance.Player_MiniGameEnergyRecoverTime;
        }


        public void ShowPlayTimesInfo()
        {
            if (Main.LastPlayTimesText != null)
            {
                Main.LastPlayTimesText.text = playerPlayTimes.ToString();
            }

            // Needs both a recovery time and fewer plays than playTimesLimit. Example: 0 plays
            // with a time set enables the target button, shows sprite 1 and starts the countdown,
            // while 2 plays disable the button, show sprite 0 and hide the timer.
            if (nextUpdateTime != null && playerPlayTimes < playTimesLimit)
            {
                Main.TargetPanelBtn.interactable = true;

                if (Vitamin.VitaminBtnImage != null)
                {
                    Vitamin.VitaminBtnImage.sprite = Vitamin.VitaminBtnSprite[1];
                }

                Main.TimerInfoObj.SetActive(true);

                // The condition above has already checked that the nullable is not null, so the
                // cast cannot throw.
                Main.TimerInfo.SetUnitTimeSpan((DateTime)nextUpdateTime);
                Main.TimerInfo.StartTimer();
            }
            else
            {
                Main.TargetPanelBtn.interactable = false;

                if (Vitamin.VitaminBtnImage != null)
                {
                    Vitamin.VitaminBtnImage.sprite = Vitamin.VitaminBtnSprite[0];
                }

                Main.TimerInfoObj.SetActive(false);
            }
        }

        private void RefreshUIInfo()
        {
            // Reads energy again instead of using the cached value, so it picks up any change made
            // since GetPlayerMiniGameInfo ran.
            playerPlayTimes = PlayerData.Instance.Player_MiniGameEnergy;

            if (playerPlayTimes >= playTimesLimit)
            {
                Main.TimerInfo.StopTimer();
            }            
        }

        private void timerInfo_OnTimerFinished(object sender, EventArgs e)
        {
            InitPlayTimes();
        }

        [Serializable]
        public struct MainComponent
        {
            public TimerInfo TimerInfo;
            public GameObject TimerInfoObj;
            public Button TargetPanelBtn;
            public TextMeshProUGUI LastPlayTimesText;
        }

        [Serializable]
        public struct VitaminComponent
        {
            public Image VitaminBtnImage;
            public Sprite[] VitaminBtnSprite;
        }
    }
}
