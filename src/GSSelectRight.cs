/*
 * Plays this selector's idle, press or logo-in clip, each after stopping the current one.
 * PlayIdleAfterDelay returns to idle 0.15 s later, and earlier pending calls are not cancelled.
 */
using UnityEngine;
using System.Collections;

public class GSSelectRight : MonoBehaviour 
{
	public Animation anim;

	public void PlayIdle()
	{
		this.anim.Stop();
		this.anim.Play("SelectGameIdle");
	}
	public void PlayPress()
	{
		this.anim.Stop();
		this.anim.Play("SelectGamePress");
	}
	public void PlayIn()
	{
		this.anim.Stop();
		this.anim.Play("LogoIn");
	}
	public void Stop()
	{
		this.anim.Stop();
	}
	private IEnumerator CRPlayIdleAfterDelay()
	{
		yield return new WaitForSeconds(0.15f);
		this.PlayIdle();
	}
	public void PlayIdleAfterDelay()
	{
		this.StartCoroutine(CRPlayIdleAfterDelay());
	}
}
