/*
 * Animates the menu sky for one time-of-day category. It picks a start and end local y for the sky
 * object, tints every listed cloud sprite, and shows the star object only for Night. It then
 * slides the sky between the two heights at a fixed speed. StartSkyController reads the category
 * from MainMenuController._SkyTimeEnum and replaces any slide still in progress, so only one runs
 * at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Assets.Resource.MainMenu{
	
	public class SkyController : MonoBehaviour {

        [System.Serializable]
        public struct SkyComponent
        {
            public GameObject SkyObj;
        }
        [Header("[天空]")]
        public SkyComponent Sky;

        float skyTime;
        float startSkyTime;
        float endSkyTime;

        [System.Serializable]
        public struct CloudComponent
        {
            public GameObject CloudObj;
            public List<GameObject> CloudObjList;
            public GameObject StarObj;
        }
        [Header("[雲、星]")]
        public CloudComponent Cloud;
        Animator CloudAni;
        Coroutine CloudCoroutine;

        void Awake()
        {
            CloudAni = Cloud.CloudObj.GetComponent<Animator>();
            // Stars stay hidden until a Night status turns them on.
            Cloud.StarObj.SetActive(false);
        }

        public void StartSkyController()
        {
            if (CloudCoroutine!=null)
            {
                StopCoroutine(CloudCoroutine);
            }
            CloudCoroutine = StartCoroutine(SetSkyStatus(MainMenuController._SkyTimeEnum));
        }

        IEnumerator SetSkyStatus(SkyTimeCategory skyTimeStatus)
        {
            // The heights persist in fields, so a category with no case here reuses the previous
            // run's values (0 and 0 before any run, which ends the slide at once).
            switch (skyTimeStatus)
            {
                case SkyTimeCategory.EarlyMorning:
                    startSkyTime = -100f;
                    endSkyTime = -80.5f;
                    SetCloudStatus(new Color(1f, 1f, 1f, 0.5f),false);
                    break;
                case SkyTimeCategory.Morning:
                    startSkyTime = -80.5f;
                    endSkyTime = -25f;
                    SetCloudStatus(new Color(1f, 1f, 1f, 0.7f), false);
                    break;
                case SkyTimeCategory.Day:
                    startSkyTime = -25f;
                    endSkyTime = -5f;
                    SetCloudStatus(new Color(1f, 1f, 1f, 1f), false);
                    break;
                case SkyTimeCategory.Noon:
                    startSkyTime = -5f;
                    // Noon's end is below its start, so from here the sky moves back down.
                    endSkyTime = -31.5f;
                    SetCloudStatus(new Color(1f, 1f, 1f, 0.8f), false);
                    break;
                case SkyTimeCategory.Afternoon:
                    startSkyTime = -31.5f;
                    endSkyTime = -50f;
                    SetCloudStatus(new Color(1f, 1f, 1f, 0.5f), false);
                    break;
                case SkyTimeCategory.Nightfall:
                    startSkyTime = -65f;
                    endSkyTime = -75f;
                    SetCloudStatus(new Color(0.5f, 0.5f, 0.5f, 0.2f), false);
                    break;
                case SkyTimeCategory.Night:
                    startSkyTime = -95f;
                    endSkyTime = -100f;
                    SetCloudStatus(new Color(0.3f, 0.3f, 0.3f, 0.5f), true);
                    break;
            }

            Vector3 targetPos = new Vector3(0,startSkyTime,0);
            Vector3 targetPostemp = new Vector3(0,endSkyTime,0);
            // The sky jumps straight to the start height before sliding, whatever its current
            // position.
            Sky.SkyObj.transform.localPosition = targetPos;
            // Unity's Vector3 inequality is approximate, so the loop can stop slightly short; the
            // assignment after it lands exactly on the end. At 2 units per second, Morning's
            // 55.5-unit move takes about 28 seconds.
            while (Sky.SkyObj.transform.localPosition != targetPostemp)
            {
                Sky.SkyObj.transform.localPosition = Vector3.MoveTowards(
                    Sky.SkyObj.transform.localPosition,
                    targetPostemp,
                    2.0f * Time.deltaTime);
                yield return null;
            }
            Sky.SkyObj.transform.localPosition = targetPostemp;

        }

        public void SetCloudStatus(Color cloudColor, bool showStar)
        {
            Cloud.StarObj.SetActive(showStar);
            foreach (GameObject tempCloud in Cloud.CloudObjList)
            {
                // Each listed cloud needs a SpriteRenderer. The color's alpha sets how transparent
                // it is.
                tempCloud.GetComponent<SpriteRenderer>().color = cloudColor;
            }
        }

        public void PlayCloudAni()
        {
            // Plays the named state directly on the cloud Animator fetched in Awake.
            CloudAni.Play("Cloud_StartDynamic");
        }
	}
}
