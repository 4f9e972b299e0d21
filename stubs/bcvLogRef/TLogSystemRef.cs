// Stand-in for the native C++/CLI log system bcvLogRef (TLogSystemRef, TMsgCache, TLogLevelRef, TSoftwareRef),
// which is not available: writes log lines to a file in the given folder, keeps recent entries for the log panel
// and queues the messages that are to be shown (log2Host and the show-message path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace bcvLogRef
{
  public enum TLogLevelRef
  {
    eTrace = 0,
    eDebug = 1,
    eInfo = 2,
    eWarn = 3,
    eError = 4,
    eCritical = 5,
    eOff = 6
  }

  public enum TSoftwareRef
  {
    eDefault = 0,
    eOther = 999
  }

  public class TMsgCache
  {
    public TLogLevelRef mLogLevel = TLogLevelRef.eOff;
    public string mTimeStr = "";
    public string mMessage = "";

    public bool equals(TMsgCache aOther)
    {
      return aOther != null && mLogLevel == aOther.mLogLevel && mTimeStr == aOther.mTimeStr && mMessage == aOther.mMessage;
    }
  }

  public static class TLogSystemRef
  {
    private const int RecentLogCapacity = 2000;
    private static readonly object _mLock = new object();
    private static readonly List<TMsgCache> _mRecentLog = new List<TMsgCache>();
    private static readonly Queue<TMsgCache> _mShowMessages = new Queue<TMsgCache>();
    private static string _mLogFile;
    private static TLogLevelRef _mSavingLevel = TLogLevelRef.eTrace;
    [ThreadStatic] private static string _mThreadName;

    public static bool init(string aLogDir)
    {
      Directory.CreateDirectory(aLogDir);
      lock (_mLock)
        _mLogFile = Path.Combine(aLogDir, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
      return true;
    }

    public static bool setLogLevel(TLogLevelRef aLevel)
    {
      _mSavingLevel = aLevel;
      return true;
    }

    public static bool setThreadName(string aName)
    {
      _mThreadName = aName;
      return true;
    }

    public static string logLevelToString(TLogLevelRef aLevel)
    {
      switch (aLevel)
      {
        case TLogLevelRef.eTrace: return "trace";
        case TLogLevelRef.eDebug: return "debug";
        case TLogLevelRef.eInfo: return "info";
        case TLogLevelRef.eWarn: return "warning";
        case TLogLevelRef.eError: return "error";
        case TLogLevelRef.eCritical: return "critical";
        default: return "off";
      }
    }

    public static bool log(TLogLevelRef aLevel, string aMessage)
    {
      if (aLevel < _mSavingLevel || aLevel == TLogLevelRef.eOff)
        return true;
      TMsgCache lMsg = newMsg(aLevel, aMessage);
      string lThread = _mThreadName ?? Thread.CurrentThread.Name ?? Thread.CurrentThread.ManagedThreadId.ToString();
      lock (_mLock)
      {
        _mRecentLog.Add(lMsg);
        if (_mRecentLog.Count > RecentLogCapacity)
          _mRecentLog.RemoveAt(0);
        if (_mLogFile == null)
          return true;
        try
        {
          File.AppendAllText(_mLogFile, $"[{lMsg.mTimeStr}] [{logLevelToString(aLevel)}] [{lThread}] {aMessage}{Environment.NewLine}");
        }
        catch (IOException)
        {
          return false;
        }
      }
      return true;
    }

    public static bool log2Host(TLogLevelRef aLevel, string aMessage, TSoftwareRef aHost, TSoftwareRef aEmbedded)
    {
      lock (_mLock)
        _mShowMessages.Enqueue(newMsg(aLevel, aMessage));
      return true;
    }

    public static bool log2DebugString(string aMessage)
    {
      System.Diagnostics.Debug.WriteLine(aMessage);
      return true;
    }

    public static List<TMsgCache> getRecentLog(TLogLevelRef aMinLevel)
    {
      lock (_mLock)
        return _mRecentLog.Where(x => x.mLogLevel >= aMinLevel).ToList();
    }

    public static TMsgCache getAPPshowMessageLog()
    {
      lock (_mLock)
        return _mShowMessages.Count > 0 ? _mShowMessages.Dequeue() : new TMsgCache();
    }

    private static TMsgCache newMsg(TLogLevelRef aLevel, string aMessage)
    {
      return new TMsgCache { mLogLevel = aLevel, mTimeStr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), mMessage = aMessage ?? "" };
    }
  }
}
