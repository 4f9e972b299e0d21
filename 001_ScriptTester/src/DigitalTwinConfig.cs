/*
 * Holds one shared TUserConfig, starting as an empty instance; assigning UserConfig replaces it
 * for every reader.
 */
namespace ScriptTester
{
    public static class DigitalTwinConfig
    {
        private static TUserConfig m_user_config = new TUserConfig();
        public static TUserConfig UserConfig
        {
            get
            {
                return m_user_config;
            }
            set
            {
                m_user_config = value;
            }
        }
    }
}
