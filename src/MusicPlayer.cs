/*
 * Singleton front for the IntroloopPlayer on the same GameObject: each Play method hands one
 * assigned IntroloopAudio track to PlayMain, and the stop, fade, pause and resume methods forward
 * to it. The match track and its game-set variant are picked from the current game's MusicType,
 * with no track for None.
 */
using UnityEngine;

public class MusicPlayer : SingletonMonobehaviour<MusicPlayer> {

	public IntroloopAudio gameSelector;
	public IntroloopAudio intermediateScreen;
	public IntroloopAudio matchResult;
	public IntroloopAudio titleScreen;
	public IntroloopAudio gameIntro;
	public IntroloopAudio tutorial;
	public IntroloopAudio gameResult1;
	public IntroloopAudio gameResult2;
	public IntroloopAudio secretRoom;
	public IntroloopAudio rematch;

	public IntroloopAudio fun;
	public IntroloopAudio funGameSet;
	public IntroloopAudio danger;
	public IntroloopAudio dangerGameSet;
	public IntroloopAudio assault;
	public IntroloopAudio assaultGameSet;
	public IntroloopAudio compete;
	public IntroloopAudio competeGameSet;

	/// <summary>
	/// Reads MatchManager.CurrentGame on every access; None and any unlisted value give null.
	/// </summary>
	public IntroloopAudio Music {
		get {
			switch(MatchManager.CurrentGame.gameMusic){
			case MusicType.Fun : return fun;
			case MusicType.Danger : return danger;
			case MusicType.Assault : return assault;
			case MusicType.Compete: return compete;
			case MusicType.None : return null;
			default : return null;
			}
		}
	}

	/// <summary>
	/// Same mapping as Music but gives the game-set variant, so Danger yields dangerGameSet.
	/// </summary>
	public IntroloopAudio MusicGameSet {
		get {
			switch(MatchManager.CurrentGame.gameMusic){
			case MusicType.Fun : return funGameSet;
			case MusicType.Danger : return dangerGameSet;
			case MusicType.Assault : return assaultGameSet;
			case MusicType.Compete: return competeGameSet;
			case MusicType.None : return null;
			default : return null;
			}
		}
	}

	IntroloopPlayer bgmPlayer;

	/// <summary>
	/// Awake runs before any Start, so bgmPlayer is set before other components' Start methods can
	/// call in.
	/// </summary>
	void Awake(){
		bgmPlayer = GetComponent<IntroloopPlayer> ();
	}

	/// <summary>
	/// Only set by DontDestroy and never cleared here.
	/// </summary>
	[HideInInspector]
	public bool dontDestroyed;
	public void DontDestroy(){
		dontDestroyed = true;
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// The whistle plays even when GameSet finds no game-set track and returns early.
	/// </summary>
	public void WhistleStop(){
		SoundEffectPlayer.Instance.PlayWhistle ();
		GameSet ();
	}

	/// <summary>
	/// Music is read twice, each time consulting the current game; with no track PlayMain is not
	/// called at all.
	/// </summary>
	public void Play(){
		if (Music == null)
			return;
		bgmPlayer.PlayMain (Music);
	}

	/// <summary>
	/// Unlike Play and GameSet, these screen methods pass their field to PlayMain without a null
	/// check.
	/// </summary>
	public void PlayGameSelector(){
		bgmPlayer.PlayMain (gameSelector);
	}

	public void PlayIntermediateScreen(){
		bgmPlayer.PlayMain (intermediateScreen);
	}

	public void PlayMatchResult(){
		bgmPlayer.PlayMain (matchResult);
	}

	public void PlayTitleScreen(){
		bgmPlayer.PlayMain (titleScreen);
	}

	public void PlayGameIntro(){
		bgmPlayer.PlayMain (gameIntro);
	}

	public void PlayTutorial(){
		bgmPlayer.PlayMain (tutorial);
	}
	public void PlayGameResult1(){
		bgmPlayer.PlayMain (gameResult1);
	}
	public void PlayGameResult2(){
		bgmPlayer.PlayMain (gameResult2);
	}
	public void PlaySecretRoom(){
		bgmPlayer.PlayMain (secretRoom);
	}
	public void PlayRematch(){
		bgmPlayer.PlayMain (rematch);
	}

	/// <summary>
	/// ゲームセットのBGMを（Abstract Layerからの指示なく）ローカルから流す
	/// </summary>
	public void GameSet(){
		if (MusicGameSet == null)
			return;
		bgmPlayer.PlayMain (MusicGameSet);
	}

	public void Stop(){
		bgmPlayer.StopMain ();
	}

	public void FadeOut(){
		bgmPlayer.StopMainFade ();
	}

	public void PauseBGM(){
		bgmPlayer.PauseMain ();
	}

	public void ResumeBGM(){
		bgmPlayer.ResumeMain ();
	}
}
