using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Libraries.Tests
{
    // Pumps the WinForms message loop on the test thread until a condition holds or the time runs out.
    internal static class UiPump
    {
        public static bool Until(Func<bool> aCondition, int aTimeoutMs = 15000)
        {
            var lWatch = Stopwatch.StartNew();
            while (lWatch.ElapsedMilliseconds < aTimeoutMs)
            {
                Application.DoEvents();
                if (aCondition())
                    return true;
                System.Threading.Thread.Sleep(20);
            }
            return aCondition();
        }
    }
}
