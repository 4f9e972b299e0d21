/*
 * Shows log messages in a read-only rich text box, fed by a background thread that polls two
 * external message sources. start sets the color for type 0 messages and launches the loop in
 * doWork. Each message the loop finds is handed to appShowMsg, which queues the append, coloring
 * and scrolling onto the UI thread. stop aborts the loop, Dispose calls stop, and saveLogToFile
 * writes the plain text to disk.
 */
using BCClrLib.bcclr2cs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CyvoZo {

    public class LogServer : System.Windows.Forms.UserControl {
        private System.Threading.Thread mLogThread;
        private System.Drawing.Color mDefaultColor = System.Drawing.Color.Black;

        public LogServer(int aSceneWith = 400, int aSceneHeight = 70) {
            this.InitializeComponent();
        }

        private void InitializeComponent() {
            this.richTextBox_Log = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            //
            // richTextBox_Log
            //
            this.richTextBox_Log.BackColor = System.Drawing.Color.White;
            this.richTextBox_Log.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.richTextBox_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_Log.Location = new System.Drawing.Point(0, 0);
            this.richTextBox_Log.Name = "richTextBox_Log";
            this.richTextBox_Log.ReadOnly = true;
            this.richTextBox_Log.Size = new System.Drawing.Size(402, 71);
            this.richTextBox_Log.TabIndex = 5;
            this.richTextBox_Log.Text = "";
            //
            // logServer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox_Log);
            this.Name = "logServer";
            this.Size = new System.Drawing.Size(402, 71);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Codes 0 to 5 pick black, red, green, blue, yellow or white; any other code falls back to
        /// black, the same as 0.
        /// </summary>
        public void start(int aDefaultType = 0) {
            switch (aDefaultType) {
            case 0:
                mDefaultColor = System.Drawing.Color.Black;
                break;
            case 1:
                mDefaultColor = System.Drawing.Color.Red;
                break;
            case 2:
                mDefaultColor = System.Drawing.Color.Green;
                break;
            case 3:
                mDefaultColor = System.Drawing.Color.Blue;
                break;
            case 4:
                mDefaultColor = System.Drawing.Color.Yellow;
                break;
            case 5:
                mDefaultColor = System.Drawing.Color.White;
                break;
            default:
                mDefaultColor = System.Drawing.Color.Black;
                break;
            }

            mLogThread = new System.Threading.Thread(doWork);
            mLogThread.Start();
        }

        /// <summary>
        /// Does nothing before start or after the loop has ended, so it can be called more than
        /// once, as Dispose does.
        /// </summary>
        public void stop() {
            if (null != mLogThread && mLogThread.IsAlive) {
                mLogThread.Abort();
            }
        }

        /// <summary>
        /// For a bare file name GetDirectoryName is empty and no folder is created; an existing
        /// file is overwritten, and the colors are not kept.
        /// </summary>
        public void saveLogToFile(string aFilePath) {
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(aFilePath)) && !Directory.Exists(Path.GetDirectoryName(aFilePath))) {
                Directory.CreateDirectory(Path.GetDirectoryName(aFilePath));
            }
            File.WriteAllText(aFilePath, richTextBox_Log.Text);
        }

        private void appShowMsg(string msg, int aType) {
            // This runs on the polling thread, so the UI work is queued with BeginInvoke and the
            // method returns without waiting.
            this.BeginInvoke(new Action(() => {
                richTextBox_Log.AppendText(DateTime.Now.ToString() + ": " + msg + "\n");
                string tMsg = DateTime.Now.ToString() + ": " + msg + "\n";
                // Selects the new line by counting its length back from the end: 100 characters
                // before plus a 30-character line selects 100 to 130.
                richTextBox_Log.Select(richTextBox_Log.Text.Length - tMsg.Length, tMsg.Length);

                // Type 0 uses the default color from start, and unknown types keep the current
                // selection color.
                switch (aType) {
                case 0:
                    richTextBox_Log.SelectionColor = mDefaultColor;
                    break;
                case 1:
                    richTextBox_Log.SelectionColor = System.Drawing.Color.Red;
                    break;
                case 2:
                    richTextBox_Log.SelectionColor = System.Drawing.Color.Green;
                    break;
                case 3:
                    richTextBox_Log.SelectionColor = System.Drawing.Color.Blue;
                    break;
                case 4:
                    richTextBox_Log.SelectionColor = System.Drawing.Color.Yellow;
                    break;
                case 5:
                    richTextBox_Log.SelectionColor = System.Drawing.Color.White;
                    break;
                default:
                    break;
                }
                // Putting the caret at the end lets ScrollToCaret keep the newest line in view.
                richTextBox_Log.SelectionStart = richTextBox_Log.Text.Length;
                richTextBox_Log.ScrollToCaret();
            }));
        }

        /// <summary>
        /// Loops until stop aborts it, polling both sources about every 5 ms, so one pass can post
        /// up to two messages.
        /// </summary>
        private unsafe void doWork() {
            while (true) {
                Thread.Sleep(5);

                if (bcs.appGetMessage(out string msg, out int type)) {
                    appShowMsg(msg, type);
                }

                int tInt;
                string tMsg = csUse.APPgetMessage(&tInt);
                // A negative type from this source means there was no message.
                if (tInt >= 0) {
                    appShowMsg(tMsg, tInt);
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            // Stops the polling thread before the components are released.
            if (disposing) {
                stop();
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components;

        private RichTextBox richTextBox_Log;
        #endregion
    }
}
