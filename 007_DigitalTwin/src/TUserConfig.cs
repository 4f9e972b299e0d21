/*
 * Holds the user configuration and converts it to and from JSON. The constructor fills
 * userConfigRef with defaults, and GeneDefaultJson serializes such a fresh instance.
 * CompleteAutoWeldSeamParam patches incoming JSON text: when it has the algorithm flag but no
 * weld-extract block, it adds one built from the flat tolerance field.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DigitalTwin
{
    public class TUserConfig
    {
        public TUserConfig()
        {
            InitDefaultParam();
        }

        public ConfigRef userConfigRef;

        public string ToString()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.Formatting = Newtonsoft.Json.Formatting.Indented;
            // Serializes the whole object, including userConfigRef, as indented JSON.
            return JsonConvert.SerializeObject(this,settings);
        }

        public static string GeneDefaultJson()
        {
           TUserConfig config = new TUserConfig();
           return config.ToString();
        }

        //将默认参数更新到当前参数结构中
        public string CompleteAutoWeldSeamParam(string a_src)
        {
            try
            {
              JObject srcObject = JObject.Parse(a_src);

              if(srcObject.ContainsKey("userConfigRef"))//如果参数里面包含了参数"处理参数":
              {
                // FromObject builds a separate JObject, so the edits below reach srcObject only
                // through the write-back after this branch.
                JObject userConfig = JObject.FromObject(srcObject["userConfigRef"]);
                if(userConfig.ContainsKey("m_weld_extract_alg_flag")&&
                    (!userConfig.ContainsKey("m_weld_extract_param")))
                {
                   JObject weld_extract_param = new JObject();
                   JObject weld_extract_param_data = new JObject();
                   //0-使用默认值 1-使用对象值
                   weld_extract_param["m_weld_extract_type"] = 1;
                   if(userConfig.ContainsKey("m_weld_extract_tol"))
                   {
                      //将参数记录到当前的映射中..给LEAF匹配一个
                      weld_extract_param_data["m_algo_tol"] = (double)userConfig["m_weld_extract_tol"];
                   }
                   else{
                     // With no tolerance, 1 is used, so a config holding only the flag gains
                     // {m_weld_extract_type:1, m_boolean_intersect_data:{m_algo_tol:1}}.
                     weld_extract_param_data["m_algo_tol"] = 1;
                   }

                   weld_extract_param["m_boolean_intersect_data"] = weld_extract_param_data;
                   userConfig["m_weld_extract_param"] = weld_extract_param;
                }

                srcObject["userConfigRef"] = userConfig;
              }
              // Returns re-serialized text even when nothing was added, so its formatting can
              // differ from a_src.
              return srcObject.ToString();
            }
            catch
            {
               // Invalid JSON, a non-object userConfigRef or a non-numeric tolerance ends here,
               // and the input comes back unchanged.
               Console.WriteLine("Failed To Auto Complete Model Processing Param");
               return a_src;
            }
          }
        //配置参数,初始化默认配置参数结构
        private void InitDefaultParam()
        {
            // Defaults are set first, and ConfigBackendToRef then runs on those defaulted values.
            userConfigRef.InitDefaultParam();
            userConfigRef.ConfigBackendToRef();
        }
    }
}
