/*
 * Makes this object's SpriteRenderer pulse between defaultColor and newColor without end. Each
 * round fades to newColor, holds, fades back, holds again, then calls shimmer to build a new round
 * with freshly drawn times.
 */
using System.Linq;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class SpriteShimmer : MonoBehaviour {

	public float transTimeMin;
	public float transTimeMax;
	public float holdTimeMin;
	public float holdTimeMax;
	public Color defaultColor, newColor;
	SpriteRenderer thisSprite;
	Sequence shimSeq;

	// Use this for initialization
	void Start () {
		shimmer();


	}

	void shimmer(){

		thisSprite = gameObject.GetComponent<SpriteRenderer> ();

		// For example, a transition time of 0.5 and a hold time of 1 give a 3-second round, since
		// each value is used twice.
		float transitionTime = Random.Range(transTimeMin, transTimeMax);
		float holdTime = Random.Range(holdTimeMin, holdTimeMax);
		thisSprite.color = defaultColor;
			
		shimSeq = DOTween.Sequence(); 
		shimSeq.Append	(thisSprite.DOColor (newColor, transitionTime));
		shimSeq.AppendInterval (holdTime);
		shimSeq.Append	(thisSprite.DOColor (defaultColor, transitionTime));
		shimSeq.AppendInterval (holdTime);
		shimSeq.AppendCallback (() => shimmer ());


	}
}
