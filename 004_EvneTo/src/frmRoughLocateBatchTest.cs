/*
 * Batch-tests a rough-locate routine over a dataset folder tree and prepares that dataset for
 * testing. A sample is any .buf file; its sibling files share its base name and take suffixes such
 * as .pcd, -camOriPos.pcd, .txt and -gt.txt. The test side and the making side each keep their own
 * root folder, chosen with their own picker. The test buttons run RoughLocate.testOneData on every
 * sample and write one CSV row per run to result.csv in the test root. The making buttons delete
 * incomplete samples, create empty -gt.txt files, and step through samples with confirmation or
 * annotation dialogs.
 */
using static EvneTo.Common;
using CommandLine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvneTo
{
    /// <summary>
    /// Both root fields start null, so every action handler first checks that its root has been
    /// chosen and otherwise only writes a message to tbxInformation.
    /// </summary>
    public class frmRoughLocateBatchTest : Form
    {
        /// <summary>
        /// Set only by btnSelectDatasetDir_Click and read by btnStartTest_Click and
        /// btnCircleTest_Click.
        /// </summary>
        string mDatasetRootDirForTest;
        /// <summary>
        /// Set only by btnSelectDatasetDirForMake_Click and read by the delete, create-GT, judge
        /// and annotation handlers.
        /// </summary>
        string mDatasetRootDirForMaking;


        GroupBox gbTest;
        Button btnStartTest;
        Button btnSelectDatasetDirForTest;
        GroupBox gbMakeDataSet;
        Button btnCreateEmptyGtFiles;
        Button btnSelectDatasetDirForMaking;
        Button btnDeleteInvalidFiles;
        TextBox tbxInformation;
        Button btnCircleTest;
        Button btnDataJudge;
        Button btnMakeAnnotation;

        /// <summary>
        /// Dispose disposes this only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 验证文件夹是否是有效的数据集，即存在.buf文件
        /// </summary>
        /// <param name="direcotry"></param>
        /// <returns></returns>
        private bool isDirectoryValid(string direcotry)
        {
            // Only the folder's own files are checked, not its subfolders. Directory.GetFiles
            // throws if the folder is missing or cannot be read.
            string[] fileNames = Directory.GetFiles(direcotry);
            foreach (string fileName in fileNames)
            {
                // ToLower makes the comparison case-insensitive, so "S1.BUF" also counts.
                if (Path.GetExtension(fileName).ToLower() == ".buf")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取指定目录下所有的数据文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        List<string> getAllDatasInDir(string path)
        {
            List<string> allData = new List<string>();

            // The list starts with the root itself, because SearchOption.AllDirectories returns
            // only the folders below it.
            List<string> allDirectory = new List<string>();
            allDirectory.Add(path);
            allDirectory.AddRange(Directory.GetDirectories(path, "*", SearchOption.AllDirectories));

            foreach (string iDir in allDirectory)
            {
                // Folders with no .buf file are skipped. For root/a/s1.buf and root/b/c/s2.BUF,
                // both full paths are returned with their extensions, and the root's own files
                // come first.
                if (!isDirectoryValid(iDir))
                {
                    continue;
                }

                foreach (string iFile in Directory.GetFiles(iDir))
                {
                    if (Path.GetExtension(iFile).ToLower() == ".buf")
                    {
                        allData.Add(iFile);
                    }
                }
            }

            return allData;
        }

        /// <summary>
        /// 数据验证
        /// 验证内容：数据文件是否存在 同名的pcd，image，txt文件是否存在 点云文件是否过小
        /// </summary>
        /// <param name="data">文件路径&名称，不带后缀</param>
        /// <returns></returns>
        bool isDataValid(string data)
        {
            // The argument is a base path without an extension. The check passes only if .buf,
            // .pcd, -camOriPos.pcd and .txt all exist; -gt.txt is not required.
            if (!File.Exists(data + ".buf")) return false;

            if (!File.Exists(data + ".pcd") || !File.Exists(data + "-camOriPos.pcd") ||
                !File.Exists(data + ".txt")) return false;

            FileInfo pointCloudFileSize = new FileInfo(data + ".pcd");

            // Divides the byte count by 1048576 to get mebibytes. A 921,600-byte .pcd gives about
            // 0.88 and is invalid, while exactly 1,048,576 bytes gives 1.0 and passes.
            double size = (double)pointCloudFileSize.Length / 1048576;
            if (size < 1.0) return false;

            return true;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="data"></param>
        void deleteData(string data)
        {
            // Deletes every companion file that exists and skips missing ones. This includes .obj,
            // -segmentEndPos.pcd and -gt.txt, which isDataValid never checks.
            if (File.Exists(data + ".obj")) File.Delete(data + ".obj");
            if (File.Exists(data + ".buf")) File.Delete(data + ".buf");
            if (File.Exists(data + ".pcd")) File.Delete(data + ".pcd");
            if (File.Exists(data + "-camOriPos.pcd")) File.Delete(data + "-camOriPos.pcd");
            if (File.Exists(data + "-segmentEndPos.pcd")) File.Delete(data + "-segmentEndPos.pcd");
            if (File.Exists(data + ".txt")) File.Delete(data + ".txt");
            if (File.Exists(data + "-gt.txt")) File.Delete(data + "-gt.txt");
        }




        #region UI

        /// <summary>
        /// No root folder is set until one of the two pickers is used.
        /// </summary>
        public frmRoughLocateBatchTest()
        {
            InitializeComponent();
        }



        private void btnSelectDatasetDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "选择数据集文件夹";
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            //记录上次选择路径
            folderBrowserDialog.SelectedPath = Properties.Settings.Default.LastSelectedFolder;

            // Cancelling the dialog leaves the current test root unchanged.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK) return;
            //记录上次选择路径
            Properties.Settings.Default.LastSelectedFolder = folderBrowserDialog.SelectedPath.ToString();
            Properties.Settings.Default.Save();

            mDatasetRootDirForTest = folderBrowserDialog.SelectedPath;

        }


        private void btnStartTest_Click(object sender, EventArgs e)
        {
            if (mDatasetRootDirForTest == null || mDatasetRootDirForTest == "")
            {
                tbxInformation.Text = "未指定数据集目录.";
                return;
            }

            //关闭中间结果显示
            RoughLocate.setVisualizeInterResult(false);
            RoughLocate.setVisualizeCandidatePoses(false);
            //关闭3D窗体的显示
            userConfig.enabled3DVisualizeWindow = false;
            RoughLocate.set3DVisualizeWindowEnabled(false);

            List<string> allData = getAllDatasInDir(mDatasetRootDirForTest);
            // The empty-list check also guarantees a non-zero divisor for the per-sample time
            // computed at the end.
            if (allData.Count == 0)
            {
                tbxInformation.Text = "No datas!";
                return;
            }

            //初始化结果文件
            string resultFileName = mDatasetRootDirForTest + "//result.csv";
            StreamWriter sw = new StreamWriter(resultFileName, false);

            tbxInformation.Text = "There are " + allData.Count.ToString() + " datas in dir.";
            Refresh();

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            int count = 0;
            foreach (string data in allData)
            {
                List<bool> isRight = new List<bool>();
                List<float> info = new List<float>();
                // isRight[0..2] are read without a count check, so testOneData must return at
                // least three flags.
                RoughLocate.testOneData(data, ref isRight, ref info);

                StringBuilder sb = new StringBuilder();
                sb.Append(data + ", ");

                if (isRight[0]) sb.Append("数据有效, ");
                else sb.Append("数据无效, ");

                if (isRight[1]) sb.Append("有正确解, ");
                else sb.Append("无正确解, ");

                if (isRight[2]) sb.Append("State正确, ");
                else sb.Append("State错误, ");

                // info is laid out as two state codes, one value, four triples, a count N, and
                // then N candidate triples, for 16 + 3N floats in all.
                if (info.Count > 0)
                {
                    int idx = 0;
                    // Each float is cast to int and then to the RoughLocateStateRef enum, so the
                    // CSV holds the enum name, or the number when no member matches.
                    sb.Append(((ManageCpp.RoughLocateStateRef)(int)info[idx]) + ",");
                    sb.Append(((ManageCpp.RoughLocateStateRef)(int)info[idx + 1]) + ",");
                    idx += 2;
                    sb.Append(info[idx] + ",");
                    idx += 1;
                    for (int i = 0; i < 4; ++i)
                    {
                        sb.Append("[");
                        sb.Append(info[idx + 3 * i]);
                        sb.Append("/");
                        sb.Append(info[idx + 3 * i + 1]);
                        sb.Append("/");
                        sb.Append(info[idx + 3 * i + 2]);
                        sb.Append("], ");
                    }
                    // Here idx = 3 + 12 = 15, so the candidate count is info[15] and the
                    // candidates start at 16. With N = 2 they occupy indices 16 to 21.
                    idx = idx + 3 * 4;
                    int numCandidates = (int)info[idx];
                    idx += 1;
                    for (int i = 0; i < numCandidates; ++i)
                    {
                        sb.Append("[");
                        sb.Append(info[idx + 3 * i]);
                        sb.Append("/");
                        sb.Append(info[idx + 3 * i + 1]);
                        sb.Append("/");
                        sb.Append(info[idx + 3 * i + 2]);
                        sb.Append("], ");
                    }
                }

                sw.WriteLine(sb);
                ++count;

                tbxInformation.Text = "Finished " + count.ToString() + " / Total " + allData.Count.ToString();
                // The loop runs on the UI thread, so Refresh is what repaints the progress text
                // between samples.
                Refresh();
            }
            sw.Close();

            stopwatch.Stop();
            TimeSpan timeSpan = stopwatch.Elapsed;
            // Per-sample time is total milliseconds divided by the sample count, e.g. 50,000 ms
            // over 200 samples gives 250 ms.
            tbxInformation.Text = string.Format("Finished. Total time cost: {0}s. Time cost per data: {1}ms", timeSpan.TotalSeconds, timeSpan.TotalMilliseconds / allData.Count);
            Refresh();

        }


        private void btnSelectDatasetDirForMake_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "选择数据集文件夹";
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            //记录上次选择路径
            folderBrowserDialog.SelectedPath = Properties.Settings.Default.LastSelectedFolder;

            // Cancelling leaves the making root unchanged. Like the test picker, this one reads
            // and saves the shared LastSelectedFolder setting.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK) return;
            //记录上次选择路径
            Properties.Settings.Default.LastSelectedFolder = folderBrowserDialog.SelectedPath.ToString();
            Properties.Settings.Default.Save();

            mDatasetRootDirForMaking = folderBrowserDialog.SelectedPath;
        }

        private void btnDeleteInvalidFiles_Click(object sender, EventArgs e)
        {
            if (mDatasetRootDirForMaking == null || mDatasetRootDirForMaking == "")
            {
                tbxInformation.Text = "未指定数据集目录.";
                return;
            }

            List<string> allData = getAllDatasInDir(mDatasetRootDirForMaking);
            if (allData.Count == 0)
            {
                tbxInformation.Text = "No datas!";
                return;
            }

            int count = 0;
            foreach (string data in allData)
            {
                // Strips the extension to get the base path that isDataValid and deleteData
                // expect, e.g. D:\set\a\s1.buf becomes D:\set\a\s1.
                string path = Path.GetDirectoryName(data) + "\\" + Path.GetFileNameWithoutExtension(data);
                if (isDataValid(path))
                {
                    continue;
                }

                // The whole group is removed, including the .buf itself, so later scans no longer
                // see this sample. The count is of groups, not files.
                deleteData(path);
                ++count;
            }

            tbxInformation.Text = "删除无效数据 完成.\n" + "总共删除 " + count.ToString() + " 组无效数据.";
        }

        private void btnCreateEmptyGtFiles_Click(object sender, EventArgs e)
        {
            if (mDatasetRootDirForMaking == null || mDatasetRootDirForMaking == "")
            {
                tbxInformation.Text = "未指定数据集目录.";
                return;
            }

            // With no samples the loop does nothing, and the message reports 0 created.
            List<string> allData = getAllDatasInDir(mDatasetRootDirForMaking);

            int count = 0;
            foreach (string data in allData)
            {
                // Replace substitutes the extension text found in the path, keeping its original
                // case, with "-gt.txt", e.g. s1.buf becomes s1-gt.txt.
                if (File.Exists(data.Replace(Path.GetExtension(data), "-gt.txt")))
                {
                    // Existing GT files are never overwritten, so running this again creates only
                    // the missing ones.
                    continue;
                }

                // File.Create returns an open stream, and disposing it at once closes the file and
                // leaves it at zero bytes.
                File.Create(data.Replace(Path.GetExtension(data), "-gt.txt")).Dispose();

                ++count;
            }

            tbxInformation.Text = "创建空GT文件 完成.\n总共创建 " + count.ToString() + " 个GT文件.";
        }

        private void btnCircleTest_Click(object sender, EventArgs e)
        {
            if (mDatasetRootDirForTest == null || mDatasetRootDirForTest == "")
            {
                tbxInformation.Text = "未指定数据集目录.";
                return;
            }

            //关闭中间结果显示
            RoughLocate.setVisualizeInterResult(false);
            RoughLocate.setVisualizeCandidatePoses(false);
            //关闭3D窗体的显示
            userConfig.enabled3DVisualizeWindow = false;
            RoughLocate.set3DVisualizeWindowEnabled(false);

            List<string> allData = getAllDatasInDir(mDatasetRootDirForTest);
            if (allData.Count == 0)
            {
                tbxInformation.Text = "No datas!";
                return;
            }

            //初始化结果文件
            string resultFileName = mDatasetRootDirForTest + "//result.csv";
            // Writes to the same result.csv as the single test and overwrites it.
            StreamWriter sw = new StreamWriter(resultFileName, false);

            tbxInformation.Text = "There are " + allData.Count.ToString() + " datas in dir.";
            Refresh();

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            int count = 0;
            foreach (string data in allData)
            {
                // Each sample is tested 20 times, giving 20 rows per sample in the same format as
                // btnStartTest_Click.
                for (int i = 0; i < 20; ++i)
                {

                    List<bool> isRight = new List<bool>();
                    List<float> info = new List<float>();
                    RoughLocate.testOneData(data, ref isRight, ref info);

                    StringBuilder sb = new StringBuilder();
                    sb.Append(data + ", ");

                    if (isRight[0]) sb.Append("数据有效, ");
                    else sb.Append("数据无效, ");

                    if (isRight[1]) sb.Append("有正确解, ");
                    else sb.Append("无正确解, ");

                    if (isRight[2]) sb.Append("State正确, ");
                    else sb.Append("State错误, ");

                    if (info.Count > 0)
                    {
                        int idx = 0;
                        sb.Append(((ManageCpp.RoughLocateStateRef)(int)info[idx]) + ",");
                        sb.Append(((ManageCpp.RoughLocateStateRef)(int)info[idx + 1]) + ",");
                        idx += 2;
                        sb.Append(info[idx] + ",");
                        idx += 1;
                        for (int j = 0; j < 4; ++j)
                        {
                            sb.Append("[");
                            sb.Append(info[idx + 3 * j]);
                            sb.Append("/");
                            sb.Append(info[idx + 3 * j + 1]);
                            sb.Append("/");
                            sb.Append(info[idx + 3 * j + 2]);
                            sb.Append("], ");
                        }
                        idx = idx + 3 * 4;
                        int numCandidates = (int)info[idx];
                        idx += 1;
                        for (int j = 0; j < numCandidates; ++j)
                        {
                            sb.Append("[");
                            sb.Append(info[idx + 3 * j]);
                            sb.Append("/");
                            sb.Append(info[idx + 3 * j + 1]);
                            sb.Append("/");
                            sb.Append(info[idx + 3 * j + 2]);
                            sb.Append("], ");
                        }
                    }

                    sw.WriteLine(sb);

                }
                // An empty line separates one sample's 20 rows from the next sample's.
                sw.WriteLine();

                ++count;

                tbxInformation.Text = "Finished " + count.ToString() + " / Total " + allData.Count.ToString();
                Refresh();
            }
            sw.Close();

            stopwatch.Stop();
            TimeSpan timeSpan = stopwatch.Elapsed;
            // The per-sample time covers all 20 runs, e.g. 20 runs of 100 ms report 2000 ms.
            tbxInformation.Text = string.Format("Finished. Total time cost: {0}s. Time cost per data: {1}ms", timeSpan.TotalSeconds, timeSpan.TotalMilliseconds / allData.Count);
            Refresh();
        }

        private void btnDataJudge_Click(object sender, EventArgs e)
        {
            if (mDatasetRootDirForMaking == null || mDatasetRootDirForMaking == "")
            {
                tbxInformation.Text = "未指定数据集目录.";
                return;
            }

            //关闭中间结果显示
            RoughLocate.setVisualizeInterResult(false);
            // Unlike the other handlers, this one turns candidate-pose visualization on.
            RoughLocate.setVisualizeCandidatePoses(true);
            //关闭3D窗体的显示
            userConfig.enabled3DVisualizeWindow = false;
            RoughLocate.set3DVisualizeWindowEnabled(false);


            List<string> allData = getAllDatasInDir(mDatasetRootDirForMaking);
            if (allData.Count == 0)
            {
                tbxInformation.Text = "No datas!";
                return;
            }

            foreach (string data in allData)
            {
                //载入点云模板和CAD模型
                RoughLocate.loadModel(data);
                //载入场景点云
                RoughLocate.loadSceneCloud(data.Replace(Path.GetExtension(data), ""));
                //显示参考点云或标注点云
                PointCloudRef.loadCloud(data.Replace(Path.GetExtension(data), ".pcd"), 0);
                PointCloudRef.showSceneCloud(0);

                //标注
                ManageCpp.RoughLocateStateRef state = ManageCpp.RoughLocateStateRef.ROUGH_LOCATE_CIRCE_DETECT_FAIL;
                List<float> info = new List<float>();
                RoughLocate.locate(ref state, ref info);

                //显示并修正标注结果
                frmAffirm_RoughLocate frmAffirm_RoughLocate = new frmAffirm_RoughLocate();
                frmAffirm_RoughLocate.txtGtFileName = data.Replace(Path.GetExtension(data), "-gt.txt");
                frmAffirm_RoughLocate.Res = info;
                // ShowDialog is modal, so each sample's result is reviewed and closed before the
                // next sample is loaded.
                frmAffirm_RoughLocate.ShowDialog();

            }
        }

        /// <summary>
        /// async void lets the await below hand control back to the message loop while each dialog
        /// is open.
        /// </summary>
        private async void btnMakeAnnotation_Click(object sender, EventArgs e)
        {
            if (mDatasetRootDirForMaking == null || mDatasetRootDirForMaking == "")
            {
                tbxInformation.Text = "未指定数据集目录.";
                return;
            }

            //关闭中间结果显示
            RoughLocate.setVisualizeInterResult(false);
            RoughLocate.setVisualizeCandidatePoses(false);
            //关闭3D窗体的显示
            userConfig.enabled3DVisualizeWindow = false;
            RoughLocate.set3DVisualizeWindowEnabled(false);


            List<string> allData = getAllDatasInDir(mDatasetRootDirForMaking);
            if (allData.Count == 0)
            {
                tbxInformation.Text = "No datas!";
                return;
            }

            tbxInformation.Text = "There are " + allData.Count.ToString() + " datas in dir.";
            Refresh();

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            int count = 0;
            foreach (string data in allData)
            {
                //显示标注结果
                ManageCpp.RoughLocateStateRef state = ManageCpp.RoughLocateStateRef.ROUGH_LOCATE_CIRCE_DETECT_FAIL;
                List<float> info = new List<float>();
                List<float> struth = new List<float>();
                string annFile = data.Replace(Path.GetExtension(data), "-gt.txt");
                // annotateOneData fills state, info and struth. Only state and struth are passed
                // on to the dialog.
                RoughLocate.annotateOneData(data, ref state, ref info, ref struth);

                //显示并修正标注结果
                frmAnnotationSelection annotationSelection = new frmAnnotationSelection(mDatasetRootDirForMaking, data, state.ToString(), struth);
                // ShowDialog runs on a thread-pool thread. Awaiting it keeps the UI thread free,
                // and the continuation resumes on the UI thread to update tbxInformation.
                await Task.Run(() => { return annotationSelection.ShowDialog(); });

                ++count;

                // Shows the state name of the sample just finished along with the progress count.
                tbxInformation.Text = state.ToString() + "\r\n Finished " + count.ToString() + " / Total " + allData.Count.ToString();
                Refresh();
            }

            stopwatch.Stop();
            TimeSpan timeSpan = stopwatch.Elapsed;
            // Elapsed time includes the time the user spends in each annotation dialog.
            tbxInformation.Text = string.Format("Finished. Total time cost: {0}s. Time cost per data: {1}ms", timeSpan.TotalSeconds, timeSpan.TotalMilliseconds / allData.Count);
            Refresh();
        }

        private void frmRoughLocateBatchTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes caused by application exit, system shutdown or an owner form proceed
            // normally.
            if (e.CloseReason != CloseReason.UserClosing)
                return;

            // Closing by the user only hides the window and cancels the close, so the instance
            // and its selected folders survive and it can be shown again.
            this.Hide();
            e.Cancel = true;
        }



        #endregion

        #region 自动生成的代码

        /// <summary>
        /// Disposes the designer components only on explicit disposal, never from the finalizer
        /// path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Top-docked controls stack in reverse order of Controls.Add, so gbTest, added last, sits
        /// at the top with gbMakeDataSet below it, while tbxInformation is docked at the bottom.
        /// Inside each group the folder picker, added last, is the topmost button.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbTest = new System.Windows.Forms.GroupBox();
            this.btnCircleTest = new System.Windows.Forms.Button();
            this.btnStartTest = new System.Windows.Forms.Button();
            this.btnSelectDatasetDirForTest = new System.Windows.Forms.Button();
            this.gbMakeDataSet = new System.Windows.Forms.GroupBox();
            this.btnMakeAnnotation = new System.Windows.Forms.Button();
            this.btnDataJudge = new System.Windows.Forms.Button();
            this.btnCreateEmptyGtFiles = new System.Windows.Forms.Button();
            this.btnDeleteInvalidFiles = new System.Windows.Forms.Button();
            this.btnSelectDatasetDirForMaking = new System.Windows.Forms.Button();
            this.tbxInformation = new System.Windows.Forms.TextBox();
            this.gbTest.SuspendLayout();
            this.gbMakeDataSet.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTest
            // 
            this.gbTest.AutoSize = true;
            this.gbTest.Controls.Add(this.btnCircleTest);
            this.gbTest.Controls.Add(this.btnStartTest);
            this.gbTest.Controls.Add(this.btnSelectDatasetDirForTest);
            this.gbTest.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTest.Location = new System.Drawing.Point(0, 0);
            this.gbTest.Name = "gbTest";
            this.gbTest.Size = new System.Drawing.Size(332, 140);
            this.gbTest.TabIndex = 3;
            this.gbTest.TabStop = false;
            this.gbTest.Text = "数据集测试";
            // 
            // btnCircleTest
            // 
            this.btnCircleTest.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCircleTest.Location = new System.Drawing.Point(3, 97);
            this.btnCircleTest.Name = "btnCircleTest";
            this.btnCircleTest.Size = new System.Drawing.Size(326, 40);
            this.btnCircleTest.TabIndex = 8;
            this.btnCircleTest.Text = "循环测试";
            this.btnCircleTest.UseVisualStyleBackColor = true;
            this.btnCircleTest.Click += new System.EventHandler(this.btnCircleTest_Click);
            // 
            // btnStartTest
            // 
            this.btnStartTest.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnStartTest.Location = new System.Drawing.Point(3, 57);
            this.btnStartTest.Name = "btnStartTest";
            this.btnStartTest.Size = new System.Drawing.Size(326, 40);
            this.btnStartTest.TabIndex = 4;
            this.btnStartTest.Text = "开始测试";
            this.btnStartTest.UseVisualStyleBackColor = true;
            this.btnStartTest.Click += new System.EventHandler(this.btnStartTest_Click);
            // 
            // btnSelectDatasetDirForTest
            // 
            this.btnSelectDatasetDirForTest.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectDatasetDirForTest.Location = new System.Drawing.Point(3, 17);
            this.btnSelectDatasetDirForTest.Name = "btnSelectDatasetDirForTest";
            this.btnSelectDatasetDirForTest.Size = new System.Drawing.Size(326, 40);
            this.btnSelectDatasetDirForTest.TabIndex = 5;
            this.btnSelectDatasetDirForTest.Text = "选择数据集目录";
            this.btnSelectDatasetDirForTest.UseVisualStyleBackColor = true;
            this.btnSelectDatasetDirForTest.Click += new System.EventHandler(this.btnSelectDatasetDir_Click);
            // 
            // gbMakeDataSet
            // 
            this.gbMakeDataSet.AutoSize = true;
            this.gbMakeDataSet.Controls.Add(this.btnMakeAnnotation);
            this.gbMakeDataSet.Controls.Add(this.btnDataJudge);
            this.gbMakeDataSet.Controls.Add(this.btnCreateEmptyGtFiles);
            this.gbMakeDataSet.Controls.Add(this.btnDeleteInvalidFiles);
            this.gbMakeDataSet.Controls.Add(this.btnSelectDatasetDirForMaking);
            this.gbMakeDataSet.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbMakeDataSet.Location = new System.Drawing.Point(0, 140);
            this.gbMakeDataSet.Name = "gbMakeDataSet";
            this.gbMakeDataSet.Size = new System.Drawing.Size(332, 220);
            this.gbMakeDataSet.TabIndex = 6;
            this.gbMakeDataSet.TabStop = false;
            this.gbMakeDataSet.Text = "数据集制作";
            // 
            // btnMakeAnnotation
            // 
            this.btnMakeAnnotation.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnMakeAnnotation.Location = new System.Drawing.Point(3, 177);
            this.btnMakeAnnotation.Name = "btnMakeAnnotation";
            this.btnMakeAnnotation.Size = new System.Drawing.Size(326, 40);
            this.btnMakeAnnotation.TabIndex = 10;
            this.btnMakeAnnotation.Text = "数据集标注";
            this.btnMakeAnnotation.UseVisualStyleBackColor = true;
            this.btnMakeAnnotation.Click += new System.EventHandler(this.btnMakeAnnotation_Click);
            // 
            // btnDataJudge
            // 
            this.btnDataJudge.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnDataJudge.Location = new System.Drawing.Point(3, 137);
            this.btnDataJudge.Name = "btnDataJudge";
            this.btnDataJudge.Size = new System.Drawing.Size(326, 40);
            this.btnDataJudge.TabIndex = 9;
            this.btnDataJudge.Text = "数据集整理";
            this.btnDataJudge.UseVisualStyleBackColor = true;
            this.btnDataJudge.Click += new System.EventHandler(this.btnDataJudge_Click);
            // 
            // btnCreateEmptyGtFiles
            // 
            this.btnCreateEmptyGtFiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCreateEmptyGtFiles.Location = new System.Drawing.Point(3, 97);
            this.btnCreateEmptyGtFiles.Name = "btnCreateEmptyGtFiles";
            this.btnCreateEmptyGtFiles.Size = new System.Drawing.Size(326, 40);
            this.btnCreateEmptyGtFiles.TabIndex = 7;
            this.btnCreateEmptyGtFiles.Text = "创建空GT文件";
            this.btnCreateEmptyGtFiles.UseVisualStyleBackColor = true;
            this.btnCreateEmptyGtFiles.Click += new System.EventHandler(this.btnCreateEmptyGtFiles_Click);
            // 
            // btnDeleteInvalidFiles
            // 
            this.btnDeleteInvalidFiles.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnDeleteInvalidFiles.Location = new System.Drawing.Point(3, 57);
            this.btnDeleteInvalidFiles.Name = "btnDeleteInvalidFiles";
            this.btnDeleteInvalidFiles.Size = new System.Drawing.Size(326, 40);
            this.btnDeleteInvalidFiles.TabIndex = 8;
            this.btnDeleteInvalidFiles.Text = "删除无效数据";
            this.btnDeleteInvalidFiles.UseVisualStyleBackColor = true;
            this.btnDeleteInvalidFiles.Click += new System.EventHandler(this.btnDeleteInvalidFiles_Click);
            // 
            // btnSelectDatasetDirForMaking
            // 
            this.btnSelectDatasetDirForMaking.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectDatasetDirForMaking.Location = new System.Drawing.Point(3, 17);
            this.btnSelectDatasetDirForMaking.Name = "btnSelectDatasetDirForMaking";
            this.btnSelectDatasetDirForMaking.Size = new System.Drawing.Size(326, 40);
            this.btnSelectDatasetDirForMaking.TabIndex = 6;
            this.btnSelectDatasetDirForMaking.Text = "选择数据集目录";
            this.btnSelectDatasetDirForMaking.UseVisualStyleBackColor = true;
            this.btnSelectDatasetDirForMaking.Click += new System.EventHandler(this.btnSelectDatasetDirForMake_Click);
            // 
            // tbxInformation
            // 
            this.tbxInformation.AcceptsReturn = true;
            this.tbxInformation.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbxInformation.Location = new System.Drawing.Point(0, 424);
            this.tbxInformation.Multiline = true;
            this.tbxInformation.Name = "tbxInformation";
            this.tbxInformation.ReadOnly = true;
            this.tbxInformation.Size = new System.Drawing.Size(332, 100);
            this.tbxInformation.TabIndex = 7;
            // 
            // frmRoughLocateBatchTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 524);
            this.Controls.Add(this.tbxInformation);
            this.Controls.Add(this.gbMakeDataSet);
            this.Controls.Add(this.gbTest);
            this.Name = "frmRoughLocateBatchTest";
            this.Text = "frmRoughLocateBatchTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRoughLocateBatchTest_FormClosing);
            this.gbTest.ResumeLayout(false);
            this.gbMakeDataSet.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
