/*
 * Enums used by TLogView. A colour theme picks one of three colour-table blocks in the generated
 * RTF. TLogLevel values are cast by number to the backend's level type, and many aliases map onto
 * the seven base levels.
 */
using System.Windows.Forms;

namespace valreVo
{
  public enum TLogColorTheme
  {
    eBright = 0,
    eDark = 1,
    eCustom = 2,
    /// <summary>
    /// Alias of eCustom, so both select the colour-table entries built from mCustomLogColors.
    /// </summary>
    eCustomColor = eCustom,
  }

  public enum TLogLevel
  {
    eTrace = 0,
    eDebug = 1,
    eInfo = 2,
    eWarn = 3,
    eError = 4,
    eCritical = 5,
    /// <summary>
    /// getRtfFormatContents gives eOff no level colour, and logTransferAction skips messages
    /// carrying it.
    /// </summary>
    eOff = 6,

    // other spellings used by the callers
    lTrace = eTrace, eLogTrace = eTrace,
    debug = eDebug, DEBUG = eDebug, log_level_debug = eDebug,
    lInfo = eInfo, lvInfo = eInfo, ackInfo = eInfo, INFO = eInfo, info = eInfo, log_level_info = eInfo, normal = eInfo, eNormal = eInfo,
    eNotice = eInfo, eInformation = eInfo, Information = eInfo, eShowInformation = eInfo,
    warn = eWarn, lWarn = eWarn, lvWarn = eWarn, lWarning = eWarn, warning = eWarn, Warning = eWarn, log_level_warning = eWarn,
    ackError = eError, ERROR = eError, lvError = eError, error = eError, lError = eError, LOG_ERROR = eError, log_level_error = eError,
    eShowError = eError, eSysError = eError, plGeneralErr = eError,
    lfatal = eCritical, fatal = eCritical, eFatal = eCritical
  }
}
