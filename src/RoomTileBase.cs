/*
 * Room tile that finds its parent layer and logs every pointer click to the heatmap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class RoomTileBase : TSBaseBehaviour{
	[ReadOnly]
	public RoomLayerBase parentLayerBase = null;

	void Awake(){
		parentLayerBase = GetComponentInParent<RoomLayerBase>();
		EventTriggerListener.Get(gameObject).onPointerClick = OnRoomClick;
	}

	private void OnRoomClick ( GameObject obj, PointerEventData eventData )
	{
		// Shifts the world hit point by the tile's local position minus its world position.
		var pos = obj.transform.localPosition - obj.transform.position + eventData.pointerCurrentRaycast.worldPosition;
		Singleton<HeatmapManager>.Instance.LogEvent("UI_RoomClick", pos);
	}
}
