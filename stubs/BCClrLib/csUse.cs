// Stand-in for the native C++/CLI bridge BCClrLib (bcclr2cs.csUse), which is not available: the application's
// message queue (APPshowMessage / APPgetMessage, type -1 when empty) and its string parameter store.
using System.Collections.Generic;

namespace BCClrLib.bcclr2cs
{
  public static class csUse
  {
    private static readonly object _mLock = new object();
    private static readonly Queue<KeyValuePair<string, int>> _mMessages = new Queue<KeyValuePair<string, int>>();
    private static readonly Dictionary<string, string> _mParams = new Dictionary<string, string>();

    public static void APPshowMessage(string aMsg, int aType)
    {
      lock (_mLock)
        _mMessages.Enqueue(new KeyValuePair<string, int>(aMsg ?? "", aType));
    }

    public static unsafe string APPgetMessage(int* aType)
    {
      lock (_mLock)
      {
        if (_mMessages.Count == 0)
        {
          *aType = -1;
          return "";
        }
        KeyValuePair<string, int> lMsg = _mMessages.Dequeue();
        *aType = lMsg.Value;
        return lMsg.Key;
      }
    }

    public static void APPaddOrSetParamString(string aKey, string aValue)
    {
      lock (_mLock)
        _mParams[aKey] = aValue;
    }
  }
}
