/*
 * Animator state callbacks: entering the state plays the back sound, and leaving it swipes to the
 * title screen.
 */
using UnityEngine;

public class BackTitle : StateMachineBehaviour {
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		SoundEffectPlayer.Instance.PlayPrev();
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		SceneTransitionManager.ToTitleScreenWithSwipe();
	}
}
