// Stand-in for the twin kernel's global parameter configuration (C++ singleton
// CADParamConfig::GetGlobalInstance). It holds the backend copy of the user configuration that
// ConfigRef pushes to (ConfigRefToBackend) and pulls from (ConfigBackendToRef).
internal unsafe struct CADParamConfig
{
    private int m_unused;
    private static CADParamConfig* s_instance;
    private static readonly object s_lock = new object();
    private static ConfigRef s_config;

    public static CADParamConfig* GetGlobalInstance()
    {
        lock (s_lock)
        {
            if (s_instance == null)
            {
                s_instance = (CADParamConfig*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(CADParamConfig));
                *s_instance = default(CADParamConfig);
            }
            return s_instance;
        }
    }

    /// <summary>
    /// The defaults are an empty configuration: every number zero, every flag off, no folders.
    /// </summary>
    public void InitDefaultParam()
    {
        lock (s_lock)
        {
            s_config = default(ConfigRef);
        }
    }

    public void SetConfig(ConfigRef a_config)
    {
        lock (s_lock)
        {
            s_config = a_config;
        }
    }

    public ConfigRef GetConfig()
    {
        lock (s_lock)
        {
            return s_config;
        }
    }
}
