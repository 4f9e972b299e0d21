/*
 * Finds a fixed JSON config file on drive D, reads its save path, and rewrites single entries in
 * it. Each save call reads and parses the whole file, changes one key, and writes the whole text
 * back. The file must therefore already exist and hold a JSON object. BuildNewJson creates only
 * the folder, not the file itself.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using System.Windows;
using MessageBox = System.Windows.MessageBox;

namespace PCR
{
    class ParameterConfigUtils
    {
        public static void BuildNewJson()
        {
            string filePath = ParameterConfigUtils.GetJsonFilePath();
            // 确保文件夹存在
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            Console.WriteLine("Json文件路径：" + filePath);
        }

        public static string GetJsonPath()
        {
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string filePath = "D:\\\\fsdata\\\\PCR\\\\config\\\\config.json";
            return filePath;
        }
        public static string GetJsonFilePath()
        {
            string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            // Because the second argument is a rooted path, Path.Combine returns it unchanged, so
            // the user profile folder has no effect on the result.
            string filePath = Path.Combine(userFolder, "D:\\\\fsdata\\\\PCR\\\\config");
            return filePath;
        }

        public static string GetSavePath()
        {
            string jsonFilePath = ParameterConfigUtils.GetJsonPath();
            // A missing "save_path" key makes the indexer return null, so ToString throws instead
            // of returning an empty path.
            return JObject.Parse(File.ReadAllText(jsonFilePath))["save_path"].ToString();
        }

        public static void SaveJsonData(string aParameter, string aValue)
        {
            string jsonFilePath=ParameterConfigUtils.GetJsonPath();
            JObject jsonData = JObject.Parse(File.ReadAllText(jsonFilePath));
            // The value is stored as a JSON string at top level and replaces whatever token was
            // there before, whatever its type.
            jsonData[aParameter] = aValue;
            // 保存JSON文件
            string updatedJson = jsonData.ToString();
            File.WriteAllText(jsonFilePath, updatedJson);
        }

        public static void SaveJsonData(string aRootparameter,string aParameter, double value)
        {
            string jsonFilePath = ParameterConfigUtils.GetJsonPath();
            JObject jsonData = JObject.Parse(File.ReadAllText(jsonFilePath));
            // Creates the section object when it is absent, so the nested assignment has a
            // container; e.g. ("projection", "hough_rho_step", 1.5) on {} gives
            // {"projection":{"hough_rho_step":1.5}}.
            if (jsonData[aRootparameter] == null) { jsonData[aRootparameter] = new JObject();}
            if (jsonData[aRootparameter][aParameter] == null) { jsonData[aRootparameter][aParameter] = new JObject(); }
            jsonData[aRootparameter][aParameter] = value;
            // 保存JSON文件
            string updatedJson = jsonData.ToString();
            File.WriteAllText(jsonFilePath, updatedJson);
        }


        /// <summary>
        /// Creates the output folder on first use and returns the full path of result.stp inside
        /// it.
        /// </summary>
        public static string GetDefaultSavePath()
        {
            // 构建文件夹路径
            string pcrPath = "D:\\fsdata\\CTM";

            // 如果文件夹不存在，则创建它
            if (!Directory.Exists(pcrPath))
            {
                Directory.CreateDirectory(pcrPath);
            }
            return Path.Combine(pcrPath, "result.stp");
        }

    }
}
