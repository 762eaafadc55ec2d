public sealed partial class SRResources
{
    /// <summary>
    /// Private compile-time constant string. Because it is const, the compiler copies its value
    /// into each place in this class that reads it, so no field is loaded at run time. Changing it
    /// means recompiling the class, and nothing outside the class can reach it by name.
    /// </summary>
    private const string _tsInternal = "1.1.1-Unity5";
 
    /// <summary>
    /// Holds every catalogue entry in declaration order. It is assigned once, in the static
    /// constructor, and never replaced, so every accessor sees the same
    /// instances.
    /// </summary>
    private static System.Collections.Generic.IList<TypeSafe.IResource> __ts_internal_resources;
    /// <summary>
    /// Static reference field with the same list type as the catalogue. Like any static reference
    /// field in C#, it holds null until some code assigns it, so a reader must be ready for null.
    /// The static constructor below sets only the catalogue field and leaves this one untouched.
    /// </summary>
    private static System.Collections.Generic.IList<TypeSafe.IResource> __ts_internal_recursiveLookupCache;
    /// <summary>
    /// The runtime runs a static constructor exactly once per application domain, before the first
    /// read of any static member such as the accessors below. While it runs, other threads that
    /// touch the class are held back, so no accessor can see the catalogue field while it is still
    /// null. If anything in it throws, the type cannot be used again: every later access, including
    /// every accessor, raises TypeInitializationException.
    /// </summary>
    static SRResources()
    {
        // Builds the catalogue as a fresh array wrapped in a ReadOnlyCollection. The wrapper keeps
        // the array itself rather than a copy, and the array is reachable only through it. Add,
        // Remove, Clear and indexer writes through IList throw NotSupportedException, so no entry
        // can move after this point. An entry's position here is its index: the accessors read by
        // hard-coded index, so inserting, removing or reordering a line shifts every accessor
        // after it. Each Resource is given the same string twice. Where that text contains a
        // space, the strings keep the space.
        __ts_internal_resources = new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.IResource>(new TypeSafe.IResource[]
        {
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CompressVertical", "Director_CompressVertical"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveClipItem_Hover_Personal", "Director_CurveClipItem_Hover_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioItem_Hover", "Director_AudioItem_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_SettingsIcon_Light", "Director_SettingsIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_EventItem_Light", "Director_EventItem_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("DirectorGroupIcon_Light", "DirectorGroupIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioItem_Selected_Personal", "Director_AudioItem_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveClipItem", "Director_CurveClipItem"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_EditIcon", "Director_EditIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackGroupArea_Dark_Selected", "Director_TrackGroupArea_Dark_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_DownArrowIcon_Activated", "Director_DownArrowIcon_Activated"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_InspectorIcon", "Director_InspectorIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("CS_Facebook", "CS_Facebook"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_SolidKeyframe", "Director_SolidKeyframe"), 
            new TypeSafe.Resource<UnityEngine.GUISkin>("Director_LightSkin", "Director_LightSkin"), 
            new TypeSafe.Resource<UnityEngine.GUISkin>("Director_DarkSkin", "Director_DarkSkin"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurvesIcon", "Director_CurvesIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Cinema Suite Monochrome", "Cinema Suite Monochrome"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorGroupIcon_Light", "Director_ActorGroupIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_HorizontalRescaleIcon_Dark", "Director_HorizontalRescaleIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_EditIcon_Hover", "Director_EditIcon_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CharacterGroupIcon_Light", "Director_CharacterGroupIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Shot_Selected_Personal", "Director_Shot_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveCanvas_Dark", "Director_CurveCanvas_Dark"), 
            new TypeSafe.Resource<DG.Tweening.Core.DOTweenSettings>("DOTweenSettings", "DOTweenSettings"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_GlobalItem_Hover", "Director_GlobalItem_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Duration_Playhead", "Director_Duration_Playhead"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioIcon", "Director_AudioIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_RippleIcon", "Director_RippleIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Shot_Selected", "Director_Shot_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_PauseIcon", "Director_PauseIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorItem_Personal", "Director_ActorItem_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_LockIcon_Light", "Director_LockIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CompressVertical_Activated", "Director_CompressVertical_Activated"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem_Selected", "Director_TrackItem_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Icon_Dark", "Director_Icon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem", "Director_TrackItem"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Track_Sidebar_BG1", "Director_Track_Sidebar_BG1"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Resize_Crop_Light", "Director_Resize_Crop_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioItem_Hover_Personal", "Director_AudioItem_Hover_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_RefreshIcon_Light", "Director_RefreshIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveClipItem_Personal", "Director_CurveClipItem_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Box_Select", "Director_Box_Select"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Track_Sidebar_BG2", "Director_Track_Sidebar_BG2"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_RefreshIcon_Dark", "Director_RefreshIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackGroupArea_Dark", "Director_TrackGroupArea_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_GlobalItem_Personal", "Director_GlobalItem_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem_Hover_Personal", "Director_TrackItem_Hover_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AddIcon_Activated", "Director_AddIcon_Activated"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_FrameBackwardIcon", "Director_FrameBackwardIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem_Selected_Personal", "Director_TrackItem_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ShotIcon", "Director_ShotIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackArea_Light", "Director_TrackArea_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorItem_Selected_Personal", "Director_ActorItem_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AddIcon_Hover", "Director_AddIcon_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_GlobalItem", "Director_GlobalItem"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorItem_Hover", "Director_ActorItem_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem_Overlay", "Director_TrackItem_Overlay"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioItem_Selected", "Director_AudioItem_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Resize_Scale_Light", "Director_Resize_Scale_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("CS_Twitter", "CS_Twitter"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackGroup_BG_Selected_Personal", "Director_TrackGroup_BG_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ZoomInIcon_Dark", "Director_ZoomInIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("CS_Youtube", "CS_Youtube"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Cinema Suite", "Cinema Suite"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_UnlockedIcon", "Director_UnlockedIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_UpArrowIcon", "Director_UpArrowIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ExpandVertical_Hover", "Director_ExpandVertical_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_DownArrowIcon_Hover", "Director_DownArrowIcon_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorItem_Hover_Personal", "Director_ActorItem_Hover_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CompressVertical_Hover", "Director_CompressVertical_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem_Personal", "Director_TrackItem_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AltKeyframe", "Director_AltKeyframe"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("InspectorIcon", "InspectorIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackGroupArea_Light", "Director_TrackGroupArea_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_KeyframeOffset", "Director_KeyframeOffset"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_GlobalItem_Selected", "Director_GlobalItem_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_PickerIcon_Hover", "Director_PickerIcon_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Resize_Crop_Dark", "Director_Resize_Crop_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackGroup_BG_Selected", "Director_TrackGroup_BG_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioItem", "Director_AudioItem"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorItem", "Director_ActorItem"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_PickerIcon", "Director_PickerIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Track_Sidebar_BG1_Personal", "Director_Track_Sidebar_BG1_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Shot_Personal", "Director_Shot_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AddIcon", "Director_AddIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_InspectorIcon_Hover", "Director_InspectorIcon_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_MultiGroupIcon_Dark", "Director_MultiGroupIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_SettingsIcon_Dark", "Director_SettingsIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Keyframe", "Director_Keyframe"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_KeyframeBackground", "Director_KeyframeBackground"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_HorizontalRescaleIcon_Light", "Director_HorizontalRescaleIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveClipItem_Selected_Personal", "Director_CurveClipItem_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_StopIcon", "Director_StopIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveClipItem_Selected", "Director_CurveClipItem_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_FrameForwardIcon", "Director_FrameForwardIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ExpandVertical_Activated", "Director_ExpandVertical_Activated"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ZoomOutIcon_Light", "Director_ZoomOutIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_GlobalItem_Selected_Personal", "Director_GlobalItem_Selected_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackGroupArea_Light_Selected", "Director_TrackGroupArea_Light_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_MultiGroupIcon_Light", "Director_MultiGroupIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ZoomOutIcon_Dark", "Director_ZoomOutIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Magnet_Dark", "Director_Magnet_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackItem_Hover", "Director_TrackItem_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_RollingIcon", "Director_RollingIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Resize_Scale_Dark", "Director_Resize_Scale_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_TrackArea_Dark", "Director_TrackArea_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_DownArrowIcon", "Director_DownArrowIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("CS_CMF", "CS_CMF"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Shot", "Director_Shot"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_UpArrowIcon_Activated", "Director_UpArrowIcon_Activated"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_PickerIcon_Dark", "Director_PickerIcon_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Icon_Light", "Director_Icon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_EventItemBottom_Dark", "Director_EventItemBottom_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Track_Sidebar_BG2_Personal", "Director_Track_Sidebar_BG2_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_EventItem_Dark", "Director_EventItem_Dark"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Shot_Hover", "Director_Shot_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_AudioItem_Personal", "Director_AudioItem_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Magnet_Light", "Director_Magnet_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_PickerIcon_Light", "Director_PickerIcon_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveClipItem_Hover", "Director_CurveClipItem_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_GlobalItem_Hover_Personal", "Director_GlobalItem_Hover_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_CurveCanvas_Light", "Director_CurveCanvas_Light"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Playhead", "Director_Playhead"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_UpArrowIcon_Hover", "Director_UpArrowIcon_Hover"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_Shot_Hover_Personal", "Director_Shot_Hover_Personal"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ExpandVertical", "Director_ExpandVertical"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ActorItem_Selected", "Director_ActorItem_Selected"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_PlayIcon", "Director_PlayIcon"), 
            new TypeSafe.Resource<UnityEngine.Texture2D>("Director_ZoomInIcon_Light", "Director_ZoomInIcon_Light")
        });
    }
 
    /// <summary>
    /// A private parameterless constructor stops code outside the class from creating an instance,
    /// and sealed stops any class from deriving from it. Every member here is static, so callers go
    /// through the type name, for example SRResources.Director_CompressVertical, and never hold an
    /// SRResources object.
    /// </summary>
    private SRResources()
    {
    }
 
    /// <summary>
    /// Each accessor reads one fixed slot of the catalogue and casts it to its declared Resource
    /// type. Every call returns the same instance, because the list is built once in the static
    /// constructor and never rebuilt. Index 0 here matches the first entry in the constructor. An
    /// accessor is tied to its entry only while constructor order and accessor index agree.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CompressVertical { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[0]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CurveClipItem_Hover_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[1]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AudioItem_Hover { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[2]; } }
    /// <summary>
    /// The cast is checked at run time, and Resource&lt;GUISkin&gt; and Resource&lt;Texture2D&gt;
    /// are distinct closed types. If the entry at index 3 had been created with a different type
    /// argument, this getter would throw InvalidCastException instead of returning a value. If the
    /// type matched but a different Texture2D entry sat at index 3, the getter would return that
    /// other texture with no error.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_SettingsIcon_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[3]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_EventItem_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[4]; } }
    /// <summary>
    /// The accessor name copies the resource string exactly, including where it differs in form
    /// from its neighbours. A search for names of the Director_ form will not find this accessor,
    /// though it reads index 5 like any other.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> DirectorGroupIcon_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[5]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AudioItem_Selected_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[6]; } }
    /// <summary>
    /// Index 7, the eighth entry counted from zero. The pairing can be checked by hand: count the
    /// constructor entries from the top, starting at zero, until reaching Director_CurveClipItem.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CurveClipItem { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[7]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_EditIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[8]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackGroupArea_Dark_Selected { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[9]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_DownArrowIcon_Activated { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[10]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_InspectorIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[11]; } }
    /// <summary>
    /// Entries without the Director_ prefix sit in the same list as the rest, here at index 12. The
    /// list is neither alphabetical nor grouped by prefix, so position is the only link between an
    /// accessor and its entry. Sorting the constructor list would break every accessor.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> CS_Facebook { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[12]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_SolidKeyframe { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[13]; } }
    /// <summary>
    /// Indices 14 and 15 are the only entries among these accessors typed GUISkin. This cast
    /// targets Resource&lt;GUISkin&gt;, matching the type argument of the fifteenth constructor
    /// entry. If that entry were changed to Texture2D without changing this return type, the first
    /// read would throw InvalidCastException.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.GUISkin> Director_LightSkin { get { return (TypeSafe.Resource<UnityEngine.GUISkin>)__ts_internal_resources[14]; } }
    /// <summary>
    /// This reads the entry right after the light skin, index 15. The two skins are separate
    /// Resource objects, and swapping their constructor lines would swap what these two getters
    /// return with no compile or run-time error, since both have the same type.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.GUISkin> Director_DarkSkin { get { return (TypeSafe.Resource<UnityEngine.GUISkin>)__ts_internal_resources[15]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CurvesIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[16]; } }
    /// <summary>
    /// Worked example: the constructor entry at index 17 is "Cinema Suite Monochrome", with spaces.
    /// The accessor name Cinema_Suite_Monochrome uses underscores because a C# identifier cannot
    /// contain a space. The strings stored in the Resource keep the spaces, so the accessor name
    /// and the stored text differ in those characters.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Cinema_Suite_Monochrome { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[17]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_ActorGroupIcon_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[18]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_HorizontalRescaleIcon_Dark { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[19]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_EditIcon_Hover { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[20]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CharacterGroupIcon_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[21]; } }
    /// <summary>
    /// Director_Shot_Selected_Personal at index 22 and Director_Shot_Selected at index 29 are
    /// separate entries built by separate constructor calls. The getters return two independent
    /// objects, and a change to one constructor line has no effect on the other getter.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Shot_Selected_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[22]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CurveCanvas_Dark { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[23]; } }
    /// <summary>
    /// Index 24 is the one entry among these accessors whose type argument is DOTweenSettings from
    /// DG.Tweening.Core rather than a UnityEngine type. The entry's type argument and this
    /// accessor's return and cast type must change together. Changing only one compiles but fails
    /// with InvalidCastException on first read.
    /// </summary>
    public static TypeSafe.Resource<DG.Tweening.Core.DOTweenSettings> DOTweenSettings { get { return (TypeSafe.Resource<DG.Tweening.Core.DOTweenSettings>)__ts_internal_resources[24]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_GlobalItem_Hover { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[25]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Duration_Playhead { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[26]; } }
    /// <summary>
    /// Index 27. From here on, each accessor's index is one more than the previous line's, with no
    /// gaps, so the index of any accessor can be checked by counting lines from the first accessor,
    /// which reads index 0.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AudioIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[27]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_RippleIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[28]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Shot_Selected { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[29]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_PauseIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[30]; } }
    /// <summary>
    /// Index 31 returns the _Personal variant. The base Director_ActorItem is a different entry at
    /// a different index. Reading this getter does not touch that entry, and the two cannot stand
    /// in for each other through the list.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_ActorItem_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[31]; } }
    /// <summary>
    /// Index 32. The cast is repeated on every call rather than stored, so it costs a type check
    /// each time, but no extra field or lazy state is involved. The result depends only on the list
    /// contents fixed by the static constructor.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_LockIcon_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[32]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CompressVertical_Activated { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[33]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackItem_Selected { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[34]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Icon_Dark { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[35]; } }
    /// <summary>
    /// Director_TrackItem at index 36 sits between Director_Icon_Dark at 35 and
    /// Director_Track_Sidebar_BG1 at 37, mirroring the three constructor lines in the same order.
    /// Moving any one of those lines would leave these getters reading a neighbour's texture.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackItem { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[36]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Track_Sidebar_BG1 { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[37]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Resize_Crop_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[38]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AudioItem_Hover_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[39]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_RefreshIcon_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[40]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_CurveClipItem_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[41]; } }
    /// <summary>
    /// Index 42. The ReadOnlyCollection indexer reads straight through to the underlying array, so
    /// each read is a constant-time lookup no matter how long the catalogue is.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Box_Select { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[42]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Track_Sidebar_BG2 { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[43]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_RefreshIcon_Dark { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[44]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackGroupArea_Dark { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[45]; } }
    /// <summary>
    /// Index 46 holds the _Personal form of the global item, while the base Director_GlobalItem is
    /// at index 55. Variants of one name are spread across the list rather than kept together, so
    /// they must be paired by name, not by nearby index.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_GlobalItem_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[46]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackItem_Hover_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[47]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AddIcon_Activated { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[48]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_FrameBackwardIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[49]; } }
    /// <summary>
    /// Index 50. All Texture2D accessors share the same return type, so the compiler cannot tell a
    /// correct index from a wrong one here. The only check is that the name on this line matches
    /// the constructor entry at that position.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackItem_Selected_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[50]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_ShotIcon { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[51]; } }
    /// <summary>
    /// Index 52 returns the light track area. The dark counterpart is a separate entry elsewhere in
    /// the catalogue, and choosing between them is left to the caller, since each getter always
    /// returns its one fixed entry.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackArea_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[52]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_ActorItem_Selected_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[53]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AddIcon_Hover { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[54]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_GlobalItem { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[55]; } }
    /// <summary>
    /// Index 56. No getter here loads or checks the asset itself; each returns only the Resource
    /// object built in the static constructor. Whatever loading that object supports happens later,
    /// through the object, not in this class.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_ActorItem_Hover { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[56]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackItem_Overlay { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[57]; } }
    /// <summary>
    /// Index 58 holds the selected audio item, and its _Personal form is at index 6, far earlier in
    /// the list. As elsewhere, the suffix marks a separate entry with its own position.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_AudioItem_Selected { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[58]; } }
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_Resize_Scale_Light { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[59]; } }
    /// <summary>
    /// Index 60 is another entry without the Director_ prefix, placed between Director_ entries. As
    /// with index 12, sorting or grouping the constructor list by prefix would shift this index and
    /// every one after it.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> CS_Twitter { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[60]; } }
    /// <summary>
    /// Index 61 reads the sixty-second constructor entry, counted from zero. The ReadOnlyCollection
    /// indexer checks bounds, so an index at or past the list's count would throw
    /// ArgumentOutOfRangeException on first read rather than return null. Adding an accessor means
    /// adding its constructor entry at the matching position.
    /// </summary>
    public static TypeSafe.Resource<UnityEngine.Texture2D> Director_TrackGroup_BG_Selected_Personal { get { return (TypeSafe.Resource<UnityEngine.Texture2D>)__ts_internal_resources[61]; } }
}
