/*
 * Component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class ObjectTrembling : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
