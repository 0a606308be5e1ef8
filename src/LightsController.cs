using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LightsController : MonoBehaviour
{
	public bool leftIndicatorEnabled;
	public bool rightIndicatorEnabled;
	/// <summary>
	/// Seconds per toggle, so 0.5 gives half a second lit and half a second dark.
	/// </summary>
	public float indicatorDelayBetweenFlashes;
	public GameObject leftindicator;
	public GameObject rightindicator;
	private Coroutine leftFlasher;
	private Coroutine rightFlasher;

	public LightsController()
	{
		this.indicatorDelayBetweenFlashes = 0.5f;
	}

	public void Start()
	{
		if (!this.leftIndicatorEnabled)
		{
			// This flips the renderer's current state instead of setting it, so a side that starts
			// disabled is hidden only if its renderer began enabled.
			this.leftindicator.GetComponent<Renderer>().enabled = !this.leftindicator.GetComponent<Renderer>().enabled;
		}
		if (!this.rightIndicatorEnabled)
		{
			this.rightindicator.GetComponent<Renderer>().enabled = !this.rightindicator.GetComponent<Renderer>().enabled;
		}
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.U))
		{
			if (!this.leftIndicatorEnabled)
			{
				// Turning one side on switches the other off. That flasher ends at its next loop
				// check; a flasher of this side that has not got there yet is stopped.
				this.rightIndicatorEnabled = false;
				this.leftIndicatorEnabled = true;
				if (this.leftFlasher != null)
				{
					this.StopCoroutine(this.leftFlasher);
				}
				// The handle is kept so the next U press can stop this flasher before starting
				// another.
				this.leftFlasher = this.StartCoroutine_Auto(this.LeftIndicatorFlasher());
			}
			else
			{
				// Only the flag is cleared; the coroutine sees it after its current wait and then
				// hides the light.
				this.leftIndicatorEnabled = false;
			}
		}
		// Same handling for the right side on I.
		if (Input.GetKeyDown(KeyCode.I))
		{
			if (!this.rightIndicatorEnabled)
			{
				this.leftIndicatorEnabled = false;
				this.rightIndicatorEnabled = true;
				if (this.rightFlasher != null)
				{
					this.StopCoroutine(this.rightFlasher);
				}
				this.rightFlasher = this.StartCoroutine_Auto(this.RightIndicatorFlasher());
			}
			else
			{
				this.rightIndicatorEnabled = false;
			}
		}
	}

	/// <summary>
	/// Toggles visibility every indicatorDelayBetweenFlashes seconds while enabled. When stopped,
	/// the light is hidden.
	/// </summary>
	public IEnumerator LeftIndicatorFlasher()
	{
		while (this.leftIndicatorEnabled)
		{
			this.leftindicator.GetComponent<Renderer>().enabled = !this.leftindicator.GetComponent<Renderer>().enabled;
			yield return new WaitForSeconds(this.indicatorDelayBetweenFlashes);
		}
		this.leftindicator.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Same loop as LeftIndicatorFlasher, for the right light.
	/// </summary>
	public IEnumerator RightIndicatorFlasher()
	{
		while (this.rightIndicatorEnabled)
		{
			this.rightindicator.GetComponent<Renderer>().enabled = !this.rightindicator.GetComponent<Renderer>().enabled;
			yield return new WaitForSeconds(this.indicatorDelayBetweenFlashes);
		}
		this.rightindicator.GetComponent<Renderer>().enabled = false;
	}
}
