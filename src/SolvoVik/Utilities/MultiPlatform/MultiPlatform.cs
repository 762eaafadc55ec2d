/*
 * Keeps two saved layouts on a UI object, one for mobile and one for PC, and applies the one
 * matching PlatformManager.nowPlatform in Awake. Each component pairs with one Unity UI component:
 * MultiHVLayoutGroup with a horizontal or vertical layout group, MultiLayoutElement with a
 * LayoutElement and MultiRect with a RectTransform. SaveMultiInfo copies the live values into the
 * chosen slot and marks it filled; LoadMultiInfo copies them back, but leaves the component alone
 * when that slot was never saved. The slots are serialized fields, so saved values persist with
 * the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolvoVik.Utilities.MultiPlatform
{
    [RequireComponent(typeof(LayoutGroup))]
    public class MultiHVLayoutGroup : MonoBehaviour, IMultiPlatform
    {
        /// <summary>
        /// Both slots start unsaved, so Awake changes nothing until SaveMultiInfo has filled the
        /// current platform's slot.
        /// </summary>
        [SerializeField]
        [ReadOnly]
        MultiHVLayoutGroupSaveInfo mobileInfo = new MultiHVLayoutGroupSaveInfo();
        [SerializeField]
        [ReadOnly]
        MultiHVLayoutGroupSaveInfo pcInfo = new MultiHVLayoutGroupSaveInfo();

        void Awake()
        {
            LoadMultiInfo(PlatformManager.nowPlatform);
        }

        public void SaveMultiInfo(EnumPlatform savePlatform)
        {
            // Reads the horizontal or vertical group type specifically, since spacing and the
            // force-expand flags live on that type.
            var c = GetComponent<HorizontalOrVerticalLayoutGroup>();

            MultiHVLayoutGroupSaveInfo saveInfo = null;

            switch (savePlatform)
            {
                case EnumPlatform.MOBILE:
                    saveInfo = mobileInfo;
                    break;
                case EnumPlatform.PC:
                    saveInfo = pcInfo;
                    break;
            }

            // Only MOBILE and PC map to a slot; any other platform value leaves it null, logs an
            // error and saves nothing.
            if(saveInfo == null)
            {
                Debug.LogError("SaveMultiInfo saveInfo null: " + name);
                return;
            }

            // RectOffset is a class, so a new one is built to keep the slot from sharing the
            // component's padding object and changing along with it.
            saveInfo.padding = new RectOffset(
                c.padding.left,
                c.padding.right,
                c.padding.top,
                c.padding.bottom);

            saveInfo.spacing = c.spacing;
            saveInfo.childAlignment = c.childAlignment;
            saveInfo.childForceExpandWidth = c.childForceExpandWidth;
            saveInfo.childForceExpandHeight = c.childForceExpandHeight;

            saveInfo.isInit = true;
        }

        public void LoadMultiInfo(EnumPlatform savePlatform)
        {
            var c = GetComponent<HorizontalOrVerticalLayoutGroup>();

            MultiHVLayoutGroupSaveInfo loadInfo = null;

            switch (savePlatform)
            {
                case EnumPlatform.MOBILE:
                    loadInfo = mobileInfo;
                    break;
                case EnumPlatform.PC:
                    loadInfo = pcInfo;
                    break;
            }

            if(loadInfo == null)
            {
                Debug.LogError("LoadMultiInfo loadInfo null: " + name);
                return;
            }

            // An unsaved slot would apply zero padding and spacing, so loading stops with a
            // warning and the current values stay.
            if (!loadInfo.isInit)
            {
                Debug.LogWarning("LoadMultiInfo Init false: " + name);
                return;
            }

            // A fresh copy again, so later edits on the component do not write back into the saved
            // slot.
            c.padding = new RectOffset(
                loadInfo.padding.left,
                loadInfo.padding.right,
                loadInfo.padding.top,
                loadInfo.padding.bottom);

            c.spacing = loadInfo.spacing;
            c.childAlignment = loadInfo.childAlignment;
            c.childForceExpandWidth = loadInfo.childForceExpandWidth;
            c.childForceExpandHeight = loadInfo.childForceExpandHeight;
        }
    }

    /// <summary>
    /// Plain serializable data so Unity stores it inside the component's slot fields.
    /// </summary>
    [System.Serializable]
    public class MultiHVLayoutGroupSaveInfo : MultiPlatformInfo
    {
        public RectOffset padding;
        public float spacing;

        public TextAnchor childAlignment;

        public bool childForceExpandWidth;
        public bool childForceExpandHeight;
    }

    /// <summary>
    /// Same slot pattern, applied to a LayoutElement's size preferences.
    /// </summary>
    [RequireComponent(typeof(LayoutElement))]
    public class MultiLayoutElement : MonoBehaviour, IMultiPlatform
    {
        [SerializeField]
        [ReadOnly]
        MultiLayoutElementSaveInfo mobileInfo = new MultiLayoutElementSaveInfo();
        [SerializeField]
        [ReadOnly]
        MultiLayoutElementSaveInfo pcInfo = new MultiLayoutElementSaveInfo();

        void Awake()
        {
            LoadMultiInfo(PlatformManager.nowPlatform);
        }

        public void SaveMultiInfo(EnumPlatform savePlatform)
        {
            var c = GetComponent<LayoutElement>();

            MultiLayoutElementSaveInfo saveInfo = null;

            switch (savePlatform)
            {
                case EnumPlatform.MOBILE:
                    saveInfo = mobileInfo;
                    break;
                case EnumPlatform.PC:
                    saveInfo = pcInfo;
                    break;
            }

            if(saveInfo == null)
            {
                Debug.LogError("SaveMultiInfo saveInfo null: " + name);
                return;
            }

            // ignoreLayout is saved too, so one platform can take the element out of layout
            // entirely.
            saveInfo.ignoreLayout = c.ignoreLayout;

            saveInfo.minWidth = c.minWidth;
            saveInfo.minHeight = c.minHeight;

            saveInfo.preferredWidth = c.preferredWidth;
            saveInfo.preferredHeight = c.preferredHeight;

            saveInfo.flexibleWidth = c.flexibleWidth;
            saveInfo.flexibleHeight = c.flexibleHeight;

            // Marks the slot as holding real values so LoadMultiInfo will apply it.
            saveInfo.isInit = true;
        }

        public void LoadMultiInfo(EnumPlatform savePlatform)
        {
            var c = GetComponent<LayoutElement>();

            MultiLayoutElementSaveInfo loadInfo = null;
            switch (savePlatform)
            {
                case EnumPlatform.MOBILE:
                    loadInfo = mobileInfo;
                    break;
                case EnumPlatform.PC:
                    loadInfo = pcInfo;
                    break;
            }

            if(loadInfo == null)
            {
                Debug.LogError("LoadMultiInfo loadInfo null: " + name);
                return;
            }

            // An unsaved slot holds zeros, which would for example force every min and preferred
            // size to 0, so the element is left as is.
            if (!loadInfo.isInit)
            {
                Debug.LogWarning("LoadMultiInfo Init false: " + name);
                return;
            }

            c.ignoreLayout = loadInfo.ignoreLayout;

            c.minWidth = loadInfo.minWidth;
            c.minHeight = loadInfo.minHeight;

            c.preferredWidth = loadInfo.preferredWidth;
            c.preferredHeight = loadInfo.preferredHeight;

            c.flexibleWidth = loadInfo.flexibleWidth;
            c.flexibleHeight = loadInfo.flexibleHeight;
        }
    }

    [System.Serializable]
    public class MultiLayoutElementSaveInfo : MultiPlatformInfo
    {
        public bool ignoreLayout;

        public float minWidth;
        public float minHeight;

        public float preferredWidth;
        public float preferredHeight;

        public float flexibleWidth;
        public float flexibleHeight;
    }

    /// <summary>
    /// Same save-and-load pattern, applied to the RectTransform's anchors, offsets, pivot, size,
    /// rotation and scale.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class MultiRect : MonoBehaviour, IMultiPlatform
    {
        [SerializeField]
        [ReadOnly]
        MultiRectSaveInfo mobileRectInfo = new MultiRectSaveInfo();
        [SerializeField]
        [ReadOnly]
        MultiRectSaveInfo pcRectInfo = new MultiRectSaveInfo();
    
        void Awake()
        {
            LoadMultiInfo(PlatformManager.nowPlatform);
        }

        public void SaveMultiInfo(EnumPlatform savePlatform)
        {
            var r = GetComponent<RectTransform>();

            MultiRectSaveInfo saveInfo = null;

            switch (savePlatform)
            {
                case EnumPlatform.MOBILE:
                    saveInfo = mobileRectInfo;
                    break;
                case EnumPlatform.PC:
                    saveInfo = pcRectInfo;
                    break;
            }

            if(saveInfo == null)
            {
                Debug.LogError("SaveRectTransform saveInfo null: " + name);
                return;
            }

            saveInfo.anchoredPosition = r.anchoredPosition;
            saveInfo.anchoredPosition3D = r.anchoredPosition3D;
            saveInfo.anchorMax = r.anchorMax;
            saveInfo.anchorMin = r.anchorMin;
            saveInfo.offsetMax = r.offsetMax;
            saveInfo.offsetMin = r.offsetMin;
            saveInfo.pivot = r.pivot;
            // rect is kept in the slot only; RectTransform.rect has no setter, so LoadMultiInfo
            // does not apply it.
            saveInfo.rect = r.rect;
            saveInfo.sizeDelta = r.sizeDelta;
            saveInfo.localRotation = r.localRotation;
            saveInfo.localScale = r.localScale;

            saveInfo.isInit = true;
        }

        public void LoadMultiInfo(EnumPlatform savePlatform)
        {
            var r = GetComponent<RectTransform>();

            MultiRectSaveInfo loadInfo = null;

            switch (savePlatform)
            {
                case EnumPlatform.MOBILE:
                    loadInfo = mobileRectInfo;
                    break;
                case EnumPlatform.PC:
                    loadInfo = pcRectInfo;
                    break;
            }

            if(loadInfo == null)
            {
                Debug.LogError("LoadRectTransform loadInfo null: " + name);
                return;
            }

            // Unsaved slots keep the zero defaults, including a localScale of zero that would
            // shrink the object to nothing, so nothing is applied.
            if (!loadInfo.isInit)
            {
                Debug.LogWarning("LoadRectTransform Init false: " + name);
                return;
            }

            // Pivot is set first and the anchors before the offsets, since positions and offsets
            // are measured from the pivot and anchors; the saved values come from one snapshot, so
            // the overlapping setters agree.
            r.pivot = loadInfo.pivot;
            r.anchoredPosition = loadInfo.anchoredPosition;
            // The 3D setter writes x and y again and adds z.
            r.anchoredPosition3D = loadInfo.anchoredPosition3D;
            r.anchorMax = loadInfo.anchorMax;
            r.anchorMin = loadInfo.anchorMin;
            r.offsetMax = loadInfo.offsetMax;
            r.offsetMin = loadInfo.offsetMin;
            r.sizeDelta = loadInfo.sizeDelta;

            r.localRotation = loadInfo.localRotation;
            r.localScale = loadInfo.localScale;
        }
    }

    [System.Serializable]
    public class MultiRectSaveInfo : MultiPlatformInfo
    {
        public Vector2 anchoredPosition = Vector2.zero;
        public Vector3 anchoredPosition3D = Vector3.zero;
        public Vector2 anchorMax = Vector2.zero;
        public Vector2 anchorMin = Vector2.zero;
        public Vector2 offsetMax = Vector2.zero;
        public Vector2 offsetMin = Vector2.zero;
        public Vector2 pivot = Vector2.zero;
        public Rect rect = new Rect();
        public Vector2 sizeDelta = Vector2.zero;

        /// <summary>
        /// new Quaternion() is all zeros, not the identity rotation, like the other zero defaults
        /// here.
        /// </summary>
        public Quaternion localRotation = new Quaternion();
        public Vector3 localScale = Vector3.zero;
    }

    [System.Serializable]
    public class MultiPlatformInfo
    {
        /// <summary>
        /// False until a SaveMultiInfo call fills the slot; LoadMultiInfo applies nothing while it
        /// is false.
        /// </summary>
        public bool isInit = false;
    }
}
