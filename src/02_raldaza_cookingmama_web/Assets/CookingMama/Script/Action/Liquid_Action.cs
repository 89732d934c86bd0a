/*
 * Tilting the device pours liquid. Each LateUpdate, while this station's Num matches
 * CookingManager.KitchenNum, the accelerometer x value is turned into a clamped tilt angle. That
 * angle rotates the container and sets the water emission rate. Past half of MaxRotLimit it also
 * adds elapsed seconds to CurrentAction until MaxAction is reached and the next step is flagged.
 * SoupTimer grows SoupTarget with progress and can reveal Smoke, and Water_FX plays or stops the
 * particles only when their state changes. While another kitchen is active, the container snaps
 * back to zero rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Liquid_Action : Food_Action
{
    [System.Serializable]
    public struct ToolSetting
    {
        /// <summary>
        /// When true, Smoke is hidden in Start and shown by SoupTimer once the soup scale passes
        /// 0.4.
        /// </summary>
        [Tooltip("是否交由走高湯類型的流程產生煙霧？")]
        public bool AutoSmoke;
    }

    public ToolSetting toolsetting;
    public ParticleSystem Water;
    public GameObject SoupTarget;
    private Transform SelfRotate;
    public GameObject Smoke;
    /// <summary>
    /// Bounds in degrees for the z tilt; MaxRotLimit is also the divisor that turns the tilt into
    /// the emission fraction.
    /// </summary>
    public float MinRotLimit;
    public float MaxRotLimit;
    public float WaterMaxSpwans;
    public Vector3 RotateControl;
    float Ref;
    /// <summary>
    /// SmoothDamp velocity, kept between frames so the easing stays continuous.
    /// </summary>
    Vector3 tempvalue;
    float SoupScale;
    Vector3 tempScale;
    /// <summary>
    /// Last state given to Water_FX, so Play and Stop run only on a transition.
    /// </summary>
    bool Active;

    void Start()
    {
        ActionType_ForTutorial = ActionType_Tutorial.ActionType_Liquid;
        SelfRotate = transform;
        // The soup starts invisible at zero x and y scale and grows through SoupTimer.
        SoupTarget.transform.localScale = new Vector3(0, 0, 1);
        if(toolsetting.AutoSmoke == true)
        {
            Smoke.SetActive(false);
        }
    }

	void LateUpdate()
	{
        if (Num.Equals(CookingManager.KitchenNum))
        {
            float TempBarSlider;
            TempBarSlider = Input.acceleration.x;
            // Example: acceleration.x of -0.3 gives 30, and with MaxRotLimit 60 the fraction is
            // 0.5, which counts as pouring at half of WaterMaxSpwans.
            TempBarSlider *= -100;
            TempBarSlider = Mathf.Clamp(TempBarSlider, MinRotLimit, MaxRotLimit);
            float MaxSpawn;
            MaxSpawn = TempBarSlider / MaxRotLimit;
            ParticleSystem.EmissionModule WaterEmission = Water.emission;
            WaterEmission.rateOverTime = WaterMaxSpwans * MaxSpawn;
            // Eases toward the target z tilt with a 0.1 s smoothing time.
            SelfRotate.transform.eulerAngles = Vector3.SmoothDamp(SelfRotate.transform.eulerAngles, new Vector3(0, 0, TempBarSlider), ref tempvalue, 0.1f);
            if (MaxSpawn < 0.5f)
            {
                Water_FX(false);
                // With false the coroutine ends at once and the soup scale is left as it is.
                StartCoroutine(SoupTimer(false));
            }
            else
            {
                Water_FX(true);
                if (CurrentAction < MaxAction)
                {
                    // Progress is measured in seconds of pouring, so MaxAction is the pour time
                    // needed.
                    CurrentAction += Time.deltaTime;
                }
                else
                {
                    if (!IsFoodChangeNextStep)
                    {
                        IsFoodChangeNextStep = true;
                    }
                    Debug.Log(">>> 料理完成");
                }
                StartCoroutine(SoupTimer(true));
            }
        }
        else
        {
            // The check keeps the reset and effect stop from repeating every frame once the
            // container is level.
            if (SelfRotate.transform.eulerAngles != Vector3.zero)
            {
                SelfRotate.transform.eulerAngles = Vector3.zero;
                Water_FX(false);
                StartCoroutine(SoupTimer(false));
            }
        }
	}

    public IEnumerator SoupTimer(bool temp)
    {
        if (temp)
        {
            // Example: 2 s poured of MaxAction 5 gives scale 0.4, which is not yet above 0.4, so
            // the smoke stays off.
            SoupScale = CurrentAction / MaxAction;
            if (SoupScale > 0.4f && toolsetting.AutoSmoke == true)
            {
                Smoke.SetActive(true);
            }
            tempScale = new Vector3(SoupScale, SoupScale, 1);
            SoupTarget.transform.localScale = tempScale;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void Water_FX(bool TempActive)
    {
        // Maps false and true to 0 and 1 for the switch.
        int TempInt = System.Convert.ToInt32(TempActive);
        if (Active != TempActive)
        {
            switch (TempInt)
            {
                case 0:
                    Water.Stop();
                    break;
                case 1:
                    Water.Play();
                    break;
            }
            Active = TempActive;
        }
    }

    public override void SettingActionStatusType()
    {

    }
}
