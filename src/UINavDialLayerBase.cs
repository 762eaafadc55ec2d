/*
 * Spins a dial layer by a random extra angle. EffectRotate kills any tween running on the
 * transform, then adds a Z rotation between minRotateValue and maxRotateValue over duration, eased
 * by DialCurve.
 */
using UnityEngine;
using DG.Tweening;

public class UINavDialLayerBase : TSBaseBehaviour {
    
    public float duration;
    public AnimationCurve DialCurve;
#pragma warning disable 0414
    [Range(-360f,360f)]
    public float minRotateValue = 120f;
    [Range(-360f,360f)]
    public float maxRotateValue = 270f;
#pragma warning restore 0414
    

    public Tweener EffectRotate() {

        DOTween.Kill( cacheTrans );

        return cacheTrans.DOLocalRotate( new Vector3( 0f, 0f, Random.Range( minRotateValue, maxRotateValue ) ), duration, RotateMode.LocalAxisAdd )
                .SetEase( DialCurve );   
    }
}
