/*
 * Plays character voice lines. CharacterVoice bundles one SoundEffectSet per kind of line, and the
 * player holds one CharacterVoice for each of two characters. Each Play method picks the
 * character, reads Get from the matching set and hands it with a volume to the inherited
 * PlaySoundEffect.
 */
using UnityEngine;
using System;
using Parse;

/// <summary>
/// キャラクター音声用のデータ構造体
/// </summary>
[Serializable]
public class CharacterVoice {
	/// <summary>
	/// Each field holds the sounds for one kind of line; the player reads only its Get member.
	/// </summary>
	public SoundEffectSet effort;
	public SoundEffectSet hurt;
	public SoundEffectSet veryHurt;
	public SoundEffectSet yay;
	public SoundEffectSet sad;
	public SoundEffectSet lookForwardTo;
	public SoundEffectSet annoyed;
	public SoundEffectSet dangerApproach;
	public SoundEffectSet attack;
	public SoundEffectSet attackCritical;
}

/// <summary>
/// キャラクター音声用プレーヤー
/// </summary>
public class CharacterVoicePlayer : SoundEffectSource<CharacterVoicePlayer> {
	/// <summary>
	/// Only the character chosen by bbj is dereferenced, since the conditional evaluates one
	/// branch, so calls with bbj false need only ladybomb and its set to be assigned.
	/// </summary>
	public CharacterVoice ladybomb;
	public CharacterVoice bomberjack;

	/// <summary>
	/// bbj true uses bomberjack's lines and false uses ladybomb's. forceVolume defaults to DefaultVolume and
	/// is passed to PlaySoundEffect unchanged. Every Play method below follows this same pattern,
	/// reading Get from the matching SoundEffectSet.
	/// </summary>
	public void PlayEffort(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.effort.Get : ladybomb.effort.Get, forceVolume);
	}
	public void PlayHurt(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.hurt.Get : ladybomb.hurt.Get, forceVolume);
	}
	public void PlayVeryHurt(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.veryHurt.Get : ladybomb.veryHurt.Get, forceVolume);
	}
	public void PlayYay(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.yay.Get : ladybomb.yay.Get, forceVolume);
	}
	public void PlaySad(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.sad.Get : ladybomb.sad.Get, forceVolume);
	}
	public void PlayLookForwardTo(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.lookForwardTo.Get : ladybomb.lookForwardTo.Get, forceVolume);
	}
	public void PlayAnnoyed(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.annoyed.Get : ladybomb.annoyed.Get, forceVolume);
	}
	/// <summary>
	/// PlayDangerApproach(true) reads bomberjack.dangerApproach.Get; with false it reads
	/// ladybomb.dangerApproach.Get.
	/// </summary>
	public void PlayDangerApproach(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.dangerApproach.Get : ladybomb.dangerApproach.Get, forceVolume);
	}
	public void PlayAttack(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.attack.Get : ladybomb.attack.Get, forceVolume);
	}
	public void PlayAttackCritical(bool bbj, float forceVolume=DefaultVolume){
		PlaySoundEffect (bbj ? bomberjack.attackCritical.Get : ladybomb.attackCritical.Get, forceVolume);
	}
}
