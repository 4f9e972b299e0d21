/*
 * Carries one ConfigRef, left at its default until something assigns it.
 */
namespace ScriptTester
{
    public class TUserConfig
    {
        public ConfigRef userConfigRef;

        public TUserConfig()
        {
        }
    }
}
