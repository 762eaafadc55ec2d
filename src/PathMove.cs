/*
 * Moves this object endlessly along the local path from pathManager with a DOTween path tween.
 * After each full loop the sprite is hidden for pathCooldown seconds while the tween keeps moving
 * it, then shown again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;

public class PathMove : MonoBehaviour {

    public SWS.PathManager pathManager;
	[HideInInspector]
    public Tweener tweener;
    public float duration;
    public Ease easeType = Ease.Linear;
    public PathType pathType;
	private SpriteRenderer render;
	public float pathCooldown;

	void Awake()
	{
		render = GetComponent<SpriteRenderer>();
	}

	public void PlayPath()
	{
		// -1 loops forever with Restart. OnStepComplete fires at the end of each loop, and the
		// coroutine is started only while the object is active in the hierarchy.
		tweener = transform.DOLocalPath(pathManager.GetPathPoints(true), duration, pathType, PathMode.Full3D, 10).SetEase(easeType).SetLoops(-1, LoopType.Restart).OnStepComplete(delegate() {
			if(gameObject.activeInHierarchy == true)
			{
				StartCoroutine(PathPauseAndGo(pathCooldown));
			}
		});
	}

	IEnumerator PathPauseAndGo(float cdTime)
	{
		render.enabled = false;
		yield return new WaitForSeconds(cdTime);
		render.enabled = true;
	}
}
