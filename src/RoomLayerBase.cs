/*
 * A vertical layer of room tiles that scrolls up and down. ResetLayer stacks the tiles downward,
 * either at a fixed heightOfTile spacing or edge to edge using a reference layer's tile sizes. It
 * records the world positions of the first and last tiles as scroll limits. The layer moves
 * through its Rigidbody2D (AddForce) or directly (SetPosY, MoveToPosY), and all movement is scaled
 * by layerSpeed. While isLockPos is true, Update eases the layer back inside those limits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class RoomLayerBase : TSBaseBehaviour {
	private RoomController _RoomCtrl;
	public RoomController roomCtrl {
		get {
			if (null == _RoomCtrl) {
				_RoomCtrl = this.GetComponentInParent<RoomController>();
			}
			return _RoomCtrl;
		}
	}

	[ContextMenuItem("Reset Tiles","ResetLayer")]
	public RoomLayerBase refLayer = null;


	[ContextMenuItem("Reset Tiles","ResetLayer")]
	public float heightOfTile;
	public List<RoomTileBase> tiles;
	public Vector3 upperEdgePos = Vector3.zero;
	public Vector3 bottomEdgePos = Vector3.zero;
	private Rigidbody2D layerRigidbody = null;

	[Range(0.01f, 10f)]
	public float layerSpeed = 1f;

	[HideInInspector]
	public bool isLockPos = true;

	void Awake(){
		ResetLayer();
		// ResetLayer runs before the rigidbody is cached, so the edges are measured with the layer
		// at the origin.
		layerRigidbody = cacheGameObj.GetComponent<Rigidbody2D>();
		isLockPos = true;
	}

	void Update(){
		if(isLockPos == false) {return;}
		// The limits are compared against the negated layer y. Each frame the layer moves a tenth
		// of the remaining distance back toward the limit, so 10 units past it becomes 9. This
		// also forces x and z to 0.
		if(-cacheTrans.position.y > upperEdgePos.y){
			CleanVelocity();
			cacheTrans.position = new Vector3(0, Mathf.Lerp(cacheTrans.position.y, -upperEdgePos.y, 0.1f),0);
		}
		else if(-cacheTrans.position.y < bottomEdgePos.y){
			CleanVelocity();
			cacheTrans.position  = new Vector3(0, Mathf.Lerp(cacheTrans.position.y, -bottomEdgePos.y,0.1f),0);
		}
	}

	public void ResetLayer(){
		cacheTrans.position = Vector3.zero;
		if(null != refLayer){
			List<RoomTileBase> refTiles = refLayer.tiles;
			// On a count mismatch the method returns and keeps the previous edge values.
			if(refTiles.Count != tiles.Count){
				Debug.LogError("refTiles Count != tiles.Count");
				return;
			}
			Vector3 currentHigt = Vector3.zero;
			for(int i=0; i<refTiles.Count; i++){
				if(i == 0) {
					currentHigt = refTiles[i].cacheTrans.localPosition;
					// This compares list references, so a layer whose reference shares the same
					// list does not move its first tile.
					if(refTiles != tiles){
						tiles[i].cacheTrans.localPosition = currentHigt;
					}
					upperEdgePos = tiles[i].cacheTrans.position;
				}
				SpriteRenderer tileRender = refTiles[i].GetComponent<SpriteRenderer>();
				// Each tile is placed half of the previous reference tile's height plus half of
				// its own below the last one. For example, with heights 4 and 6 and the first tile
				// at 0, tile 1 lands at -5.
				currentHigt.y += -((tileRender.sprite.bounds.size.y) * tileRender.transform.localScale.y) / 2;
				if(i == 0) {continue;}

				tiles[i].cacheTrans.localPosition = currentHigt;
				if(i == refTiles.Count - 1){
					bottomEdgePos = tiles[i].cacheTrans.position;
				}

				currentHigt.y += -((tileRender.sprite.bounds.size.y) * tileRender.transform.localScale.y) / 2;

			}

		}
		else{
			Vector3 firstPos = Vector3.zero;
			for(int i= 0; i<tiles.Count; i++){
				if(i==0){
					firstPos = tiles[i].cacheTrans.localPosition;
					upperEdgePos = tiles[i].cacheTrans.position;
				}else{
					// With heightOfTile 5, tile 2 sits 10 below the first tile.
					tiles[i].cacheTrans.localPosition = new Vector3(firstPos.x, firstPos.y-i*heightOfTile, firstPos.z);
					bottomEdgePos = tiles[i].cacheTrans.position;
				}		
			}
		}
	}

	public void AddForce(float speed, float drag){
		layerRigidbody.drag = drag;
		layerRigidbody.AddForce(new Vector2(0, speed*layerSpeed));
	}

	public void AddVelocity(){
		// Applies an impulse of -0.9 times the current velocity; with a mass of 1 this leaves a
		// tenth of the speed.
		layerRigidbody.AddForce(-layerRigidbody.velocity*0.9f, ForceMode2D.Impulse);
	}

	public void CleanVelocity(){
		layerRigidbody.velocity = Vector3.zero;
	}

	public void SetPosY(float targetY){
		targetY *= layerSpeed;
		Vector3 position = cacheTrans.localPosition;
		position.y = targetY;
		cacheTrans.localPosition = position;
	}

	public Tweener MoveToPosY(float targetY, float duration){
		targetY *= layerSpeed;
		// The tween is relative, so targetY is an offset: an offset of 2 with layerSpeed 0.5 moves
		// the layer by 1.
		return cacheTrans.DOMoveY(targetY, duration).SetRelative().SetEase(Ease.InOutSine);
	}
		
}
