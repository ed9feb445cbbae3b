/*
 * Counts elapsed time and destroys its own GameObject once `destroyAfter` seconds (2 by default)
 * have passed.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyTimerScript : MonoBehaviour
{
	public float destroyAfter = 2f;

	private float timer = 0f;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		timer += Time.deltaTime;
		if (!(destroyAfter > timer))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
