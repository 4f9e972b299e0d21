using System.Windows.Forms;

namespace valreVo
{
  public enum TLogColorTheme
  {
    eBright = 0,
    eDark = 1,
    eCustom = 2,
  }

  public enum TLogLevel
  {
    eTrace = 0,
    eDebug = 1,
    eInfo = 2,
    eWarn = 3,
    eError = 4,
    eCritical = 5,
    eOff = 6
  }
}
