/*
 * Shows recent log messages in a WinForms control as coloured RTF and passes logging calls through
 * to the bcvLogRef TLogSystemRef backend. After startDisplay, one background task polls
 * TLogSystemRef.getRecentLog every 500 ms and merges unseen messages into a bounded TRtfLogList
 * queue. It then rebuilds the whole RTF document and hands it to the RichTextBox through Invoke. A
 * second task takes messages from getAPPshowMessageLog and logs them again. The theme, display
 * level, pause flag and custom colours are plain fields that the display task reads on its next
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading.Tasks;
using bcvLogRef;

namespace valreVo
{
  /// <summary>
  /// Host identifiers for log2Host. The aliases share the value 0, and the cast to TSoftwareRef
  /// keeps the number, so the backend only ever sees 0 or 999.
  /// </summary>
  public enum THostSoftware
  {
    eMelriNex = 0,
    eOther = 999,
    hsNone = eMelriNex,
    mBRITERO = eMelriNex
  }

  /// <summary>
  /// Embedded-side identifiers for log2Host. They are cast by number like THostSoftware, and the
  /// aliases also collapse to 0.
  /// </summary>
  public enum TEmbeddedSoftware
  {
    eEvneTo = 0,
    eOther = 999,
    esNone = eEvneTo,
    mCM = eEvneTo
  }

  /// <summary>
  /// Colours for the eCustom theme. getRtfFormatContents writes them as colour-table entries 13 to
  /// 19, in field order from trace to timestamp.
  /// </summary>
  public struct TCustomLogColor
  {
    public Color traceLogColor;
    public Color debugLogColor;
    public Color infoLogColor;
    public Color warnLogColor;
    public Color errorLogColor;
    public Color criticalLogColor;
    public Color timeStampColor;

    /// <summary>
    /// In the six-colour form the timestamp reuses the info colour.
    /// </summary>
    public TCustomLogColor(Color aTraceLogColor, Color aDebugLogColor, Color aInfoLogColor, Color aWarnLogColor, Color aErrorLogColor, Color aCriticalLogColor)
    {
      traceLogColor = aTraceLogColor;
      debugLogColor = aDebugLogColor;
      infoLogColor = aInfoLogColor;
      warnLogColor = aWarnLogColor;
      errorLogColor = aErrorLogColor;
      criticalLogColor = aCriticalLogColor;
      timeStampColor = aInfoLogColor;
    }

    public TCustomLogColor(Color aTraceLogColor, Color aDebugLogColor, Color aInfoLogColor, Color aWarnLogColor, Color aErrorLogColor, Color aCriticalLogColor, Color aTimeStampColor)
    {
      traceLogColor = aTraceLogColor;
      debugLogColor = aDebugLogColor;
      infoLogColor = aInfoLogColor;
      warnLogColor = aWarnLogColor;
      errorLogColor = aErrorLogColor;
      criticalLogColor = aCriticalLogColor;
      timeStampColor = aTimeStampColor;
    }
  };

  /// <summary>
  /// used to display the log on monitor
  /// </summary>
  public class TLogView : UserControl
  {
    /// <summary>
    /// Bounded queue of the messages on screen. The display task fills it, and the UI thread reads
    /// it when saving with Ctrl+S, so every access takes _mLogListLock.
    /// </summary>
    private class TRtfLogList
    {
      /// <summary>
      /// These defaults match the bright palette, with the timestamp black like info, so eCustom
      /// looks like eBright until setCustomLogColor replaces this struct.
      /// </summary>
      public TCustomLogColor mCustomLogColors = new TCustomLogColor(
        Color.BlueViolet,
        Color.DeepPink,
        Color.Black,
        Color.Orange,
        Color.Red,
        Color.Purple);      

      public TRtfLogList(bool aShowLogLevelFlag = true)
      {
        _mShowLogLevelFlag = aShowLogLevelFlag;
      }

      /// <summary>
      /// Linear scan using TMsgCache.equals, so that method decides what counts as a duplicate, and
      /// each check costs one pass over the queue.
      /// </summary>
      public bool contains(TMsgCache aMsgCache)
      {
        lock (_mLogListLock)
        {
          return _mLogList.Any(msgCache => msgCache.equals(aMsgCache));
        }
      }

      public int size()
      {
        lock (_mLogListLock)
        {
          return _mLogList.Count;
        }
      }

      public void enqueue(TMsgCache aMsgCache)
      {
        lock (_mLogListLock)
        {
          _mLogList.Enqueue(aMsgCache);
        }
      }

      /// <summary>
      /// size and dequeue each lock on their own. The size-then-dequeue step in showRtbMsgAction
      /// stays consistent because that task is the only caller that changes the queue.
      /// </summary>
      public void dequeue()
      {
        lock (_mLogListLock)
        {
          _mLogList.Dequeue();
        }
      }

      /// <summary>
      /// Builds a complete document on every call: header, font table, colour table, then one
      /// paragraph per queued message, oldest first.
      /// </summary>
      public string getRtfFormatContents(TLogColorTheme aColorTheme)
      {
        StringBuilder lLogStringSb = new StringBuilder();        
        lLogStringSb.Append(@"{");

        // Header: RTF version, ANSI character set with its code page, default font 0 and the
        // default languages.
        lLogStringSb.Append(@"\rtf1");
        lLogStringSb.Append(@"\ansi");
        lLogStringSb.Append(@"\ansicpg936");
        lLogStringSb.Append(@"\deff0");
        lLogStringSb.Append(@"\deflang1033");
        lLogStringSb.Append(@"\deflangfe2052");
        
        // The single font entry f0, whose name is written as hex-escaped bytes in the declared
        // charset.
        lLogStringSb.Append(@"{");
        lLogStringSb.Append(@"\fonttbl");
        lLogStringSb.Append(@"{");
        lLogStringSb.Append(@"\f0");
        lLogStringSb.Append(@"\fnil\fcharset134");
        lLogStringSb.Append(@"\'cb\'ce\'cc\'e5;");
        lLogStringSb.Append(@"}");
        lLogStringSb.Append(@"}");

        lLogStringSb.Append(@"{");
        // The colour table opens with an empty entry, so index 0 is the default colour and the
        // calls below fill 1 to 19 in order. Entries 1 to 6 are the bright set, 7 to 12 the dark
        // set (Aqua, DeepPink, White, Orange, Red, Purple), and 13 to 19 the custom trace to
        // timestamp colours. The \cfN numbers below depend on this exact order.
        lLogStringSb.Append(@"\colortbl;");        
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.BlueViolet.R, Color.BlueViolet.G, Color.BlueViolet.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.DeepPink.R, Color.DeepPink.G, Color.DeepPink.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Black.R, Color.Black.G, Color.Black.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Orange.R, Color.Orange.G, Color.Orange.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Red.R, Color.Red.G, Color.Red.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Purple.R, Color.Purple.G, Color.Purple.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Aqua.R, Color.Aqua.G, Color.Aqua.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.DeepPink.R, Color.DeepPink.G, Color.DeepPink.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.White.R, Color.White.G, Color.White.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Orange.R, Color.Orange.G, Color.Orange.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Red.R, Color.Red.G, Color.Red.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", Color.Purple.R, Color.Purple.G, Color.Purple.B));

        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.traceLogColor.R, mCustomLogColors.traceLogColor.G, mCustomLogColors.traceLogColor.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.debugLogColor.R, mCustomLogColors.debugLogColor.G, mCustomLogColors.debugLogColor.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.infoLogColor.R, mCustomLogColors.infoLogColor.G, mCustomLogColors.infoLogColor.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.warnLogColor.R, mCustomLogColors.warnLogColor.G, mCustomLogColors.warnLogColor.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.errorLogColor.R, mCustomLogColors.errorLogColor.G, mCustomLogColors.errorLogColor.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.criticalLogColor.R, mCustomLogColors.criticalLogColor.G, mCustomLogColors.criticalLogColor.B));
        lLogStringSb.Append(String.Format(@"\red{0}\green{1}\blue{2};", mCustomLogColors.timeStampColor.R, mCustomLogColors.timeStampColor.G, mCustomLogColors.timeStampColor.B));
        lLogStringSb.Append(@"}");
        
        lLogStringSb.Append(@"\viewkind4");
        lLogStringSb.Append(@"\uc1");
        lLogStringSb.Append(@"\pard");
        lLogStringSb.Append(@"\lang2052");
        lLogStringSb.Append(@"\f0");
        lLogStringSb.Append(@"\fs20");
        // The lock is held for the whole walk because a Queue enumerator throws if the queue
        // changes during enumeration.
        lock (_mLogListLock) 
        {
          foreach (TMsgCache lLogItem in _mLogList) 
          {
            // Each theme writes the timestamp in its own colour, then switches colour for the
            // level. For example, eDark with eWarn emits \cf9[time] \cf10, so the time is white
            // and the text orange. eOff keeps the timestamp colour, and a theme outside these
            // three cases writes no timestamp at all.
            switch (aColorTheme) 
            {
              case TLogColorTheme.eBright: 
              {
                lLogStringSb.Append(@"\cf3");
                lLogStringSb.Append(@"[" + lLogItem.mTimeStr + @"] ");
                switch (lLogItem.mLogLevel) 
                {
                  case TLogLevelRef.eOff: 
                    break;
                  case TLogLevelRef.eTrace: 
                    lLogStringSb.Append(@"\cf1");
                    break;
                  case TLogLevelRef.eDebug: 
                    lLogStringSb.Append(@"\cf2");
                    break;
                  case TLogLevelRef.eInfo: 
                    lLogStringSb.Append(@"\cf3");
                    break;
                  case TLogLevelRef.eWarn: 
                    lLogStringSb.Append(@"\cf4");
                    break;
                  case TLogLevelRef.eError: 
                    lLogStringSb.Append(@"\cf5");
                    break;
                  case TLogLevelRef.eCritical: 
                    lLogStringSb.Append(@"\cf6");
                    break;
                }
                break;
              }
              case TLogColorTheme.eDark: 
              {
                lLogStringSb.Append(@"\cf9");
                lLogStringSb.Append(@"[" + lLogItem.mTimeStr + @"] ");
                switch (lLogItem.mLogLevel) 
                {
                  case TLogLevelRef.eOff: 
                    break;
                  case TLogLevelRef.eTrace: 
                    lLogStringSb.Append(@"\cf7");
                    break;
                  case TLogLevelRef.eDebug: 
                    lLogStringSb.Append(@"\cf8");
                    break;
                  case TLogLevelRef.eInfo: 
                    lLogStringSb.Append(@"\cf9");
                    break;
                  case TLogLevelRef.eWarn: 
                    lLogStringSb.Append(@"\cf10");
                    break;
                  case TLogLevelRef.eError: 
                    lLogStringSb.Append(@"\cf11");
                    break;
                  case TLogLevelRef.eCritical: 
                    lLogStringSb.Append(@"\cf12");
                    break;
                }
                break;
              }
              case TLogColorTheme.eCustom: 
              {
                lLogStringSb.Append(@"\cf19");
                lLogStringSb.Append(@"[" + lLogItem.mTimeStr + @"] ");
                switch (lLogItem.mLogLevel) 
                {
                  case TLogLevelRef.eOff: 
                    break;
                  case TLogLevelRef.eTrace: 
                    lLogStringSb.Append(@"\cf13");
                    break;
                  case TLogLevelRef.eDebug: 
                    lLogStringSb.Append(@"\cf14");
                    break;
                  case TLogLevelRef.eInfo: 
                    lLogStringSb.Append(@"\cf15");
                    break;
                  case TLogLevelRef.eWarn: 
                    lLogStringSb.Append(@"\cf16");
                    break;
                  case TLogLevelRef.eError: 
                    lLogStringSb.Append(@"\cf17");
                    break;
                  case TLogLevelRef.eCritical: 
                    lLogStringSb.Append(@"\cf18");
                    break;
                }
                break;
              }
            }

            // The level tag is written after the colour switch, so it takes the level's colour.
            if (_mShowLogLevelFlag) 
            {
              lLogStringSb.Append(@"[" + TLogSystemRef.logLevelToString(lLogItem.mLogLevel) + @"] ");
            }

            string lLogContents = lLogItem.mMessage;
            // Backslashes must be escaped first. Done after the braces, this step would double the
            // backslash just added, so "a{b" would end up "a\\{b" instead of "a\{b".
            lLogContents = lLogContents.Replace(@"\", @"\\");
            lLogContents = lLogContents.Replace(@"{", @"\{");
            lLogContents = lLogContents.Replace(@"}", @"\}");
            // \r\n is replaced before \n so that CRLF becomes one \par and no stray \r is left
            // behind.
            lLogContents = lLogContents.Replace("\r\n", @"\par ");
            lLogContents = lLogContents.Replace("\n", @"\par ");
            // Non-ASCII text (Chinese messages) goes in as RTF \u escapes, so it does not depend on the ANSI code page.
            lLogContents = string.Concat(lLogContents.Select(c => c > 0x7f ? @"\u" + (short)c + "?" : c.ToString()));
            lLogStringSb.Append(@" " + lLogContents);
            lLogStringSb.Append(@"\par");
          }
        }
        // Closes the outer group. An empty queue still gives a valid document with the tables and
        // no paragraphs.
        lLogStringSb.Append(@"}");

        return lLogStringSb.ToString();
      }

      private readonly object _mLogListLock = new object();
      private readonly Queue<TMsgCache> _mLogList = new Queue<TMsgCache>();
      private readonly bool _mShowLogLevelFlag = true;
    };

    [Serializable]
    public delegate void signalDoubleClick();

    /// <summary>
    /// Public multicast field, raised on the UI thread when the RichTextBox is double-clicked; null
    /// means no listener.
    /// </summary>
    public signalDoubleClick DoubleClickSignal;

    /// <summary>
    /// aDisplayLogNumbers caps both the slice taken from each poll and the queue length. Nothing
    /// appears until startDisplay is called.
    /// </summary>
    public TLogView(bool aShowLogLevelFlag = true, uint aDisplayLogNumbers = 500)
    {
      InitializeComponent();

      _mDisplayLogNumbers = aDisplayLogNumbers;
      _mMsgCaches = new TRtfLogList(aShowLogLevelFlag);

      _mRtb.DoubleClick += (sender, args) =>
      {
        if (DoubleClickSignal != null)
        {
          DoubleClickSignal();
        }          
      };

      // Ctrl+S while the box has focus opens a save dialog limited to .rtf, and the extension is
      // added when the user leaves it off.
      _mRtb.KeyDown += (sender, args) => {
        if (args.Control && args.KeyCode == Keys.S)
        {
          SaveFileDialog lSaveFileDialog = new SaveFileDialog();
          lSaveFileDialog.AddExtension = true;
          lSaveFileDialog.CheckFileExists = false;
          lSaveFileDialog.CheckPathExists = true;
          lSaveFileDialog.DefaultExt = ".rtf";
          lSaveFileDialog.Filter = "富文本格式(*.rtf)|*.rtf";
          if (DialogResult.OK == lSaveFileDialog.ShowDialog())
          {
            // The panel's own RTF: Mono's RichTextBox writes non-ASCII text back as invalid \'xxxx escapes and drops the colours.
            System.IO.File.WriteAllText(lSaveFileDialog.FileName, _mMsgCaches.getRtfFormatContents(_mCurLogColorTheme));
          }
        }
      };
    }

    /// <summary>
    /// Cancels both loops and blocks until each task returns. Each loop checks its token once per
    /// pass, so the display task can take up to one 500 ms sleep to stop.
    /// </summary>
    ~TLogView()
    {
      _mLogTransferTaskCancellationToken.Cancel();
      _mLogTransferTask?.Wait();

      _mDisplayTaskCancellationToken.Cancel();
      _mDisplayTask?.Wait();
    }

    /// <summary>
    /// Adds the RichTextBox to the control, then starts the polling and transfer loops as
    /// long-running tasks.
    /// </summary>
    public void startDisplay()
    {
      Controls.Add(_mRtb);
      _mDisplayTask = Task.Factory.StartNew(showRtbMsgAction, TaskCreationOptions.LongRunning);
      _mLogTransferTask = Task.Factory.StartNew(logTransferAction, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// init the log system and initialize the saving path.
    /// </summary>
    public static void initSaving(string aLogFilePath)
    {
      if (!System.IO.Directory.Exists(aLogFilePath))
        System.IO.Directory.CreateDirectory(aLogFilePath);

      TLogSystemRef.init(aLogFilePath);
    }

    /// <summary>
    /// The cast keeps the numeric value, so TLogLevel's numbers have to line up with
    /// TLogLevelRef's.
    /// </summary>
    public static bool log(TLogLevel aLogLevel, string aContent)
    {
      return TLogSystemRef.log((TLogLevelRef)aLogLevel, aContent);
    }

    public static bool log2Host(TLogLevel aLogLevel, string aContent, THostSoftware aHostSoftware = THostSoftware.eMelriNex, TEmbeddedSoftware aEmbeddedSoftware = TEmbeddedSoftware.eEvneTo)
    {
      return TLogSystemRef.log2Host((TLogLevelRef)aLogLevel, aContent, (TSoftwareRef)aHostSoftware, (TSoftwareRef)aEmbeddedSoftware);
    }

    public static bool log2DebugString(string aLogContent)
    {
      return TLogSystemRef.log2DebugString(aLogContent);
    }

    public static bool setThreadName(string aThreadName)
    {
      return TLogSystemRef.setThreadName(aThreadName);
    }

    /// <summary>
    /// Sets the level the backend records, which is separate from the display level below.
    /// </summary>
    public static bool setSavingLogLevel(TLogLevel aLogLevel)
    {
      return TLogSystemRef.setLogLevel((TLogLevelRef)aLogLevel);
    }

    /// <summary>
    /// set the displayed log level
    /// </summary>
    /// <param name="aLogLevel">Flags:enum;the level of the displayed log</param>
    public void setDisplayLogLevel(TLogLevel aLogLevel)
    {
      _mCurDisplayLogLevel = (TLogLevelRef)aLogLevel;
    }

    public void setBackColor(Color aColor)
    {
      BackColor = aColor;
      _mRtb.BackColor = aColor;
    }

    /// <summary>
    /// Takes effect only when the RTF is rebuilt, that is, when a new message arrives or on Ctrl+S.
    /// </summary>
    public void setLogColorTheme(TLogColorTheme aTheme)
    {
      _mCurLogColorTheme = aTheme;
    }

    /// <summary>
    /// Same as the theme: the new colours are read only on the next rebuild.
    /// </summary>
    public void setCustomLogColor(TCustomLogColor aCustomLogColor)
    {
      _mMsgCaches.mCustomLogColors = aCustomLogColor;
    }

    /// <summary>
    /// used to pause the refreshing of the log display
    /// </summary>
    /// <param name="aIsPauseRefresh">Flags:boolean; if true the refrshing will be paused,otherwise it's open.</param>
    public void setRefreshStatus(bool aIsPauseRefresh)
    {
      _mIsPauseRefresh = aIsPauseRefresh;
    }

    /// <summary>
    /// Touches the control directly, so it belongs on the UI thread; the display loop reaches the
    /// control only through Invoke.
    /// </summary>
    public void setCursorToLatest()
    {
      _mRtb.SelectionStart = _mRtb.TextLength;
      _mRtb.ScrollToCaret();
    }

    /// <summary>
    /// Cancels both loops without waiting; each exits at its next token check.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        _mLogTransferTaskCancellationToken.Cancel();
        _mDisplayTaskCancellationToken.Cancel();
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // TLogView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "TLogView";
      this.Size = new System.Drawing.Size(423, 184);
      this.ResumeLayout(false);
    }

    private void showRtbMsgAction()
    {
      while (!_mDisplayTaskCancellationToken.Token.IsCancellationRequested)
      {
        // The sleep comes first, so the first poll happens 500 ms after startDisplay.
        System.Threading.Thread.Sleep(500);
        if (_mIsPauseRefresh)
          continue;

        List<TMsgCache> lCurMsg = TLogSystemRef.getRecentLog(_mCurDisplayLogLevel);

        // set to limited range of displayed log number
        List<TMsgCache> lDisplayMsg;
        // Keeps only the newest _mDisplayLogNumbers. With a cap of 500 and 620 messages,
        // GetRange(120, 500) takes indexes 120 to 619.
        if (lCurMsg.Count >= _mDisplayLogNumbers)
          lDisplayMsg = lCurMsg.GetRange(lCurMsg.Count - (int)_mDisplayLogNumbers, (int)_mDisplayLogNumbers).Select(x => x).ToList();
        else
          lDisplayMsg = lCurMsg;

        // append unknown log
        bool lIsNeedUpdateKernAreaFlag = false;
        // When the queue is full, the oldest message is dropped before each add, so the length
        // never exceeds the cap. With a cap of 500, a full queue and three new messages, there are
        // three dequeue/enqueue pairs and the length stays 500.
        foreach (TMsgCache lLog in lDisplayMsg.Where(log => !_mMsgCaches.contains(log)))
        {
          if (_mMsgCaches.size() >= _mDisplayLogNumbers)
          {
            _mMsgCaches.dequeue();
            _mMsgCaches.enqueue(lLog);
          }
          else
          {
            _mMsgCaches.enqueue(lLog);
          }

          lIsNeedUpdateKernAreaFlag = true;
        }

        // The RTF string is built on this task's thread. Only the assignment and scroll run on the
        // UI thread, and Invoke blocks this loop until they finish. Without a window handle,
        // Invoke cannot run, so the update is skipped.
        if (lIsNeedUpdateKernAreaFlag && _mRtb.IsHandleCreated)
        {
          string lRtf = _mMsgCaches.getRtfFormatContents(_mCurLogColorTheme);
          _mRtb.Invoke(new Action(() => {
            _mRtb.Rtf = lRtf;            
            _mRtb.SelectionStart = _mRtb.TextLength;
            _mRtb.ScrollToCaret();
          }));
        }
   
      }
    }

    /// <summary>
    /// Polls getAPPshowMessageLog about once per millisecond. A message with level eOff is treated
    /// as nothing to forward; any other message is logged again through log.
    /// </summary>
    private void logTransferAction()
    {
      while (!_mLogTransferTaskCancellationToken.Token.IsCancellationRequested)
      {
        TMsgCache lMsg = TLogSystemRef.getAPPshowMessageLog();
        if (lMsg.mLogLevel != TLogLevelRef.eOff)
        {
          log((TLogLevel)lMsg.mLogLevel, lMsg.mMessage);
        }

        System.Threading.Thread.Sleep(1);
      }
    }

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Default display level is eInfo.
    /// </summary>
    private TLogLevelRef _mCurDisplayLogLevel = TLogLevelRef.eInfo;
    private TRtfLogList _mMsgCaches;
    /// <summary>
    /// Created when the field is initialised, so the constructor can attach events to it before
    /// startDisplay adds it to Controls.
    /// </summary>
    private RichTextBox _mRtb = new RichTextBox {Dock = DockStyle.Fill, ReadOnly = true};
    /// <summary>
    /// Defaults to eBright, the enum's zero value.
    /// </summary>
    private TLogColorTheme _mCurLogColorTheme;

    private System.Threading.CancellationTokenSource _mDisplayTaskCancellationToken = new System.Threading.CancellationTokenSource();
    private System.Threading.Tasks.Task _mDisplayTask;

    private System.Threading.CancellationTokenSource _mLogTransferTaskCancellationToken = new System.Threading.CancellationTokenSource();
    private System.Threading.Tasks.Task _mLogTransferTask;

    private bool _mIsPauseRefresh = false;
    private readonly uint _mDisplayLogNumbers;
  };
}
