using System.Globalization;
using System.Resources;

namespace DigitalTwin
{
    /// <summary>
    /// UI and log texts by key. The neutral set (Properties/Lang.resx) is zh-CN; a culture without
    /// its own set falls back to it. A key with no text gives null.
    /// </summary>
    public class LanguageManager
    {
        public static LanguageManager Instance { get; } = new LanguageManager();

        public readonly ResourceManager _resourceManager =
            new ResourceManager("DigitalTwin.Properties.Lang", typeof(LanguageManager).Assembly);

        private CultureInfo m_culture = CultureInfo.CurrentUICulture;

        public string this[string key] => _resourceManager.GetString(key, m_culture);

        public void ChangeLanguage(CultureInfo culture)
        {
            m_culture = culture;
        }
    }
}
