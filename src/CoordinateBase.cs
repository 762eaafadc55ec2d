/*
 * Describes a rectangular map region in local space between two marker transforms, split into a
 * grid of tileXCnt by tileYCnt cells. Awake finds the parent tile and the line link, then calls
 * ResetData, which caches the bounds and the cell size. GetCoordinateInfo tests a world point
 * against those bounds and fills a shared CoordinateInfo according to the region type, so several
 * regions can add to one result.
 */
using System;
using UnityEngine;

public class CoordinateBase : TSBaseBehaviour
{
	[HideInInspector]
	public SpaceTileBase parentTileBase;
	/// <summary>連接區域的連線</summary>
	private BoundariesCreater lineLink;
	
	public EnumCoordinateType type;
	public string icon;
	
	[Range(1, 1000)]
	public int tileXCnt = 1;
	[Range(1, 1000)]
	public int tileYCnt = 1;
	public string areaLocKey;
	
	public Transform minPoint;
	public Transform maxPoint;

	public Rect localRect;
	
	public float tileWidth;
	public float tileHeight;

	void Awake()
	{
        // The Range attribute only limits the inspector; a zero set from code would make ResetData
        // divide by zero.
        if (tileXCnt == 0 || tileYCnt == 0)
        {
            throw new ArgumentException();
        }
		
        parentTileBase = GetComponentInParent<SpaceTileBase>();
		if (null == parentTileBase)
		{
            Debug.LogError("CoordinateBase parentTileBase null: " + name);
		}

        lineLink = GetComponent<BoundariesCreater>();
        ResetData();
    }
	
	[ContextMenu("ResetData")]
	public void ResetData()
	{
        // width and height store the larger x and y, not sizes, and GetCoordinateInfo uses them as
        // upper bounds. For example, min (2,3) and max (-4,7) give x=-4, y=3, width=2, height=7.
        localRect.x = minPoint.localPosition.x < maxPoint.localPosition.x ? minPoint.localPosition.x : maxPoint.localPosition.x;
        localRect.y = minPoint.localPosition.y < maxPoint.localPosition.y ? minPoint.localPosition.y : maxPoint.localPosition.y;
        localRect.width = minPoint.localPosition.x > maxPoint.localPosition.x ? minPoint.localPosition.x : maxPoint.localPosition.x;
        localRect.height = minPoint.localPosition.y > maxPoint.localPosition.y ? minPoint.localPosition.y : maxPoint.localPosition.y;
        
        Vector3 differenceVector = maxPoint.localPosition - minPoint.localPosition;
        tileWidth = Mathf.Abs(differenceVector.x) / tileXCnt;
        // A zero span would make the cell-index division in GetCoordinateInfo infinite, so one
        // unit is used instead.
        if (tileWidth == 0)
        {
            tileWidth = 1;
        }
        tileHeight = Mathf.Abs(differenceVector.y) / tileYCnt;
        if (tileHeight == 0)
        {
            tileHeight = 1;
        }
	}
	
	public void GetCoordinateInfoForSpace(ref CoordinateInfo info)
	{
        GetCoordinateInfo(Vector3.zero, ref info);
	}
	
	public void GetCoordinateInfo(Vector3 checkPos, ref CoordinateInfo info)
	{
		Vector3 localPoint = cacheTrans.InverseTransformPoint(checkPos);
		// Half-open test: points on the lower edges count, and points on the upper edges do not.
		if (localPoint.x >= localRect.x && localPoint.x < localRect.width && 
		    localPoint.y >= localRect.y && localPoint.y < localRect.height)
		{
			if (null == info)
			{
				info = new CoordinateInfo();
			}
			
            switch (this.type)
            {
                case EnumCoordinateType.SECTION:
                    // Only the first section to match fills the info, and later sections leave it
                    // alone. For example, with rect x=-4, tileWidth 2 and point x 1: (1+4)/2 is
                    // 2.5, truncated to 2, plus one gives column 3.
                    if (info.icon.Equals(string.Empty))
                    {
                        info.icon = icon;
                        info.areaLocKey = areaLocKey;
                        // X Y start index is 1
                        info.areaX = (int)((localPoint.x - localRect.x) / tileWidth) + 1;
                        info.areaY = (int)((localPoint.y - localRect.y) / tileHeight) + 1;

                        info.lineLink = lineLink;
                    }
                    break;
                case EnumCoordinateType.LANDMARK:
                    if (info.subAreaLocKey.Equals(string.Empty))
                    {
                        info.subAreaLocKey = areaLocKey;
                    }
                    break;
				case EnumCoordinateType.LOST:
					// LOST regions set the flag whether or not other fields are already filled.
					info.isHidePos = true;
					break;
            }
		}
	}
}
