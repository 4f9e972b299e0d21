/*
 * A WinForms user control with three tabs for folders of .jpg images: browsing a folder to pick a
 * stop index, weld type and detect mode and saving them as lab.json, running a batch recognition
 * over a folder, and running noise addition over a folder. Images are shown on a panel that
 * setDisplayWindow adds to a host control, so that call must come before any button that shows an
 * image. Batch and noise runs are handed to one shared TAlgorithmTestThread. A background task
 * then polls that object's processed-image count every 500 ms and pushes progress and the current
 * image to the UI thread through Invoke. The batch run pauses each device's detect thread first
 * and resumes them once the count reaches the total, which lab.json's endIdx can cap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using System.Drawing;
using valreVo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using ManageCpp;

namespace EvneTo
{
    /// <summary>
    /// Works on the host's panel, the shared algorithm runner and the Common settings; it keeps no
    /// image list of its own beyond the label-making browse state below.
    /// </summary>
    public class frmAlgorithmTest : UserControl
    {
        /// <summary>
        /// Host control given to setDisplayWindow; the "ImagePanel" child is added to it and later
        /// removed from it by key.
        /// </summary>
        Control displayWindow;
        /// <summary>
        /// Panel that every handler draws on through BackgroundImage; it stays null until
        /// setDisplayWindow runs.
        /// </summary>
        Panel imagePanel;
        /// <summary>
        /// Folder picked on the label tab; btnSaveModel_Click writes lab.json into it and refuses
        /// to save while it is null or empty.
        /// </summary>
        String makeModelSumFile;
        /// <summary>
        /// Zero-based position in modelList of the image shown on the label tab; the navigation
        /// handlers keep it within 0 to modelList.Count - 1.
        /// </summary>
        int currentModelFileIdx;
        /// <summary>
        /// Index captured by btnSetStopIdx_Click and saved as endIdx; it stays 0 until a stop index
        /// is set.
        /// </summary>
        int modelStopIdx;
        /// <summary>
        /// Full paths of the .jpg files in makeModelSumFile, in findFiles order; it is cleared and
        /// refilled each time a folder is chosen.
        /// </summary>
        List<String> modelList = new List<String>();

        /// <summary>
        /// One runner serves both the batch test and the noise run, and the noise checkboxes set
        /// flags on this same object.
        /// </summary>
        TAlgorithmTestThread algorithmTestThread = new TAlgorithmTestThread();

        private System.ComponentModel.IContainer components = null;
        private TabControl tbctrlBase;
        private TabPage tbpgLabelMaker;
        private TableLayoutPanel tlpOperate;
        private Button btnChooseDir;
        private Button btnLastImage;
        private Button btnNextImage;
        private Button btnLast5Image;
        private Button btnNext5Image;
        private Button btnLast10Image;
        private Button btnNext10Image;
        private Button btnBeginImage;
        private Button btnEndImage;
        private Button btnSetStopIdx;
        private Label lblStopIdx;
        private Label lblWeldType;
        private ComboBox cbxWeldType;
        private RadioButton rbtnDetectOnce;
        private RadioButton rbtnDetectContinuous;
        private Button btnSaveModel;
        private TabPage tbpgBatchIdentify;
        private Button btnReturnMainframe;
        private Button btnDeleteAbnormaImage;
        private ProgressBar probarTest;
        private TableLayoutPanel tlpBase;
        private Button btnSelectDirAlgTest;
        private Label lblProcess;
        private TableLayoutPanel tlpProcess;
        private GroupBox gbAddNoise;
        private TableLayoutPanel tlpNoiseButton;
        private CheckBox ckbSaltAndPepperNoise;
        private CheckBox ckbGaussNoise;
        private CheckBox ckbArcNoise;
        private CheckBox ckbSplashNoise;
        private CheckBox ckbReflectiveNoise;
        private CheckBox ckbSpeckleNoise;
        private TabPage tbpgAddNoise;
        private Button btnOpenDirAndAddNoise;
        private TableLayoutPanel tlpAddingNoise;
        private Label lblAddingNoiseProcess;
        private ProgressBar probarAddingNoise;

        /// <summary>
        /// InitializeComponent must run first, because the styling calls and initFrm touch controls
        /// it creates.
        /// </summary>
        public frmAlgorithmTest()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);
            frmDialogBase.colorTabControlPage(tbctrlBase, System.Drawing.Color.FromArgb(45, 45, 48), System.Drawing.Color.White, System.Drawing.Color.Black);
            initFrm();

        }

        /// <summary>
        /// The watcher thread polls onChangeFrm; the close event is routed to the return-button
        /// handler, and btnReturnMainframe_Click later clears that event by assigning null.
        /// </summary>
        public void showFrm()
        {
            Thread thr = new Thread(onChangeFrm);
            thr.Start();
            Common.closeMelriNexWindow += btnReturnMainframe_Click;
        }

        /// <summary>
        /// Adds a docked panel named "ImagePanel", brings it in front of the host's other children,
        /// then finds it again by that key to keep a reference. onChangeFrm and
        /// btnReturnMainframe_Click remove it by the same key.
        /// </summary>
        public void setDisplayWindow(Control aDisplayWindow)
        {
            aDisplayWindow.Controls.Add(new Panel() { Name = "ImagePanel", Dock = DockStyle.Fill });
            aDisplayWindow.Controls[aDisplayWindow.Controls.IndexOfKey("ImagePanel")].BringToFront();
            displayWindow = aDisplayWindow;
            imagePanel = aDisplayWindow.Controls[aDisplayWindow.Controls.IndexOfKey("ImagePanel")] as Panel;
               

        }

        /// <summary>
        /// The item order fixes the index that btnSaveModel_Click stores as markType, so index 0 is
        /// the first entry added here. Continuous detect is the default mode, and the noise group
        /// on the batch tab starts hidden.
        /// </summary>
        private void initFrm()
        {
            cbxWeldType.Items.Add("对接");
            cbxWeldType.Items.Add("搭接");
            cbxWeldType.Items.Add("内角");
            cbxWeldType.Items.Add("外角");
            cbxWeldType.Items.Add("平板");
            cbxWeldType.Items.Add("卷边内角");
            cbxWeldType.Items.Add("单V坡口");
            cbxWeldType.Items.Add("V型坡口");
            cbxWeldType.SelectedIndex = 0;
            rbtnDetectContinuous.Checked = true;
            gbAddNoise.Visible = false;
        }


        /// <summary>
        /// Removes the panel from the host, drops every handler on the close event, including the
        /// one showFrm added, and asks Common to switch to the model-set frame.
        /// </summary>
        private void btnReturnMainframe_Click(object sender, EventArgs e)
        {
            displayWindow.Controls.RemoveByKey("ImagePanel");
            Common.closeMelriNexWindow = null;
            Common.frmChange(TFrmType.eModelSet);
        }

        /// <summary>
        /// Resets the browse position to 0, lists the folder's .jpg files, and shows the first one.
        /// The chosen folder is also stored as fileDialogDirAlgTest, which
        /// btnDeleteAbnormaImage_Click uses later.
        /// </summary>
        private void btnChooseDir_Click(object sender, EventArgs e)
        {
            currentModelFileIdx = 0;
            String folderPath = "";
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "选择制作模板的总目录";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                folderPath = folderBrowserDialog.SelectedPath;
            }
            else
            {
                TLogView.log(TLogLevel.eNotice, "请选择制作模板的总目录");
                return;
            }
            makeModelSumFile = folderPath;
            Common.userConfig.fileDialogDirAlgTest = folderPath;
            modelList.Clear();
            findFiles(makeModelSumFile, ref modelList, ".jpg");
            if (modelList.Count() == 0)
            {
                TLogView.log(TLogLevel.eWarn, "图片数量为0");
            }
            else
            {
                lblStopIdx.Text = "序号：";
                // The image is copied into a new Bitmap and the loaded one disposed, so GDI+ no
                // longer keeps the file open while it is on screen.
                Image img = Image.FromFile(modelList[0]);
                Bitmap bmp = new Bitmap(img);
                img.Dispose();
                if (bmp != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bmp;
                }
            }
        }

        /// <summary>
        /// Lists the folder's .jpg files and shows the first. It then pauses every device's detect
        /// thread, starts the runner on the folder, and watches progress on a background task.
        /// Nothing is started if the dialog is cancelled or the folder holds no .jpg.
        /// </summary>
        private void btnSelectDirAlgTest_Click(object sender, EventArgs e)
        {
            List<String> tempList;
            Image image;
            Bitmap bitmap;
            String folderPath = "";
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "选择批量识别的目录";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                folderPath = folderBrowserDialog.SelectedPath;
            }
            else
            {
                TLogView.log(TLogLevel.eNotice, "请选择批量识别的目录");
                return;
            }
            tempList = new List<string>();
            findFiles(folderPath, ref tempList, ".jpg");
            if (tempList.Count() == 0)
            {
                TLogView.log(TLogLevel.eWarn, "当前目录下没有图片");
                return;
            }
            else
            {
                image = Image.FromFile(tempList[0]);
                bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
                Common.userConfig.fileDialogDirAlgTest = folderPath;
                for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)//机器学习过程中不能线程同时操作
                {
                    Common.VisionSystem.setDetectThreadPause(true, i);
                }
                // Started only after every device's detect thread has been told to pause.
                algorithmTestThread.beginAlgorithmTest(folderPath);

                probarTest.Maximum = 100;
                probarTest.Minimum = 0;
                probarTest.Value = 0;
                probarTest.Visible = true;
                // Without lab.json every picture in the folder is counted. endIdx is the zero-based
                // stop index that btnSaveModel_Click saves, so the count is one more: endIdx 49
                // gives 50 images, but never more than the folder holds. int.Parse throws if the
                // stored value is not an integer, and readJson throws if the key is absent.
                int imgCount = tempList.Count;
                if (File.Exists(folderPath + "\\lab.json"))
                    imgCount = Math.Min(int.Parse(readJson(folderPath + "\\lab.json", "endIdx")) + 1, imgCount);
                // Polls the runner every 500 ms off the UI thread. Example with imgCount 50: a
                // reported number of 10 sets the bar to 100*10/50 = 20 and shows tempList[10]. A
                // reported 50 sets 100, shows tempList[49], resumes detection and ends the loop.
                // Only an exact match with imgCount leaves the loop.
                Task.Run(() =>
                {
                    while (true)
                    {
                        int currentImgNumber = algorithmTestThread.getCurrentProcessingImgNumber();
                        if (currentImgNumber < imgCount)
                        {
                            // The task runs on a pool thread, so control updates go through Invoke
                            // onto the UI thread and block the task until they finish.
                            probarTest.Invoke(new Action(() =>
                            {
                                probarTest.Value = (100 * currentImgNumber) / imgCount;
                            }));
                            imagePanel.Invoke(new Action(() =>
                            {
                                // Shows the file at the same position in tempList as the reported
                                // number, so both rely on the same file order.
                                Image img = Image.FromFile(tempList[currentImgNumber]);
                                Bitmap bmp = new Bitmap(img);
                                img.Dispose();
                                if (bmp != null)
                                {
                                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                                    this.imagePanel.BackgroundImage = bmp;
                                }
                            }));
                        }
                        else if (currentImgNumber == imgCount)
                        {
                            probarTest.Invoke(new Action(() =>
                            {
                                probarTest.Value = 100;
                            }));
                            imagePanel.Invoke(new Action(() =>
                            {
                                Image img = Image.FromFile(tempList[currentImgNumber - 1]);
                                Bitmap bmp = new Bitmap(img);
                                img.Dispose();
                                if (bmp != null)
                                {
                                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                                    this.imagePanel.BackgroundImage = bmp;
                                }
                            }));
                            // Live detection is resumed only here, once the processing number
                            // reaches imgCount.
                            for (int i = 0; i < Common.userConfig.maxDeviceNum; i++)//机器学习过程中不能线程同时操作
                            {
                                Common.VisionSystem.setDetectThreadPause(false, i);
                            }
                            break;
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                });
            }
        }

        /// <summary>
        /// Reads the whole file as a single JSON object and returns the key's value as text, for
        /// example the number 49 comes back as "49". The cast throws if the root is not an object.
        /// </summary>
        private String readJson(String aFilePath, String aKey)
        {
            using (StreamReader sr = File.OpenText(aFilePath))
            {
                using (JsonTextReader reader = new JsonTextReader(sr))
                {
                    JObject jObject = (JObject)JToken.ReadFrom(reader);
                    return jObject[aKey].ToString();
                }
            }
        }
        /// <summary>
        /// Looks only at the folder's top level and appends, without clearing, the full path of
        /// each file whose name contains the suffix. The test is a case-sensitive substring check,
        /// so "a.jpg.txt" is taken and "a.JPG" is not. Order is whatever GetFiles returns.
        /// </summary>
        private void findFiles(String aFolderPath, ref List<String> aFileNameList, String aSuffix)
        {
            DirectoryInfo folder = new DirectoryInfo(aFolderPath);
            foreach (FileInfo file in folder.GetFiles())
            {
                if (file.Name.Contains(aSuffix))
                    aFileNameList.Add(file.FullName);
            }
        }

        /// <summary>
        /// Steps back one image; at index 0 it only logs a warning.
        /// </summary>
        private void btnLastImage_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            if (currentModelFileIdx <= 0)
            {
                TLogView.log(TLogLevel.eWarn, "无法向上索引");
                return;
            }
            else
            {
                currentModelFileIdx--;
                Image image = Image.FromFile(modelList[currentModelFileIdx]);
                Bitmap bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
            }

        }

        /// <summary>
        /// Steps forward one image; at the last index it only logs a warning.
        /// </summary>
        private void btnNextImage_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            if (currentModelFileIdx >= modelList.Count() - 1)
            {
                TLogView.log(TLogLevel.eWarn, "无法向下索引");
                return;
            }
            else
            {
                currentModelFileIdx++;
                Image image = Image.FromFile(modelList[currentModelFileIdx]);
                Bitmap bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
            }
        }

        /// <summary>
        /// Refuses when fewer than five images lie before the current one, for example index 4
        /// cannot move back five.
        /// </summary>
        private void btnLast5Image_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            if (currentModelFileIdx < 5)
            {
                TLogView.log(TLogLevel.eWarn, "无法向上索引");
                return;
            }
            else
            {
                currentModelFileIdx -= 5;
                Image image = Image.FromFile(modelList[currentModelFileIdx]);
                Bitmap bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
            }
        }

        /// <summary>
        /// Allowed only if index + 5 stays within the list. With 20 images index 14 moves to 19,
        /// while index 15 is refused because 15 &gt; 20 - 6.
        /// </summary>
        private void btnNext5Image_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            if (currentModelFileIdx > modelList.Count() - 6)
            {
                TLogView.log(TLogLevel.eWarn, "无法向下索引");
                return;
            }
            else
            {
                currentModelFileIdx += 5;
                Image image = Image.FromFile(modelList[currentModelFileIdx]);
                Bitmap bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
            }
        }

        /// <summary>
        /// Refuses below index 10, so index 9 cannot move back ten.
        /// </summary>
        private void btnLast10Image_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            if (currentModelFileIdx < 10)
            {
                TLogView.log(TLogLevel.eWarn, "无法向上索引");
                return;
            }
            else
            {
                currentModelFileIdx -= 10;
                Image image = Image.FromFile(modelList[currentModelFileIdx]);
                Bitmap bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
            }
        }

        /// <summary>
        /// With 20 images index 9 moves to 19, while index 10 is refused because 10 &gt; 20 - 11.
        /// </summary>
        private void btnNext10Image_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            if (currentModelFileIdx > modelList.Count() - 11)
            {
                TLogView.log(TLogLevel.eWarn, "无法向下索引");
                return;
            }
            else
            {
                currentModelFileIdx += 10;
                Image image = Image.FromFile(modelList[currentModelFileIdx]);
                Bitmap bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
            }
        }

        /// <summary>
        /// Jumps to the last image; the empty-list check keeps the index from becoming -1.
        /// </summary>
        private void btnEndImage_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            currentModelFileIdx = modelList.Count() - 1;
            Image image = Image.FromFile(modelList[currentModelFileIdx]);
            Bitmap bitmap = new Bitmap(image);
            image.Dispose();
            if (bitmap != null)
            {
                this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                this.imagePanel.BackgroundImage = bitmap;
            }
        }

        /// <summary>
        /// Jumps to the first image of the chosen folder.
        /// </summary>
        private void btnBeginImage_Click(object sender, EventArgs e)
        {
            if (modelList.Count() == 0)
                return;
            currentModelFileIdx = 0;
            Image image = Image.FromFile(modelList[currentModelFileIdx]);
            Bitmap bitmap = new Bitmap(image);
            image.Dispose();
            if (bitmap != null)
            {
                this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                this.imagePanel.BackgroundImage = bitmap;
            }
        }

        /// <summary>
        /// Runs on the thread started by showFrm and checks every 100 ms whether this control has
        /// been detached from its parent. Once detached, and once the host has a window handle, it
        /// removes the panel on the UI thread and ends. Until both hold it keeps polling.
        /// </summary>
        private void onChangeFrm()
        {
            while (true)
            {
                if (this.Parent == null)
                {
                    if (displayWindow.IsHandleCreated)
                    {
                        displayWindow.Invoke(new Action(() =>
                        {
                            displayWindow.Controls.RemoveByKey("ImagePanel");
                        }));
                        return;
                    }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Takes the currently shown index as the stop index and shows it next to the button;
        /// nothing is written until the template is saved.
        /// </summary>
        private void btnSetStopIdx_Click(object sender, EventArgs e)
        {
            modelStopIdx = currentModelFileIdx;
            lblStopIdx.Text = String.Format("序号：{0}",modelStopIdx);
        }

        /// <summary>
        /// Overwrites lab.json in the chosen folder with the weld type index, stop index, folder
        /// path and detect mode. Example: weld index 2, stop index 49 and continuous mode give
        /// {"markType":2,"endIdx":49,"filesDir":"&lt;folder&gt;","isContinuousDetect":1}.
        /// </summary>
        private void btnSaveModel_Click(object sender, EventArgs e)
        {
            // Rejects a missing or empty folder path or a stop index outside 0 to modelList.Count.
            if (string.IsNullOrEmpty(makeModelSumFile) || modelStopIdx < 0 || modelStopIdx > modelList.Count())
            {
                TLogView.log(TLogLevel.eWarn, "保存的模板参数非法");
                return;
            }
            JObject jObject_saveInfo = new JObject();
            jObject_saveInfo.Add(new JProperty("markType", cbxWeldType.SelectedIndex));
            jObject_saveInfo.Add(new JProperty("endIdx", modelStopIdx));
            jObject_saveInfo.Add(new JProperty("filesDir", makeModelSumFile));
            jObject_saveInfo.Add(new JProperty("isContinuousDetect", rbtnDetectContinuous.Checked ? 1:0));
            string saveData = JsonConvert.SerializeObject(jObject_saveInfo);
            using (var writer = new StreamWriter(makeModelSumFile + "\\lab.json", false))
            {
                writer.WriteLine(saveData);
            }
            TLogView.log(TLogLevel.eNotice, "保存模板参数成功");
            TLogView.log(TLogLevel.eNotice, makeModelSumFile);
        }

        /// <summary>
        /// Works in the folder last chosen on either the label or the batch tab. It creates the
        /// "failed" and "error" subfolders when missing, then deletes the .jpg files inside them;
        /// other files and the folders themselves remain.
        /// </summary>
        private void btnDeleteAbnormaImage_Click(object sender, EventArgs e)
        {
            String failedPath = Common.userConfig.fileDialogDirAlgTest + "\\failed";
            String errorPath = Common.userConfig.fileDialogDirAlgTest + "\\error";
            if (!Directory.Exists(failedPath))
                Directory.CreateDirectory(failedPath);
            if (!Directory.Exists(errorPath))
                Directory.CreateDirectory(errorPath);
            List<String> errorList = new List<string>();
            List<String> failedList = new List<string>();
            findFiles(failedPath, ref failedList, ".jpg");
            findFiles(errorPath, ref errorList, ".jpg");
            foreach(String abnormalFile in failedList)
                File.Delete(abnormalFile);
            foreach (String abnormalFile in errorList)
                File.Delete(abnormalFile);
            TLogView.log(TLogLevel.eNotice, "delete finished");
        }

        /// <summary>
        /// Each checkbox sets one runner flag by a fixed position: salt-and-pepper 0, Gauss 1, arc
        /// 2, splash 3, reflective 4, speckle 5. The group is hidden by initFrm, so these flags
        /// change only if it is shown.
        /// </summary>
        private void ckbSaltAndPepperNoise_CheckedChanged(object sender, EventArgs e)
        {
            algorithmTestThread.setAddNoiseFlag(0, ckbSaltAndPepperNoise.Checked);
        }

        private void ckbGaussNoise_CheckedChanged(object sender, EventArgs e)
        {
            algorithmTestThread.setAddNoiseFlag(1, ckbGaussNoise.Checked);
        }

        private void ckbArcNoise_CheckedChanged(object sender, EventArgs e)
        {
            algorithmTestThread.setAddNoiseFlag(2, ckbArcNoise.Checked);
        }

        private void ckbSplashNoise_CheckedChanged(object sender, EventArgs e)
        {
            algorithmTestThread.setAddNoiseFlag(3, ckbSplashNoise.Checked);
        }

        private void ckbReflectiveNoise_CheckedChanged(object sender, EventArgs e)
        {
            algorithmTestThread.setAddNoiseFlag(4, ckbReflectiveNoise.Checked);
        }

        private void ckbSpeckleNoise_CheckedChanged(object sender, EventArgs e)
        {
            algorithmTestThread.setAddNoiseFlag(5, ckbSpeckleNoise.Checked);
        }

        /// <summary>
        /// Lists the folder's .jpg files and shows the first, then starts the runner's noise pass
        /// and follows it the same way as the batch test. It reads the runner's noise counter and
        /// uses its own progress bar.
        /// </summary>
        private void btnOpenDirAndAddNoise_Click(object sender, EventArgs e)
        {
            List<String> tempList;
            Image image;
            Bitmap bitmap;
            String folderPath = "";
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = "选择添加噪声的目录";
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                folderPath = folderBrowserDialog.SelectedPath;
            }
            else
            {
                TLogView.log(TLogLevel.eNotice, "请选择添加噪声的目录");
                return;
            }
            tempList = new List<string>();
            findFiles(folderPath, ref tempList, ".jpg");
            if (tempList.Count() == 0)
            {
                TLogView.log(TLogLevel.eWarn, "当前目录下没有图片");
                return;
            }
            else
            {
                image = Image.FromFile(tempList[0]);
                bitmap = new Bitmap(image);
                image.Dispose();
                if (bitmap != null)
                {
                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                    this.imagePanel.BackgroundImage = bitmap;
                }
                // Passes only the folder; which kinds of noise apply comes from the flags the
                // checkboxes set on this runner.
                algorithmTestThread.addingNoiseToImg(folderPath);
                probarAddingNoise.Maximum = 100;
                probarAddingNoise.Minimum = 0;
                probarAddingNoise.Value = 0;
                probarAddingNoise.Visible = true;
                // Here the count is every .jpg in the folder, with no lab.json stop index as in
                // batch recognition, and live detection is not paused.
                int imgCount = tempList.Count;
                // Same polling as the batch test: for example with 8 images, a reported 2 gives
                // 100*2/8 = 25, and a reported 8 gives 100, shows tempList[7] and leaves the loop.
                Task.Run(() =>
                {
                    while (true)
                    {
                        int currentImgNumber = algorithmTestThread.getCurrentAddingNoiseImgNumber();
                        if (currentImgNumber < imgCount)
                        {
                            probarAddingNoise.Invoke(new Action(() =>
                            {
                                probarAddingNoise.Value = (100 * currentImgNumber) / imgCount;
                            }));
                            imagePanel.Invoke(new Action(() =>
                            {
                                Image img = Image.FromFile(tempList[currentImgNumber]);
                                Bitmap bmp = new Bitmap(img);
                                img.Dispose();
                                if (bmp != null)
                                {
                                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                                    this.imagePanel.BackgroundImage = bmp;
                                }
                            }));
                        }
                        else if (currentImgNumber == imgCount)
                        {
                            probarAddingNoise.Invoke(new Action(() =>
                            {
                                probarAddingNoise.Value = 100;
                            }));
                            imagePanel.Invoke(new Action(() =>
                            {
                                Image img = Image.FromFile(tempList[currentImgNumber - 1]);
                                Bitmap bmp = new Bitmap(img);
                                img.Dispose();
                                if (bmp != null)
                                {
                                    this.imagePanel.BackgroundImageLayout = ImageLayout.Zoom;
                                    this.imagePanel.BackgroundImage = bmp;
                                }
                            }));
                            break;
                        }
                        System.Threading.Thread.Sleep(500);
                    }
                });
            }
        }

        /// <summary>
        /// Disposes the container of designer components, then lets the base class release the
        /// child controls.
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
        /// Builds the label, batch and noise tabs above the return button and wires the click and
        /// check handlers. The weld type box and radio buttons have no handlers; their values are
        /// read only when the template is saved.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbctrlBase = new TabControl();
            this.tbpgLabelMaker = new TabPage();
            this.tlpOperate = new TableLayoutPanel();
            this.btnChooseDir = new Button();
            this.btnLastImage = new Button();
            this.btnNextImage = new Button();
            this.btnLast5Image = new Button();
            this.btnNext5Image = new Button();
            this.btnLast10Image = new Button();
            this.btnNext10Image = new Button();
            this.btnBeginImage = new Button();
            this.btnEndImage = new Button();
            this.btnSetStopIdx = new Button();
            this.lblStopIdx = new Label();
            this.lblWeldType = new Label();
            this.cbxWeldType = new ComboBox();
            this.rbtnDetectOnce = new RadioButton();
            this.rbtnDetectContinuous = new RadioButton();
            this.btnSaveModel = new Button();
            this.btnDeleteAbnormaImage = new Button();
            this.tbpgBatchIdentify = new TabPage();
            this.tlpProcess = new TableLayoutPanel();
            this.lblProcess = new Label();
            this.probarTest = new ProgressBar();
            this.gbAddNoise = new GroupBox();
            this.tlpNoiseButton = new TableLayoutPanel();
            this.ckbSaltAndPepperNoise = new CheckBox();
            this.ckbGaussNoise = new CheckBox();
            this.ckbArcNoise = new CheckBox();
            this.ckbSplashNoise = new CheckBox();
            this.ckbReflectiveNoise = new CheckBox();
            this.ckbSpeckleNoise = new CheckBox();
            this.btnSelectDirAlgTest = new Button();
            this.tbpgAddNoise = new TabPage();
            this.btnReturnMainframe = new Button();
            this.tlpBase = new TableLayoutPanel();
            this.btnOpenDirAndAddNoise = new Button();
            this.tlpAddingNoise = new TableLayoutPanel();
            this.lblAddingNoiseProcess = new Label();
            this.probarAddingNoise = new ProgressBar();
            this.tbctrlBase.SuspendLayout();
            this.tbpgLabelMaker.SuspendLayout();
            this.tlpOperate.SuspendLayout();
            this.tbpgBatchIdentify.SuspendLayout();
            this.tlpProcess.SuspendLayout();
            this.gbAddNoise.SuspendLayout();
            this.tlpNoiseButton.SuspendLayout();
            this.tbpgAddNoise.SuspendLayout();
            this.tlpBase.SuspendLayout();
            this.tlpAddingNoise.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbctrlBase
            // 
            this.tbctrlBase.Controls.Add(this.tbpgLabelMaker);
            this.tbctrlBase.Controls.Add(this.tbpgBatchIdentify);
            this.tbctrlBase.Controls.Add(this.tbpgAddNoise);
            this.tbctrlBase.Dock = DockStyle.Fill;
            this.tbctrlBase.Location = new Point(6, 6);
            this.tbctrlBase.Margin = new Padding(6);
            this.tbctrlBase.Name = "tbctrlBase";
            this.tbctrlBase.SelectedIndex = 0;
            this.tbctrlBase.Size = new Size(744, 1282);
            this.tbctrlBase.TabIndex = 0;
            // 
            // tbpgLabelMaker
            // 
            this.tbpgLabelMaker.Controls.Add(this.tlpOperate);
            this.tbpgLabelMaker.Location = new Point(8, 39);
            this.tbpgLabelMaker.Margin = new Padding(6);
            this.tbpgLabelMaker.Name = "tbpgLabelMaker";
            this.tbpgLabelMaker.Padding = new Padding(6);
            this.tbpgLabelMaker.Size = new Size(728, 1235);
            this.tbpgLabelMaker.TabIndex = 0;
            this.tbpgLabelMaker.Text = "制作标签";
            this.tbpgLabelMaker.UseVisualStyleBackColor = true;
            // 
            // tlpOperate
            // 
            this.tlpOperate.ColumnCount = 2;
            this.tlpOperate.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpOperate.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpOperate.Controls.Add(this.btnChooseDir, 0, 0);
            this.tlpOperate.Controls.Add(this.btnLastImage, 0, 1);
            this.tlpOperate.Controls.Add(this.btnNextImage, 1, 1);
            this.tlpOperate.Controls.Add(this.btnLast5Image, 0, 2);
            this.tlpOperate.Controls.Add(this.btnNext5Image, 1, 2);
            this.tlpOperate.Controls.Add(this.btnLast10Image, 0, 3);
            this.tlpOperate.Controls.Add(this.btnNext10Image, 1, 3);
            this.tlpOperate.Controls.Add(this.btnBeginImage, 0, 4);
            this.tlpOperate.Controls.Add(this.btnEndImage, 1, 4);
            this.tlpOperate.Controls.Add(this.btnSetStopIdx, 0, 5);
            this.tlpOperate.Controls.Add(this.lblStopIdx, 1, 5);
            this.tlpOperate.Controls.Add(this.lblWeldType, 0, 6);
            this.tlpOperate.Controls.Add(this.cbxWeldType, 1, 6);
            this.tlpOperate.Controls.Add(this.rbtnDetectOnce, 0, 7);
            this.tlpOperate.Controls.Add(this.rbtnDetectContinuous, 1, 7);
            this.tlpOperate.Controls.Add(this.btnSaveModel, 0, 8);
            this.tlpOperate.Controls.Add(this.btnDeleteAbnormaImage, 0, 9);
            this.tlpOperate.Dock = DockStyle.Top;
            this.tlpOperate.Location = new Point(6, 6);
            this.tlpOperate.Margin = new Padding(6);
            this.tlpOperate.Name = "tlpOperate";
            this.tlpOperate.RowCount = 10;
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999864F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.999865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.998865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 9.998865F));
            this.tlpOperate.RowStyles.Add(new RowStyle(SizeType.Percent, 10.00322F));
            this.tlpOperate.Size = new Size(716, 936);
            this.tlpOperate.TabIndex = 0;
            // 
            // btnChooseDir
            // 
            this.btnChooseDir.Dock = DockStyle.Fill;
            this.btnChooseDir.Location = new Point(6, 6);
            this.btnChooseDir.Margin = new Padding(6);
            this.btnChooseDir.Name = "btnChooseDir";
            this.btnChooseDir.Size = new Size(346, 81);
            this.btnChooseDir.TabIndex = 0;
            this.btnChooseDir.Text = "选择目录";
            this.btnChooseDir.UseVisualStyleBackColor = true;
            this.btnChooseDir.Click += new EventHandler(this.btnChooseDir_Click);
            // 
            // btnLastImage
            // 
            this.btnLastImage.Dock = DockStyle.Fill;
            this.btnLastImage.Location = new Point(6, 99);
            this.btnLastImage.Margin = new Padding(6);
            this.btnLastImage.Name = "btnLastImage";
            this.btnLastImage.Size = new Size(346, 81);
            this.btnLastImage.TabIndex = 1;
            this.btnLastImage.Text = "上一张";
            this.btnLastImage.UseVisualStyleBackColor = true;
            this.btnLastImage.Click += new EventHandler(this.btnLastImage_Click);
            // 
            // btnNextImage
            // 
            this.btnNextImage.Dock = DockStyle.Fill;
            this.btnNextImage.Location = new Point(364, 99);
            this.btnNextImage.Margin = new Padding(6);
            this.btnNextImage.Name = "btnNextImage";
            this.btnNextImage.Size = new Size(346, 81);
            this.btnNextImage.TabIndex = 2;
            this.btnNextImage.Text = "下一张";
            this.btnNextImage.UseVisualStyleBackColor = true;
            this.btnNextImage.Click += new EventHandler(this.btnNextImage_Click);
            // 
            // btnLast5Image
            // 
            this.btnLast5Image.Dock = DockStyle.Fill;
            this.btnLast5Image.Location = new Point(6, 192);
            this.btnLast5Image.Margin = new Padding(6);
            this.btnLast5Image.Name = "btnLast5Image";
            this.btnLast5Image.Size = new Size(346, 81);
            this.btnLast5Image.TabIndex = 3;
            this.btnLast5Image.Text = "上五张";
            this.btnLast5Image.UseVisualStyleBackColor = true;
            this.btnLast5Image.Click += new EventHandler(this.btnLast5Image_Click);
            // 
            // btnNext5Image
            // 
            this.btnNext5Image.Dock = DockStyle.Fill;
            this.btnNext5Image.Location = new Point(364, 192);
            this.btnNext5Image.Margin = new Padding(6);
            this.btnNext5Image.Name = "btnNext5Image";
            this.btnNext5Image.Size = new Size(346, 81);
            this.btnNext5Image.TabIndex = 4;
            this.btnNext5Image.Text = "下五张";
            this.btnNext5Image.UseVisualStyleBackColor = true;
            this.btnNext5Image.Click += new EventHandler(this.btnNext5Image_Click);
            // 
            // btnLast10Image
            // 
            this.btnLast10Image.Dock = DockStyle.Fill;
            this.btnLast10Image.Location = new Point(6, 285);
            this.btnLast10Image.Margin = new Padding(6);
            this.btnLast10Image.Name = "btnLast10Image";
            this.btnLast10Image.Size = new Size(346, 81);
            this.btnLast10Image.TabIndex = 5;
            this.btnLast10Image.Text = "上十张";
            this.btnLast10Image.UseVisualStyleBackColor = true;
            this.btnLast10Image.Click += new EventHandler(this.btnLast10Image_Click);
            // 
            // btnNext10Image
            // 
            this.btnNext10Image.Dock = DockStyle.Fill;
            this.btnNext10Image.Location = new Point(364, 285);
            this.btnNext10Image.Margin = new Padding(6);
            this.btnNext10Image.Name = "btnNext10Image";
            this.btnNext10Image.Size = new Size(346, 81);
            this.btnNext10Image.TabIndex = 6;
            this.btnNext10Image.Text = "下十张";
            this.btnNext10Image.UseVisualStyleBackColor = true;
            this.btnNext10Image.Click += new EventHandler(this.btnNext10Image_Click);
            // 
            // btnBeginImage
            // 
            this.btnBeginImage.Dock = DockStyle.Fill;
            this.btnBeginImage.Location = new Point(6, 378);
            this.btnBeginImage.Margin = new Padding(6);
            this.btnBeginImage.Name = "btnBeginImage";
            this.btnBeginImage.Size = new Size(346, 81);
            this.btnBeginImage.TabIndex = 7;
            this.btnBeginImage.Text = "第一张";
            this.btnBeginImage.UseVisualStyleBackColor = true;
            this.btnBeginImage.Click += new EventHandler(this.btnBeginImage_Click);
            // 
            // btnEndImage
            // 
            this.btnEndImage.Dock = DockStyle.Fill;
            this.btnEndImage.Location = new Point(364, 378);
            this.btnEndImage.Margin = new Padding(6);
            this.btnEndImage.Name = "btnEndImage";
            this.btnEndImage.Size = new Size(346, 81);
            this.btnEndImage.TabIndex = 8;
            this.btnEndImage.Text = "最后一张";
            this.btnEndImage.UseVisualStyleBackColor = true;
            this.btnEndImage.Click += new EventHandler(this.btnEndImage_Click);
            // 
            // btnSetStopIdx
            // 
            this.btnSetStopIdx.Dock = DockStyle.Fill;
            this.btnSetStopIdx.Location = new Point(6, 471);
            this.btnSetStopIdx.Margin = new Padding(6);
            this.btnSetStopIdx.Name = "btnSetStopIdx";
            this.btnSetStopIdx.Size = new Size(346, 81);
            this.btnSetStopIdx.TabIndex = 9;
            this.btnSetStopIdx.Text = "设置中止序号";
            this.btnSetStopIdx.UseVisualStyleBackColor = true;
            this.btnSetStopIdx.Click += new EventHandler(this.btnSetStopIdx_Click);
            // 
            // lblStopIdx
            // 
            this.lblStopIdx.AutoSize = true;
            this.lblStopIdx.Dock = DockStyle.Fill;
            this.lblStopIdx.Location = new Point(364, 465);
            this.lblStopIdx.Margin = new Padding(6, 0, 6, 0);
            this.lblStopIdx.Name = "lblStopIdx";
            this.lblStopIdx.Size = new Size(346, 93);
            this.lblStopIdx.TabIndex = 10;
            this.lblStopIdx.Text = "序号：";
            this.lblStopIdx.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblWeldType
            // 
            this.lblWeldType.AutoSize = true;
            this.lblWeldType.Dock = DockStyle.Fill;
            this.lblWeldType.Location = new Point(6, 558);
            this.lblWeldType.Margin = new Padding(6, 0, 6, 0);
            this.lblWeldType.Name = "lblWeldType";
            this.lblWeldType.Size = new Size(346, 93);
            this.lblWeldType.TabIndex = 11;
            this.lblWeldType.Text = "焊缝类型：";
            this.lblWeldType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbxWeldType
            // 
            this.cbxWeldType.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.cbxWeldType.FormattingEnabled = true;
            this.cbxWeldType.Location = new Point(364, 594);
            this.cbxWeldType.Margin = new Padding(6);
            this.cbxWeldType.Name = "cbxWeldType";
            this.cbxWeldType.Size = new Size(346, 32);
            this.cbxWeldType.TabIndex = 12;
            // 
            // rbtnDetectOnce
            // 
            this.rbtnDetectOnce.AutoSize = true;
            this.rbtnDetectOnce.Dock = DockStyle.Fill;
            this.rbtnDetectOnce.Location = new Point(6, 657);
            this.rbtnDetectOnce.Margin = new Padding(6);
            this.rbtnDetectOnce.Name = "rbtnDetectOnce";
            this.rbtnDetectOnce.Size = new Size(346, 81);
            this.rbtnDetectOnce.TabIndex = 13;
            this.rbtnDetectOnce.TabStop = true;
            this.rbtnDetectOnce.Text = "单次识别";
            this.rbtnDetectOnce.UseVisualStyleBackColor = true;
            // 
            // rbtnDetectContinuous
            // 
            this.rbtnDetectContinuous.AutoSize = true;
            this.rbtnDetectContinuous.Dock = DockStyle.Fill;
            this.rbtnDetectContinuous.Location = new Point(364, 657);
            this.rbtnDetectContinuous.Margin = new Padding(6);
            this.rbtnDetectContinuous.Name = "rbtnDetectContinuous";
            this.rbtnDetectContinuous.Size = new Size(346, 81);
            this.rbtnDetectContinuous.TabIndex = 14;
            this.rbtnDetectContinuous.TabStop = true;
            this.rbtnDetectContinuous.Text = "连续识别";
            this.rbtnDetectContinuous.UseVisualStyleBackColor = true;
            // 
            // btnSaveModel
            // 
            this.btnSaveModel.Dock = DockStyle.Fill;
            this.btnSaveModel.Location = new Point(6, 750);
            this.btnSaveModel.Margin = new Padding(6);
            this.btnSaveModel.Name = "btnSaveModel";
            this.btnSaveModel.Size = new Size(346, 81);
            this.btnSaveModel.TabIndex = 15;
            this.btnSaveModel.Text = "保存模板";
            this.btnSaveModel.UseVisualStyleBackColor = true;
            this.btnSaveModel.Click += new EventHandler(this.btnSaveModel_Click);
            // 
            // btnDeleteAbnormaImage
            // 
            this.tlpOperate.SetColumnSpan(this.btnDeleteAbnormaImage, 2);
            this.btnDeleteAbnormaImage.Dock = DockStyle.Fill;
            this.btnDeleteAbnormaImage.Location = new Point(6, 843);
            this.btnDeleteAbnormaImage.Margin = new Padding(6);
            this.btnDeleteAbnormaImage.Name = "btnDeleteAbnormaImage";
            this.btnDeleteAbnormaImage.Size = new Size(704, 87);
            this.btnDeleteAbnormaImage.TabIndex = 16;
            this.btnDeleteAbnormaImage.Text = "删除目录中的异常图";
            this.btnDeleteAbnormaImage.UseVisualStyleBackColor = true;
            this.btnDeleteAbnormaImage.Click += new EventHandler(this.btnDeleteAbnormaImage_Click);
            // 
            // tbpgBatchIdentify
            // 
            this.tbpgBatchIdentify.Controls.Add(this.tlpProcess);
            this.tbpgBatchIdentify.Controls.Add(this.gbAddNoise);
            this.tbpgBatchIdentify.Controls.Add(this.btnSelectDirAlgTest);
            this.tbpgBatchIdentify.Location = new Point(8, 39);
            this.tbpgBatchIdentify.Margin = new Padding(6);
            this.tbpgBatchIdentify.Name = "tbpgBatchIdentify";
            this.tbpgBatchIdentify.Padding = new Padding(6);
            this.tbpgBatchIdentify.Size = new Size(728, 1235);
            this.tbpgBatchIdentify.TabIndex = 1;
            this.tbpgBatchIdentify.Text = "批量识别";
            this.tbpgBatchIdentify.UseVisualStyleBackColor = true;
            // 
            // tlpProcess
            // 
            this.tlpProcess.ColumnCount = 1;
            this.tlpProcess.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpProcess.Controls.Add(this.lblProcess, 0, 0);
            this.tlpProcess.Controls.Add(this.probarTest, 0, 1);
            this.tlpProcess.Dock = DockStyle.Bottom;
            this.tlpProcess.Location = new Point(6, 1023);
            this.tlpProcess.Margin = new Padding(6);
            this.tlpProcess.Name = "tlpProcess";
            this.tlpProcess.RowCount = 2;
            this.tlpProcess.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            this.tlpProcess.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            this.tlpProcess.Size = new Size(716, 112);
            this.tlpProcess.TabIndex = 3;
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Dock = DockStyle.Fill;
            this.lblProcess.Location = new Point(6, 0);
            this.lblProcess.Margin = new Padding(6, 0, 6, 0);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new Size(704, 44);
            this.lblProcess.TabIndex = 2;
            this.lblProcess.Text = "进度条：";
            this.lblProcess.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // probarTest
            // 
            this.probarTest.Dock = DockStyle.Fill;
            this.probarTest.Location = new Point(6, 50);
            this.probarTest.Margin = new Padding(6);
            this.probarTest.Name = "probarTest";
            this.probarTest.Size = new Size(704, 56);
            this.probarTest.TabIndex = 0;
            // 
            // gbAddNoise
            // 
            this.gbAddNoise.Controls.Add(this.tlpNoiseButton);
            this.gbAddNoise.Dock = DockStyle.Top;
            this.gbAddNoise.Location = new Point(6, 6);
            this.gbAddNoise.Margin = new Padding(6);
            this.gbAddNoise.Name = "gbAddNoise";
            this.gbAddNoise.Padding = new Padding(6);
            this.gbAddNoise.Size = new Size(716, 344);
            this.gbAddNoise.TabIndex = 4;
            this.gbAddNoise.TabStop = false;
            this.gbAddNoise.Text = "添加噪声";
            // 
            // tlpNoiseButton
            // 
            this.tlpNoiseButton.ColumnCount = 2;
            this.tlpNoiseButton.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpNoiseButton.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tlpNoiseButton.Controls.Add(this.ckbSaltAndPepperNoise, 0, 0);
            this.tlpNoiseButton.Controls.Add(this.ckbGaussNoise, 1, 0);
            this.tlpNoiseButton.Controls.Add(this.ckbArcNoise, 0, 1);
            this.tlpNoiseButton.Controls.Add(this.ckbSplashNoise, 1, 1);
            this.tlpNoiseButton.Controls.Add(this.ckbReflectiveNoise, 0, 2);
            this.tlpNoiseButton.Controls.Add(this.ckbSpeckleNoise, 1, 2);
            this.tlpNoiseButton.Dock = DockStyle.Fill;
            this.tlpNoiseButton.Location = new Point(6, 20);
            this.tlpNoiseButton.Margin = new Padding(6);
            this.tlpNoiseButton.Name = "tlpNoiseButton";
            this.tlpNoiseButton.RowCount = 3;
            this.tlpNoiseButton.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tlpNoiseButton.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tlpNoiseButton.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tlpNoiseButton.Size = new Size(704, 318);
            this.tlpNoiseButton.TabIndex = 0;
            // 
            // ckbSaltAndPepperNoise
            // 
            this.ckbSaltAndPepperNoise.AutoSize = true;
            this.ckbSaltAndPepperNoise.Dock = DockStyle.Fill;
            this.ckbSaltAndPepperNoise.Location = new Point(6, 6);
            this.ckbSaltAndPepperNoise.Margin = new Padding(6);
            this.ckbSaltAndPepperNoise.Name = "ckbSaltAndPepperNoise";
            this.ckbSaltAndPepperNoise.Size = new Size(340, 94);
            this.ckbSaltAndPepperNoise.TabIndex = 0;
            this.ckbSaltAndPepperNoise.Text = "椒盐噪声";
            this.ckbSaltAndPepperNoise.UseVisualStyleBackColor = true;
            this.ckbSaltAndPepperNoise.CheckedChanged += new EventHandler(this.ckbSaltAndPepperNoise_CheckedChanged);
            // 
            // ckbGaussNoise
            // 
            this.ckbGaussNoise.AutoSize = true;
            this.ckbGaussNoise.Dock = DockStyle.Fill;
            this.ckbGaussNoise.Location = new Point(358, 6);
            this.ckbGaussNoise.Margin = new Padding(6);
            this.ckbGaussNoise.Name = "ckbGaussNoise";
            this.ckbGaussNoise.Size = new Size(340, 94);
            this.ckbGaussNoise.TabIndex = 1;
            this.ckbGaussNoise.Text = "高斯噪声";
            this.ckbGaussNoise.UseVisualStyleBackColor = true;
            this.ckbGaussNoise.CheckedChanged += new EventHandler(this.ckbGaussNoise_CheckedChanged);
            // 
            // ckbArcNoise
            // 
            this.ckbArcNoise.AutoSize = true;
            this.ckbArcNoise.Dock = DockStyle.Fill;
            this.ckbArcNoise.Location = new Point(6, 112);
            this.ckbArcNoise.Margin = new Padding(6);
            this.ckbArcNoise.Name = "ckbArcNoise";
            this.ckbArcNoise.Size = new Size(340, 94);
            this.ckbArcNoise.TabIndex = 2;
            this.ckbArcNoise.Text = "弧光噪声";
            this.ckbArcNoise.UseVisualStyleBackColor = true;
            this.ckbArcNoise.CheckedChanged += new EventHandler(this.ckbArcNoise_CheckedChanged);
            // 
            // ckbSplashNoise
            // 
            this.ckbSplashNoise.AutoSize = true;
            this.ckbSplashNoise.Dock = DockStyle.Fill;
            this.ckbSplashNoise.Location = new Point(358, 112);
            this.ckbSplashNoise.Margin = new Padding(6);
            this.ckbSplashNoise.Name = "ckbSplashNoise";
            this.ckbSplashNoise.Size = new Size(340, 94);
            this.ckbSplashNoise.TabIndex = 3;
            this.ckbSplashNoise.Text = "飞溅噪声";
            this.ckbSplashNoise.UseVisualStyleBackColor = true;
            this.ckbSplashNoise.CheckedChanged += new EventHandler(this.ckbSplashNoise_CheckedChanged);
            // 
            // ckbReflectiveNoise
            // 
            this.ckbReflectiveNoise.AutoSize = true;
            this.ckbReflectiveNoise.Dock = DockStyle.Fill;
            this.ckbReflectiveNoise.Location = new Point(6, 218);
            this.ckbReflectiveNoise.Margin = new Padding(6);
            this.ckbReflectiveNoise.Name = "ckbReflectiveNoise";
            this.ckbReflectiveNoise.Size = new Size(340, 94);
            this.ckbReflectiveNoise.TabIndex = 4;
            this.ckbReflectiveNoise.Text = "反光噪声";
            this.ckbReflectiveNoise.UseVisualStyleBackColor = true;
            this.ckbReflectiveNoise.CheckedChanged += new EventHandler(this.ckbReflectiveNoise_CheckedChanged);
            // 
            // ckbSpeckleNoise
            // 
            this.ckbSpeckleNoise.AutoSize = true;
            this.ckbSpeckleNoise.Dock = DockStyle.Fill;
            this.ckbSpeckleNoise.Location = new Point(358, 218);
            this.ckbSpeckleNoise.Margin = new Padding(6);
            this.ckbSpeckleNoise.Name = "ckbSpeckleNoise";
            this.ckbSpeckleNoise.Size = new Size(340, 94);
            this.ckbSpeckleNoise.TabIndex = 5;
            this.ckbSpeckleNoise.Text = "斑点噪声";
            this.ckbSpeckleNoise.UseVisualStyleBackColor = true;
            this.ckbSpeckleNoise.CheckedChanged += new EventHandler(this.ckbSpeckleNoise_CheckedChanged);
            // 
            // btnSelectDirAlgTest
            // 
            this.btnSelectDirAlgTest.Dock = DockStyle.Bottom;
            this.btnSelectDirAlgTest.Location = new Point(6, 1135);
            this.btnSelectDirAlgTest.Margin = new Padding(6);
            this.btnSelectDirAlgTest.Name = "btnSelectDirAlgTest";
            this.btnSelectDirAlgTest.Size = new Size(716, 94);
            this.btnSelectDirAlgTest.TabIndex = 1;
            this.btnSelectDirAlgTest.Text = "选择文件夹并测试";
            this.btnSelectDirAlgTest.UseVisualStyleBackColor = true;
            this.btnSelectDirAlgTest.Click += new EventHandler(this.btnSelectDirAlgTest_Click);
            // 
            // tbpgAddNoise
            // 
            this.tbpgAddNoise.Controls.Add(this.tlpAddingNoise);
            this.tbpgAddNoise.Controls.Add(this.btnOpenDirAndAddNoise);
            this.tbpgAddNoise.Location = new Point(8, 39);
            this.tbpgAddNoise.Name = "tbpgAddNoise";
            this.tbpgAddNoise.Size = new Size(728, 1235);
            this.tbpgAddNoise.TabIndex = 2;
            this.tbpgAddNoise.Text = "添加噪声";
            this.tbpgAddNoise.UseVisualStyleBackColor = true;
            // 
            // btnReturnMainframe
            // 
            this.btnReturnMainframe.Dock = DockStyle.Fill;
            this.btnReturnMainframe.Location = new Point(6, 1300);
            this.btnReturnMainframe.Margin = new Padding(6);
            this.btnReturnMainframe.Name = "btnReturnMainframe";
            this.btnReturnMainframe.Size = new Size(744, 132);
            this.btnReturnMainframe.TabIndex = 1;
            this.btnReturnMainframe.Text = "返回主界面";
            this.btnReturnMainframe.UseVisualStyleBackColor = true;
            this.btnReturnMainframe.Click += new EventHandler(this.btnReturnMainframe_Click);
            // 
            // tlpBase
            // 
            this.tlpBase.ColumnCount = 1;
            this.tlpBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBase.Controls.Add(this.tbctrlBase, 0, 0);
            this.tlpBase.Controls.Add(this.btnReturnMainframe, 0, 1);
            this.tlpBase.Dock = DockStyle.Fill;
            this.tlpBase.Location = new Point(0, 0);
            this.tlpBase.Margin = new Padding(6);
            this.tlpBase.Name = "tlpBase";
            this.tlpBase.RowCount = 2;
            this.tlpBase.RowStyles.Add(new RowStyle(SizeType.Percent, 90F));
            this.tlpBase.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpBase.Size = new Size(756, 1438);
            this.tlpBase.TabIndex = 2;
            // 
            // btnOpenDirAndAddNoise
            // 
            this.btnOpenDirAndAddNoise.Dock = DockStyle.Bottom;
            this.btnOpenDirAndAddNoise.Location = new Point(0, 1159);
            this.btnOpenDirAndAddNoise.Name = "btnOpenDirAndAddNoise";
            this.btnOpenDirAndAddNoise.Size = new Size(728, 76);
            this.btnOpenDirAndAddNoise.TabIndex = 0;
            this.btnOpenDirAndAddNoise.Text = "打开目录";
            this.btnOpenDirAndAddNoise.UseVisualStyleBackColor = true;
            this.btnOpenDirAndAddNoise.Click += new EventHandler(this.btnOpenDirAndAddNoise_Click);
            // 
            // tlpAddingNoise
            // 
            this.tlpAddingNoise.ColumnCount = 1;
            this.tlpAddingNoise.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpAddingNoise.Controls.Add(this.lblAddingNoiseProcess, 0, 0);
            this.tlpAddingNoise.Controls.Add(this.probarAddingNoise, 0, 1);
            this.tlpAddingNoise.Dock = DockStyle.Bottom;
            this.tlpAddingNoise.Location = new Point(0, 1047);
            this.tlpAddingNoise.Margin = new Padding(6);
            this.tlpAddingNoise.Name = "tlpAddingNoise";
            this.tlpAddingNoise.RowCount = 2;
            this.tlpAddingNoise.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            this.tlpAddingNoise.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            this.tlpAddingNoise.Size = new Size(728, 112);
            this.tlpAddingNoise.TabIndex = 4;
            // 
            // lblAddingNoiseProcess
            // 
            this.lblAddingNoiseProcess.AutoSize = true;
            this.lblAddingNoiseProcess.Dock = DockStyle.Fill;
            this.lblAddingNoiseProcess.Location = new Point(6, 0);
            this.lblAddingNoiseProcess.Margin = new Padding(6, 0, 6, 0);
            this.lblAddingNoiseProcess.Name = "lblAddingNoiseProcess";
            this.lblAddingNoiseProcess.Size = new Size(716, 44);
            this.lblAddingNoiseProcess.TabIndex = 2;
            this.lblAddingNoiseProcess.Text = "进度条：";
            this.lblAddingNoiseProcess.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // probarAddingNoise
            // 
            this.probarAddingNoise.Dock = DockStyle.Fill;
            this.probarAddingNoise.Location = new Point(6, 50);
            this.probarAddingNoise.Margin = new Padding(6);
            this.probarAddingNoise.Name = "probarAddingNoise";
            this.probarAddingNoise.Size = new Size(716, 56);
            this.probarAddingNoise.TabIndex = 0;
            // 
            // frmAlgorithmTest
            // 
            this.AutoScaleDimensions = new SizeF(12F, 24F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpBase);
            this.Margin = new Padding(6);
            this.Name = "frmAlgorithmTest";
            this.Size = new Size(756, 1438);
            this.tbctrlBase.ResumeLayout(false);
            this.tbpgLabelMaker.ResumeLayout(false);
            this.tlpOperate.ResumeLayout(false);
            this.tlpOperate.PerformLayout();
            this.tbpgBatchIdentify.ResumeLayout(false);
            this.tlpProcess.ResumeLayout(false);
            this.tlpProcess.PerformLayout();
            this.gbAddNoise.ResumeLayout(false);
            this.tlpNoiseButton.ResumeLayout(false);
            this.tlpNoiseButton.PerformLayout();
            this.tbpgAddNoise.ResumeLayout(false);
            this.tlpBase.ResumeLayout(false);
            this.tlpAddingNoise.ResumeLayout(false);
            this.tlpAddingNoise.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
