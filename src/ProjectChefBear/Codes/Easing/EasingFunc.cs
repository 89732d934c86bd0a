/*
 * Moves its GameObject from its current position toward a destination over duration seconds, after
 * delay, along the easing curve chosen in Awake from easing_option. Init or DoorAction set the
 * target and reset elapsed; OpenDoor, CloseDoor and the Do methods then start a coroutine that
 * updates the position each frame.
 */
using UnityEngine;
using System.Collections;

public class EasingFunc : MonoBehaviour
{
	private delegate float EasingFunction(float t, float b, float c, float d);

	public float duration = 1f;
	public float delay;
	public EasingOption easing_option = EasingOption.Bounce;

	Vector3 destination;
	Vector3 source;
	Vector3 delta;
	float elapsed;
	[HideInInspector]
	public Vector3 DoorV3;


	private EasingFunction easing;
	#region init
	void Awake()
	{
		source = transform.position;

		// Chosen once here from easing_option; later changes to that field, or the option argument
		// of Init, do not change the curve.
		switch (easing_option)
		{
			case EasingOption.Linear:
				easing = Easing.Linear;
				break;
			case EasingOption.OutCubic:
				easing = Easing.OutCubic;
				break;
			case EasingOption.Bounce:
				easing = Easing.Bounce;
				break;
			case EasingOption.Elastic:
				easing = Easing.Elastic;
				break;
			case EasingOption.OutBackCubic:
				easing = Easing.OutBackCubic;
				break;
		}
	}

	void Update()
	{

	}

	void FixedUpdate()
	{

	}

	public void Init(Vector3 _destination, float _duration = 1f, EasingOption option = EasingOption.Bounce)
	{
		destination = _destination;
		duration = _duration;
		elapsed = 0;

		source = transform.position;
		// source is rebased to the current position, so calling again mid-move starts a fresh move
		// from where the object is.
		delta = destination - source;
	}

	public void DoDown()
	{
		StopCoroutine("Close");
		StartCoroutine("Open");
	}

	public void DoDownAction()
	{
		StopCoroutine("Open");
		// Stopping by name halts every running Open before a new one starts; each running instance
		// adds Time.deltaTime to elapsed.
		StartCoroutine("Open");
	}

	public void DoUp()
	{
		StopCoroutine("Open");
		StartCoroutine("Close");
	}

	public void DoUpAction()
	{
		StopCoroutine("Close");
		StartCoroutine("Close");
	}

	/// <summary>
	/// Open and Close run the same motion toward destination and never end on their own; they must
	/// be stopped by name.
	/// </summary>
	private IEnumerator Open()
	{
		while (true)
		{
			elapsed += Time.deltaTime;
			// Moves only inside the window after delay: with delay 0.5 and duration 1, the object
			// moves while elapsed is between 0.5 and 1.5, then stays put.
			if (elapsed > delay && elapsed < delay + duration)
			{
				DoorV3 = new Vector3();
				float t = elapsed - delay;
				DoorV3.x = easing(t, source.x, delta.x, duration);
				DoorV3.y = easing(t, source.y, delta.y, duration);
				DoorV3.z = easing(t, source.z, delta.z, duration);
				transform.position = DoorV3;
			}
			yield return null;
		}
	}

	private IEnumerator Close()
	{
		while (true)
		{
			elapsed += Time.deltaTime;
			if (elapsed > delay && elapsed < delay + duration)
			{
				DoorV3 = new Vector3();
				float t = elapsed - delay;
				DoorV3.x = easing(t, source.x, delta.x, duration);
				DoorV3.y = easing(t, source.y, delta.y, duration);
				DoorV3.z = easing(t, source.z, delta.z, duration);
				transform.position = DoorV3;
			}
			yield return null;
		}
	}
	#endregion

	public void DoorAction(Vector3 _destination, float _duration = 1f)
	{
		destination = _destination;
		duration = _duration;
		elapsed = 0;

		source = transform.position;
		delta = destination - source;
	}

	public void OpenDoor()
	{
		StopCoroutine("Close");
		StartCoroutine("Open");
	}

	public void CloseDoor()
	{
		StopCoroutine("Open");
		StartCoroutine("Close");
	}
}
