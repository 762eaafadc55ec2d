/*
 * Stacks the RectTransforms under this object in one vertical column, edge to edge, going down
 * from y = 0. Run from the component's context menu, it first collects the children into
 * creditElements and then places them in that list order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CreditSorter : MonoBehaviour {

    public List<RectTransform> creditElements;

	[ContextMenu("Run Sorting")]
    void SortManualy (){
        GetRectChildren();
        SortChildren();
    }

    void GetRectChildren () {
        if (creditElements != null){
            creditElements.Clear();
        }
        creditElements = GetComponentsInChildren<RectTransform>().ToList();
        // GetComponentsInChildren includes this object's own RectTransform, which comes first in
        // the result, so index 0 is removed.
        creditElements.RemoveAt(0);
    }

    void SortChildren(){
        // first element pos 
        float lastY = 0 - creditElements[0].sizeDelta.y/2;
        creditElements[0].anchoredPosition = new Vector2(0, lastY);

        // for loop
        for (int i=1; i<creditElements.Count; i++){
            //cache size for this
            lastY -= creditElements[i-1].sizeDelta.y/2;
            // Each step adds half the previous height and half the current one. For example,
            // heights 40 then 20 give centres at -20 and -50.
            lastY -= creditElements[i].sizeDelta.y/2;

            // set position for this
            creditElements[i].anchoredPosition = new Vector2(0, lastY);
        }
    }
}
