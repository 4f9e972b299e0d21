/*
 * Holds two per-user settings, DefaultLanguage and LastSelectedFolder, behind one shared instance
 * reached through Default. Each property reads and writes a string key through the
 * ApplicationSettingsBase indexer. Until a value is stored, the indexer falls back to the
 * attribute default: "zh-CN" for the language and an empty string for the folder. Assigned values
 * stay in memory until Save is called on the instance.
 */
using System.Configuration;
using System.Diagnostics;

namespace EvneTo.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        /// <summary>
        /// Synchronized wraps the new instance so that reads and writes from several threads are
        /// serialized. The field is created once, when the type is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("zh-CN")]
        public string DefaultLanguage
        {
            get
            {
                // The key must match the property name exactly, or the indexer throws
                // SettingsPropertyNotFoundException.
                return ((string)(this["DefaultLanguage"]));
            }
            set
            {
                this["DefaultLanguage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSelectedFolder
        {
            get
            {
                // The default is an empty string, so callers get "" rather than null before any
                // folder has been stored.
                return ((string)(this["LastSelectedFolder"]));
            }
            set
            {
                this["LastSelectedFolder"] = value;
            }
        }
    }
}
