/*
 * At startup the application constructs a Proxyer first, and only then calls HasActiveCmd on the
 * static Proxyer.AppProxy.
 */
using System.Windows;

namespace PCR
{
    public partial class App : Application
    {
        public App()
        {
            new Proxyer();
            Proxyer.AppProxy.HasActiveCmd(); // 刷新一下AppProxy
        }

    }
}
