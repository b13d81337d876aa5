/*
 * Singleton entry point that fires the animator's white swipe trigger.
 */
using UnityEngine;

public class BackToTitle : SingletonMonobehaviour<BackToTitle> {
	
	public Animator whiteSwiper;
	
	public void GoBackToTitle () {
		whiteSwiper.SetTrigger("swipeWhite");
	}

}
