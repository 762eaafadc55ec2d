/*
 * Gives one access point to each table view component: star, string, story report, progression,
 * IAP, mission and collection. Every property works the same way. On first access it gets the
 * component from MainController's googleDataCtrl object and caches it in the matching private
 * field. Later reads return the cached reference.
 */
using UnityEngine;

/// <summary>
/// 所有GoogleData的Main Entrance
/// </summary>
public class GoogleDataManager : Singleton<GoogleDataManager>
{
    private StarGoogleDataView _StarGoogleDataView;
    private StringDataBaseView _StringDataBaseView;
    /// <summary>劇情關係表</summary>
    private StoryReportDataView _StoryReportDataView;
    /// <summary>難度和章節設定表</summary>
    private ProgressionEditorView _ProgressionEditorView;
    /// <summary>IAP資料表</summary>
    private IAPDataView _IAPDataView;
    /// <summary>任務相關資料</summary>
    private MissionDataView _MissionDataView;
    /// <summary>觀星日誌資料表</summary>
    private CollectionDataView _CollectionDataView;

    public StarGoogleDataView starGoogleDataView
    {
        get
        {
            // Unity's null check also treats a destroyed component as null, so a destroyed view is
            // fetched again.
            if (null == _StarGoogleDataView)
            {
                // If googleDataCtrl lacks this component, GetComponent returns null and the lookup
                // repeats on the next access.
                _StarGoogleDataView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<StarGoogleDataView>();
            }
            return _StarGoogleDataView;
        }
    }

    public StringDataBaseView stringDataBaseView
    {
        get
        {
            if (null == _StringDataBaseView)
            {
                // The string view is cached the same way.
                _StringDataBaseView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<StringDataBaseView>();
            }
            return _StringDataBaseView;
        }
    }

    public StoryReportDataView storyReportDataView
    {
        get
        {
            if (null == _StoryReportDataView)
            {
                // The story report view is cached the same way.
                _StoryReportDataView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<StoryReportDataView>();
            }
            return _StoryReportDataView;
        }
    }

    public ProgressionEditorView progressionEditorView
    {
        get
        {
            if (null == _ProgressionEditorView)
            {
                // The progression view is cached the same way.
                _ProgressionEditorView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<ProgressionEditorView>();
            }
            return _ProgressionEditorView;
        }
    }

    public IAPDataView IAPDataView
    {
        get
        {
            if (null == _IAPDataView)
            {
                // The IAP view is cached the same way.
                _IAPDataView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<IAPDataView>();
            }
            return _IAPDataView;
        }
    }

    public MissionDataView missionDataView
    {
        get
        {
            if (null == _MissionDataView)
            {
                // The mission view is cached the same way.
                _MissionDataView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<MissionDataView>();
            }
            return _MissionDataView;
        }
    }

    public CollectionDataView collectionDataView
    {
        get
        {
            if (null == _CollectionDataView)
            {
                // The collection view is cached the same way.
                _CollectionDataView = TSRootBehaviour<MainController>.Instance.googleDataCtrl.GetComponent<CollectionDataView>();
            }
            return _CollectionDataView;
        }
    }
}
