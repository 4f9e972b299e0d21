/// <summary>
/// Exposes a native core to managed callers through plain value structs and a forwarding class.
/// ConfigRef mirrors the backend configuration, nesting gap, planning, butt-weld, weld-extraction
/// and reference-search parameter structs. It is copied to and from the global CADParamConfig
/// instance as a whole. WeldExtractParamRef keeps three WeldAlgoParamRef sets and selects one by an
/// integer type. Proxy holds no state: each method looks up the Application singleton, or the CAD
/// view it owns, at call time and passes its arguments straight through. ParamCallBack is the
/// delegate type the native side receives through InitCallBackConnect.
/// </summary>
public struct WeldExtractParamRef
{
    /// <summary>
    /// Selects the set used by SetCurrentTol and GetCurrentTol: 1 picks the boolean-intersect set,
    /// 2 the model-analysis set, and any other value the default set.
    /// </summary>
    public int m_weld_extract_type;
    public WeldAlgoParamRef m_default_data;
    public WeldAlgoParamRef m_boolean_intersect_data;
    /// <summary>
    /// Only this set's non-tolerance fields are reachable through the methods below.
    /// </summary>
    public WeldAlgoParamRef m_model_analysis_data;
    /// <summary>
    /// Unmatched values, including 0, negatives and EnumWeldExtractType.USE_LASER_POINT_CLOUD (3),
    /// fall to the default branch, so SetAlgoTol(3, 0.5) writes m_default_data.m_algo_tol. As a
    /// struct method, it changes only the instance it is called on, and calling it on a copy leaves
    /// the original untouched.
    /// </summary>
    public void SetAlgoTol(int a_type, double a_tol)
    {
        switch (a_type)
        {
            default:
                m_default_data.m_algo_tol = a_tol;
                break;
            case 1:
                m_boolean_intersect_data.m_algo_tol = a_tol;
                break;
            case 2:
                m_model_analysis_data.m_algo_tol = a_tol;
                break;
        }
    }
    /// <summary>
    /// Uses the same mapping as SetAlgoTol, so a tolerance set for a type is read back from the
    /// same set.
    /// </summary>
    public double GetAlgoTol(int a_type)
    {
        switch (a_type)
        {
            default:
                return m_default_data.m_algo_tol;
            case 1:
                return m_boolean_intersect_data.m_algo_tol;
            case 2:
                return m_model_analysis_data.m_algo_tol;
        }
    }
    public void SetCurrentTol(double a_tol)
    {
        // Example: with m_weld_extract_type 2, SetCurrentTol(0.1) sets
        // m_model_analysis_data.m_algo_tol. Changing the type later does not move that value; it
        // only redirects later calls.
        SetAlgoTol(m_weld_extract_type, a_tol);
    }
    public double GetCurrentTol()
    {
        return GetAlgoTol(m_weld_extract_type);
    }
    /// <summary>
    /// These setters write straight into m_model_analysis_data with no range check, whatever
    /// m_weld_extract_type holds.
    /// </summary>
    public void SetMinAllMass(double a_para)
    {
        m_model_analysis_data.m_min_all_mass = a_para;
    }
    public void SetMinNumShps(int a_para)
    {
        m_model_analysis_data.m_min_num_shps = a_para;
    }
    public void SetMinSolidMass(double a_para)
    {
        m_model_analysis_data.m_min_solid_mass = a_para;
    }
    public void SetSolidMassRatio(double a_para)
    {
        m_model_analysis_data.m_solid_mass_ratio = a_para;
    }
    public void SetMinFaceArea(double a_para)
    {
        m_model_analysis_data.m_min_face_area = a_para;
    }
    public void SetMinEdgeLength(double a_para)
    {
        m_model_analysis_data.m_min_edge_length = a_para;
    }
    /// <summary>
    /// U1 marshals the bool as a single byte; the same attribute appears on the getter's return
    /// value.
    /// </summary>
    public void SetFilterSmallSolid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_para)
    {
        m_model_analysis_data.m_filter_small_solid = a_para;
    }
    /// <summary>
    /// Reads the model-analysis set regardless of m_weld_extract_type, matching the setters.
    /// </summary>
    public double GetMinAllMass()
    {
        return m_model_analysis_data.m_min_all_mass;
    }
    public int GetMinNumShps()
    {
        return m_model_analysis_data.m_min_num_shps;
    }
    public double GetMinSolidMass()
    {
        return m_model_analysis_data.m_min_solid_mass;
    }
    public double GetSolidMassRatio()
    {
        return m_model_analysis_data.m_solid_mass_ratio;
    }
    public double GetMinFaceArea()
    {
        return m_model_analysis_data.m_min_face_area;
    }
    public double GetMinEdgeLength()
    {
        return m_model_analysis_data.m_min_edge_length;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool GetFilterSmallSolid()
    {
        return m_model_analysis_data.m_filter_small_solid;
    }
}
/// <summary>
/// Managed copy of the backend configuration. Editing its fields has no effect on the backend until
/// ConfigRefToBackend is called.
/// </summary>
public struct ConfigRef
{
    public GapParamRef m_gap_param;
    public int m_highsight_calibrate_type;
    public bool m_highsight_calibrate_height;
    public int m_collision;
    public int m_pedestal_type_for_gapparam;
    public OMPLPlanParamRef m_OMPL_param;
    public bool m_buffle_plan_not_need;
    public bool m_arm_obb_need_show;
    public bool m_buffle_need_hide;
    public bool m_curr_bench_buffle_need_show;
    public double m_benchA_buffle_safe_dist;
    public double m_benchB_buffle_safe_dist;
    public bool m_use_adjust_self_rot_algorithm;
    public bool m_use_point_cloud_collision_checker;
    public bool m_opt_rail_collaboration;
    public ButtWeldParamRef m_butt_weld_param;
    public bool m_weld_extract_alg_flag;
    public double m_weld_extract_tol;
    public WeldExtractParamRef m_weld_extract_param;
    public bool m_is_need_replenish_scan;
    public bool m_rail_obstruction_need_hide;
    public int m_default_view;
    public double m_cali_workpiece_max_inaccurate;
    public RefSearchParamRef m_ref_search_param;
    /// <summary>
    /// String fields are references, so copying a ConfigRef shares the same string instances, which
    /// cannot be changed in place.
    /// </summary>
    public string m_script_context_data_dir;
    public string m_script_workpiece_data_dir;
    public int m_kinematics_solver_type;
    public int m_path_plan_solver_type;
    public bool m_use_new_weld_algorithm;
    public bool m_filter_abnormal_ik;
    public bool m_single_robot_highspeed_visable;
    /// <summary>
    /// Acts only on the backend's global configuration; this struct keeps its current field values
    /// until ConfigBackendToRef reads them back.
    /// </summary>
    public unsafe void InitDefaultParam()
    {
        CADParamConfig.GetGlobalInstance()->InitDefaultParam();
    }
    public unsafe void ConfigRefToBackend()
    {
        // Passes the whole struct, nested structs included. A ConfigRef made with new has zero and
        // null fields, so starting from ConfigBackendToRef passes the backend's own values for any
        // fields not being changed.
        CADParamConfig.GetGlobalInstance()->SetConfig(this);
    }
    public unsafe void ConfigBackendToRef()
    {
        // Replaces every field at once, discarding edits not yet sent with ConfigRefToBackend.
        this = CADParamConfig.GetGlobalInstance()->GetConfig();
    }
}
/// <summary>
/// Weld seam extraction types beyond the 0/1/2 algorithm sets of WeldExtractParamRef.
/// </summary>
public enum EnumWeldExtractType
{
    /// <summary>
    /// No case in WeldExtractParamRef's switches matches 3, so as m_weld_extract_type it selects
    /// the default parameter set.
    /// </summary>
    USE_LASER_POINT_CLOUD = 3
}
/// <summary>
/// Holds no fields, so every Proxy instance reaches whatever Application.GetInstance() returns at
/// the moment of each call.
/// </summary>
public class Proxy
{
    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    private static extern bool SetConsoleOutputCP(uint a_code_page);

	public Proxy() 
    {
        // Code page 65001 is UTF-8, so non-ASCII text written by the native core prints correctly
        // on the console. Its result is ignored. Only Windows has kernel32's console code pages.
        if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
            SetConsoleOutputCP(65001);
    }
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public unsafe bool IsWorkbenchSelected()
	{
        return Application.GetInstance()->IsWorkbenchSelected();
	}
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsWorkpieceSelected() 
    {
        return Application.GetInstance()->IsWorkpieceSelected();
    }
    public unsafe int GetSelectedWorkpieceType() 
    {
        return Application.GetInstance()->GetSelectedWorkpieceType();
    }
	public unsafe void ReleaseViewShape()
	{
        // Goes through GetCadView, so it acts on the view the application holds at call time.
        GetCadView()->ReleaseViewShape();
	}
	public unsafe void CloseApp()
	{
        Application.GetInstance()->CloseApp();
	}
	public unsafe void UpdateVersion(int a_major, int a_minor) 
    {
        Document.GetGLobleDoc()->UpdateVersion(a_major, a_minor);
    }
	public unsafe int GetDefaultView() 
    {
        // The native view value is cast to int, the same form SetView and SetDefaultView take.
        return (int)GetCadView()->GetDefaultView();
    }
    public unsafe void ClearSelected() 
    {
        Application.GetInstance()->GetSelection()->ClearSelected();
    }
	/// <summary>
	/// Recording starts on the application before TestResultManager's test begins; FinishExcuteTest
	/// ends only the test.
	/// </summary>
	public unsafe void BeginExcuteTest() 
    {
        Application.GetInstance()->BeginRecord();
        TestResultManager.GetGlobalInstance()->BeginTest();
    }
	public unsafe void FinishExcuteTest()
	{
        TestResultManager.GetGlobalInstance()->FinishTest();
	}
    public unsafe void SetScriptFilePath(string a_path)
    {
        TestResultManager.GetGlobalInstance()->SetScriptFilePath(a_path);
    }
    public unsafe void ReadBaseLine(string a_path)
    {
        TestResultManager.GetGlobalInstance()->ReadBaseLine(a_path);
    }
    public unsafe void BeginCommand(string a_name)
    {
        Application.GetInstance()->BeginCommand(a_name);
    }
    /// <summary>
    /// Adds a mode argument; the one-argument overload calls a native overload without it.
    /// </summary>
    public unsafe void BeginCommand(string a_name, int a_mode)
    {
        Application.GetInstance()->BeginCommand(a_name, a_mode);
    }
    public unsafe void SetCmdParam(string a_key)
    {
        // Passes null as the value, so a key can be set without one.
        Application.GetInstance()->SetCmdParam(a_key, null);
    }
    public unsafe void SetCmdParam(string a_key, string a_value)
    {
        Application.GetInstance()->SetCmdParam(a_key, a_value);
    }
    /// <summary>
    /// The int and double overloads reach separate native calls, chosen by the argument's static
    /// type: SetCmdParam("k", 1) uses the int one, while SetCmdParam("k", 1.0) uses the double one.
    /// </summary>
    public unsafe void SetCmdParam(string a_key, int a_value)
    {
        Application.GetInstance()->SetCmdParam(a_key, a_value);
    }
    public unsafe void SetCmdParam(string a_key, double a_value)
    {
        Application.GetInstance()->SetCmdParam(a_key, a_value);
    }
    public unsafe string GetCmdData(string a_key)
    {
        return Application.GetInstance()->GetCmdData(a_key);
    }
    public unsafe string GetCmdData(string a_key, int a_index)
    {
        return Application.GetInstance()->GetCmdData(a_key, a_index);
    }
    public unsafe string GetAppData(string a_key)
    {
        return Application.GetInstance()->GetAppData(a_key);
    }
    public unsafe string GetAppData(string a_key, int a_index)
    {
        return Application.GetInstance()->GetAppData(a_key, a_index);
    }
    public unsafe string ReplaceJson(string a_src, string a_defaults)
    {
        return Application.GetInstance()->ReplaceJson(a_src, a_defaults);
    }
    public unsafe void AddLog(string a_msg)
    {
        // Logs at level 0; use the two-argument overload for any other level.
        Application.GetInstance()->AddLog(a_msg, 0);
    }
    public unsafe void AddLog(string a_msg, int a_level)
    {
        Application.GetInstance()->AddLog(a_msg, a_level);
    }
    public unsafe void AddRecordLog(string a_msg)
    {
        Application.GetInstance()->AddRecordLog(a_msg);
    }
    public unsafe string GetNcLogs()
    {
        return Application.GetInstance()->GetNcLogs();
    }
    public unsafe void InitCallBackConnect(ParamCallBack a_callback)
    {
        // Proxy keeps no reference to the delegate, so keeping it alive for as long as it may be
        // called is up to the caller or the native side.
        Application.GetInstance()->InitCallBackConnect(a_callback);
    }
    public unsafe void OpenByNC()
    {
        Application.GetInstance()->OpenByNC();
    }
    public unsafe void SetTemporaryMode()
    {
        Application.GetInstance()->SetTemporaryMode();
    }
    public unsafe int GetNCState()
    {
        return Application.GetInstance()->GetNCState();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool CheckNcUpdate()
    {
        return Application.GetInstance()->CheckNcUpdate();
    }
    public unsafe void AfterCrash()
    {
        Application.GetInstance()->AfterCrash();
    }
    public unsafe int GetSelectType()
    {
        return Application.GetInstance()->GetSelectType();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool IsCurrBench(string a_uuid)
    {
        return Application.GetInstance()->IsCurrBench(a_uuid);
    }
    public unsafe void UpdateRealRobot()
    {
        Application.GetInstance()->UpdateRealRobot();
    }
    public unsafe void LockRealRobot([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_lock)
    {
        Application.GetInstance()->LockRealRobot(a_lock);
    }
    public unsafe string GetRealTcpPnt()
    {
        return Application.GetInstance()->GetRealTcpPnt();
    }
    public unsafe string SimuEvent()
    {
        return Application.GetInstance()->SimuEvent();
    }
    public unsafe string GetSimuData()
    {
        return Application.GetInstance()->GetSimuData();
    }
    public unsafe void SetRobotWorkspace(string a_mode, int a_show, double a_flex)
    {
        // The mode string, the int a_show and the double a_flex pass through unchanged.
        Application.GetInstance()->SetRobotWorkspace(a_mode, a_show, a_flex);
    }
    public unsafe void ShowFlySearchFace([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_show)
    {
        // U1 on the bool parameters in this and the following methods marshals each as a single
        // byte.
        Application.GetInstance()->ShowFlySearchFace(a_show);
    }
    public unsafe void ShowWorkpiecePointCloud([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_show)
    {
        Application.GetInstance()->ShowWorkpiecePointCloud(a_show);
    }
    public unsafe void HideAllBuffleFaceBoundary([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_hide)
    {
        Application.GetInstance()->HideAllBuffleFaceBoundary(a_hide);
    }
    public unsafe void SetAllBuffleCollisionStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_collide)
    {
        Application.GetInstance()->SetAllBuffleCollisionStatus(a_collide);
    }
    public unsafe void SetAllBuffleVisibleStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_hide)
    {
        Application.GetInstance()->SetAllBuffleVisibleStatus(a_hide);
    }
    public unsafe void DisplayCurBenchBuffle([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_show)
    {
        Application.GetInstance()->DisplayCurBenchBuffle(a_show);
    }
    public unsafe void SetBuffleDist(int a_dist, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool a_show_cur_bench)
    {
        Application.GetInstance()->SetBuffleDist(a_dist, a_show_cur_bench);
    }
    public unsafe void ExpandSeamfinderGap(double a_gap)
    {
        Application.GetInstance()->ExpandSeamfinderGap(a_gap);
    }
    public unsafe void TestCollision()
    {
        Application.GetInstance()->TestCollision();
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public unsafe bool Init(System.IntPtr a_wnd)
    {
        // Returns the native view's result unchanged; a false result raises no exception here.
        return GetCadView()->Init(a_wnd);
    }
    public unsafe void SetWinformHandle(int a_hwnd)
    {
        GetCadView()->SetWinformHandle(a_hwnd);
    }
    public unsafe void UpdateView()
    {
        GetCadView()->UpdateView();
    }
    public unsafe void ZoomAllView()
    {
        GetCadView()->ZoomAllView();
    }
    public unsafe void Zoom(int a_x1, int a_y1, int a_x2, int a_y2)
    {
        // Both corner points reach the view as given; no ordering or clamping happens here, and
        // the same holds for Select and RectSelect.
        GetCadView()->Zoom(a_x1, a_y1, a_x2, a_y2);
    }
    public unsafe void Pan(int a_dx, int a_dy)
    {
        GetCadView()->Pan(a_dx, a_dy);
    }
    public unsafe void Rotation(int a_x, int a_y)
    {
        GetCadView()->Rotation(a_x, a_y);
    }
    public unsafe void MoveTo(int a_x, int a_y)
    {
        GetCadView()->MoveTo(a_x, a_y);
    }
    public unsafe void MousePress(int a_button, int a_x, int a_y)
    {
        // a_button is forwarded as a raw int, so the caller and the view must agree on the button
        // numbering.
        GetCadView()->MousePress(a_button, a_x, a_y);
    }
    public unsafe void Select(int a_x1, int a_y1, int a_x2, int a_y2)
    {
        GetCadView()->Select(a_x1, a_y1, a_x2, a_y2);
    }
    public unsafe void RectSelect(int a_x1, int a_y1, int a_x2, int a_y2)
    {
        GetCadView()->RectSelect(a_x1, a_y1, a_x2, a_y2);
    }
    public unsafe void MouseMultSelect()
    {
        GetCadView()->MouseMultSelect();
    }
    public unsafe void SetView(int a_view)
    {
        GetCadView()->SetView(a_view);
    }
    public unsafe void SetDefaultView(int a_view)
    {
        GetCadView()->SetDefaultView(a_view);
    }
    private unsafe CADView* GetCadView()
    {
        // Looks the view up on every call instead of caching it, so each view method uses the view
        // the application currently holds.
        return Application.GetInstance()->GetCadView();
    }
}
/// <summary>
/// One parameter set. WeldExtractParamRef holds three of these; its methods reach m_algo_tol in
/// each set but the other fields only in the model-analysis copy.
/// </summary>
public struct WeldAlgoParamRef
{
    public double m_algo_tol;
    public double m_min_all_mass;
    public int m_min_num_shps;
    public double m_min_solid_mass;
    public double m_solid_mass_ratio;
    public double m_min_face_area;
    public double m_min_edge_length;
    public bool m_filter_small_solid;
}
public struct ButtWeldParamRef
{
    public double m_butt_joint_face_horizontal_dist;
    public double m_butt_joint_face_height_difference;
    public double m_max_butt_face_dist;
}
public struct GapParamRef
{
    public double m_seamfinder_gap;
    public double m_weld_gap;
    public double m_search_gap;
    public double m_move_gap;
    public double m_single_robot_joint_gap;
    public double m_pedestal_gap;
    public double m_z_plane_gap;
    public double m_seamfinder_wire_length;
    public double m_rail_workpiece_gap;
    public bool m_is_need_holder;
}
public struct OMPLPlanParamRef
{
    public double m_checking_resolution;
    public double m_optimizing_maxTime;
    public double m_cost_threshold;
    public int m_plan_method;
    public bool m_debug;
    public bool m_reInit;
    public bool m_post_process_flalg;
    public double m_post_ration;
    public double m_post_length;
    public double m_post_delta;
}
public struct RefSearchParamRef
{
    public double m_ref_dist;
    public int m_ref_mode;
    public int m_ref_scope;
}
public delegate void PSwitchUICallBack(string a_type);
public delegate void PUpdateUICallBack(string a_type);
/// <summary>
/// Maps a parameter string to a result string; this is the delegate form passed through
/// InitCallBackConnect.
/// </summary>
public delegate string ParamCallBack(string a_param);
