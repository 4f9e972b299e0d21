namespace DigitalTwin
{
    /// <summary>
    /// Mouse button as the 3-D view and the native side number it. Left/Middle/Right name the same
    /// values for the forms that compare with them.
    /// </summary>
    public enum MouseButton
    {
        kButtonLeft,
        kButtonMiddle,
        kButtonRight,
        Left = kButtonLeft,
        Middle = kButtonMiddle,
        Right = kButtonRight
    }

    /// <summary>Pick type of the selected object, as Proxy.GetSelectType returns it.</summary>
    public enum TagType
    {
        kTagWorkpiece,
        kTagBench,
        kTagExtBench,
        kTagAuxiliaryBench,
        kTagObstruction,
        kTagPedestal,
        kTagTool
    }

    /// <summary>View orientation; the preset view buttons carry the other values in their Tag.</summary>
    public enum ViewType
    {
        kDefault
    }

    /// <summary>Kinds of file the open/import/export dialogs of OCCViewer handle.</summary>
    public enum ModelFormat
    {
        BREP,
        STEP,
        IGES,
        CONTEXT,
        WORKPIECE,
        CWPT,
        CS
    }

    public enum CurrentAction3d
    {
        CurAction3d_Nothing,
        CurAction3d_WindowZooming,
        CurAction3d_DynamicZooming,
        CurAction3d_DynamicPanning,
        CurAction3d_GlobalPanning
    }

    public enum CurrentPressedKey
    {
        CurPressedKey_Nothing,
        CurPressedKey_Shift,
        CurPressedKey_Ctrl
    }

    public enum SimulateState
    {
        none,
        simulating,
        pause
    }

    public enum TColorState
    {
        eUnknown,
        eValid,
        eInValid
    }

    /// <summary>Result of a batch/filter generation for one weld, cast from the native "validState".</summary>
    public enum FilterGenerate
    {
        eNo,
        eSuccess,
        eFail
    }

    /// <summary>Pick state of a face-select button.</summary>
    public enum ButtonState
    {
        eInit,
        eNone,
        eToSelcteFace,
        eSelectedFace
    }

    /// <summary>Groove type, equal to the cboGroove index (0 is the natural groove).</summary>
    public enum GrooveType
    {
        kSingleVGroove = 1,
        kIGroove = 2
    }

    /// <summary>Weld kind, cast from the native "weld_type".</summary>
    public enum WeldType
    {
        kSingleWeld,
        kMultiWeld,
        kFillet
    }

    /// <summary>
    /// Seam-search style; each value equals the index of its item in SearchParamControl's
    /// cboSearchStyle, and it is sent to the native side as a number.
    /// </summary>
    public enum TSearchType
    {
        eBackSearch,
        eFourPntSearch,
        eArcSearch,
        eFlySearch,
        eButtJointSearch = 5,
        eLapJointSearch = 6,
        eContinuousCurveSearch = 8,
        eFitCylinderIntersectCurveSearch,
        eScanCurveSearch,
        kBoxColumnSearch,
        eUnknownSearch
    }
}
