/*
 * Animates the color of the LisaMat material. A repeating flicker switches it to FlickColor after
 * a random delay. A reboot routine runs a fast cycle of three colors while the flicker is paused,
 * then resumes it. Appear and death fade between DeathColor and AppearColor over half a second.
 * Each flicker round builds a new sequence that calls flicker again at its end. reboot pauses
 * whatever sequence FlickSeq currently holds, and resume restarts that same sequence.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class SpriteFlicker : MonoBehaviour {
	public Material LisaMat;
	public float flickTimeMin;
	public float flickTimeMax;	
	public float waitTimeMin;
	public float waitTimeMax;
	public Color DefaultColor, FlickColor, RebootColor1,RebootColor2,RebootColor3, AppearColor, DeathColor;
	/// <summary>
	/// FlickSeq is replaced on every flicker round, while RebootSeq is kept so that a later reboot
	/// can kill an earlier one.
	/// </summary>
	Sequence FlickSeq,RebootSeq,AppearSeq,DeathSeq;

	// Use this for initialization
	void Start () {
		flicker();

	}

	void flicker(){		
		// Both times are drawn fresh each round. With flicker times of 1 to 3 and wait times of
		// 0.2 to 0.5, a round lasts between 1.2 and 3.5 seconds.
		float flickerTime = Random.Range(flickTimeMin, flickTimeMax);
		float waitTime = Random.Range(waitTimeMin, waitTimeMax);
		// Resets the color at the start of each round; FlickColor then holds from the switch until
		// the next round begins.
		LisaMat.color = DefaultColor;
		FlickSeq = DOTween.Sequence(); 
		FlickSeq.AppendInterval (flickerTime);
		FlickSeq.AppendCallback (() => LisaMat.color =FlickColor);

		FlickSeq.AppendInterval (waitTime);
		FlickSeq.AppendCallback (() => flicker());


	}

	void reboot(){
		float RebootColorTime = 0.1f;
		float waitTime = 0.12f;
		LisaMat.color = DefaultColor;
		// Assumes flicker has already run, since FlickSeq is only assigned there.
		FlickSeq.Pause ();
		if (RebootSeq != null)
			RebootSeq.Kill ();
		RebootSeq = DOTween.Sequence (); 

		// Each step starts a 0.1-second DOColor tween and then waits 0.12 seconds, so each fade
		// finishes before the next one starts. The three reboot colors cycle 13 times in total.
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));

		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));

		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor1, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor2, RebootColorTime));
		RebootSeq.AppendInterval (waitTime);
		RebootSeq.AppendCallback (() => LisaMat.DOColor (RebootColor3, RebootColorTime));


		// The sequence holds only callbacks and intervals, so it ends after 38 × 0.12 = 4.56 s,
		// just as the last 0.1 s fade begins. The DOColor tweens are not part of RebootSeq, so
		// killing RebootSeq does not stop a fade already in progress.
		RebootSeq.OnComplete(()=>resume());

	}


	void resume(){
		// Restart replays the paused round from its first interval. The DefaultColor assignment in
		// flicker sits outside the sequence and is not repeated, so the last reboot color holds
		// until FlickColor is applied.
		if (FlickSeq.IsPlaying () == false) FlickSeq.Restart (true);
	}

	void appear(){
		// Snaps the material to DeathColor and fades it to AppearColor over 0.5 seconds; death
		// does the reverse.
		LisaMat.color = DeathColor;
		LisaMat.DOColor (AppearColor, 0.5f).SetAutoKill (true);
	}

	void death(){
		LisaMat.color = AppearColor;
		LisaMat.DOColor (DeathColor, 0.5f).SetAutoKill (true);
	}

}
