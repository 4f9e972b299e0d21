/*
 * File helpers for JSON text. Writing replaces a file with UTF-8 text plus a newline, reading
 * returns the whole file or an empty string when it is missing, and IsStringEmpty treats null,
 * empty and the literal null text, with or without one trailing newline, as empty.
 */
using System.Text;
using System.IO;
namespace DigitalTwin
{
    class TUtilsFENRATRA
    {
        public static void WriteJsonFile(string path, string jsonConents) {
            // FileMode.Create truncates an existing file, so the contents are replaced, not
            // appended.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite)) {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8)) {
                    // WriteLine adds a newline, which is why IsStringEmpty also accepts null
                    // followed by a newline.
                    sw.WriteLine(jsonConents);
                }
            }
        }

        public static string GetJsonFile(string filepath) {

            string jsonString = string.Empty;
            // Checking existence first means a missing file returns an empty string instead of
            // being created empty.
            if (File.Exists(filepath)) {
                using (FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite)) {
                    using (StreamReader sr = new StreamReader(fs, Encoding.UTF8)) {
                        jsonString = sr.ReadToEnd().ToString();
                    }
                }
            }

            return jsonString;
        }
        public static bool IsStringEmpty(string aString)
        {
            if (aString == "null" || string.IsNullOrEmpty(aString) || aString == "null\n")
            {
                return true;
            }
            else
            {
                return false;
            }
        }


    }
}
