/*
 * Holds one process-wide user configuration and moves it between a JSON file and the backend.
 * Saving first pulls the backend's current values into the object with ConfigBackendToRef, then
 * writes its string form; errors are logged rather than thrown. Loading resolves the path under
 * the application root, merges default weld-seam parameters and default JSON into the file text,
 * deserializes, forces a few fixed flags, and pushes the result to the backend with
 * ConfigRefToBackend. SaveToFile writes to the initial path until LoadFromFile has replaced it.
 */
using Newtonsoft.Json;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    // 静态类，保存和读取数字孪生系统参数配置
    public static class DigitalTwinConfig
    {
        //  1. 参数
        //    1. 从文件读取、写入文件
        //    3. 保存到后端，从后端读取
        // 一个静态的配置对象
        static TUserConfig m_user_config = new TUserConfig();
        /// <summary>
        /// Used only until LoadFromFile rebuilds it from the root directory; the file holds JSON
        /// text despite its extension.
        /// </summary>
        static string config_file_path = "D:/fsdata/BrilaZo/config/config.xml";

        // 获取这个静态属性
        public static TUserConfig UserConfig{
            get{
                return m_user_config;
            }
            set{
                m_user_config = value;
            }
        }
        //保存到jason文件
        public static void SaveToFile() {
            try {
                // Copying backend state into the object first makes the saved file reflect what
                // the backend is using now, not what was last loaded.
                m_user_config.userConfigRef.ConfigBackendToRef();
                TUtilsFENRATRA.WriteJsonFile(config_file_path, m_user_config.ToString());
            } catch (System.Exception e) {
                // Because the exception is swallowed here, callers get no signal that the save
                // failed.
                Proxy.AddLog(config_file_path + ": " + e.Message, 4);
            }
        }
        // 加载，从文件加载
        public static void LoadFromFile() {
            config_file_path = Proxy.GetAppData("GetRootDirPath") + "/config/config.xml";

            // A missing file yields an empty string, and the default merge below still runs on it.
            string jsonString = TUtilsFENRATRA.GetJsonFile(config_file_path);
            // 对比补充dll默认的焊缝参数
            jsonString = m_user_config.CompleteAutoWeldSeamParam(jsonString);
            m_user_config = JsonConvert.DeserializeObject<TUserConfig>(Proxy.ReplaceJson(jsonString, TUserConfig.GeneDefaultJson()));
            // If deserialization produces no object, a default-constructed config is used, so
            // later lines can dereference it.
            if (m_user_config == null) {
                m_user_config = new TUserConfig();
            }

            // 设置必须的默认值, 不需要开放给界面
            m_user_config.userConfigRef.m_highsight_calibrate_height = true;
            m_user_config.userConfigRef.m_is_need_replenish_scan = false;
            m_user_config.userConfigRef.m_use_point_cloud_collision_checker = false;

            //默认值为激光点云提取
            if (m_user_config.userConfigRef.m_weld_extract_param.m_weld_extract_type == 0) {
                m_user_config.userConfigRef.m_weld_extract_param.m_weld_extract_type = (int)EnumWeldExtractType.USE_LASER_POINT_CLOUD;
            }
            // 配置信息ref到backend
            m_user_config.userConfigRef.ConfigRefToBackend();
        }
    }
}
