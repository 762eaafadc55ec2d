/*
 * Serializable value structs for background-music transition timings and a cached font entry with
 * a preload-done flag.
 */
using UnityEngine;

[System.Serializable]
public struct BGMTransition
{
	public AudioBGM.AudioCallType type;
	public float fadeToMute;
	public float delayToPlay;
	public float fadeFromMute;
}

[System.Serializable]
public struct CacheFont
{
	public Font theFont;
	public int size;
	public FontStyle style;
	
	public bool isPreLoadDone;
}
