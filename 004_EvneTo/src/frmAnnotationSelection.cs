/*
 * Lets a user label one data sample with a state and, when candidate poses exist, choose one of up
 * to twelve 16-float poses. The constructor stores its inputs, builds the controls, hides pose
 * buttons beyond the supplied count and passes the checked pose number to
 * Common.RoughLocate.showCandidateResult; every later pose switch repeats that call. On confirm,
 * the click handler reads the state and then the pose. Depending on the state, it writes a
 * "-gt.txt" label beside the sample, moves the sample's files into a state-named folder under the
 * root, or deletes them. The form then closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EvneTo
{
    public partial class frmAnnotationSelection : Form
    {
        /// <summary>
        /// Full path of the sample file; its folder and base name locate every companion file that
        /// is moved, deleted or labelled.
        /// </summary>
        private string mDataFilePath;
        private string mRootPath;
        /// <summary>
        /// Holds the caller's initial state text until GetRoughLocateState overwrites it with one
        /// of its fixed state names.
        /// </summary>
        private string mRoughLocateState;
        /// <summary>
        /// Flat list holding 16 floats per candidate pose, so pose N occupies indices 16*(N-1) to
        /// 16*N-1; null means no candidates.
        /// </summary>
        private List<float> mCandidatePoses;
        /// <summary>
        /// The 16-float slice of the chosen pose; it stays null when mCandidatePoses is null.
        /// </summary>
        private List<float> mRoughLocatePose;

        public frmAnnotationSelection(string aRootPath, string aDataFilePath, string aInitialState, List<float> aCandidatePoses)
        {
            mRootPath = aRootPath;
            mDataFilePath = aDataFilePath;
            mRoughLocateState = aInitialState;
            mCandidatePoses = aCandidatePoses;

            // InitializeComponent must run before the next two calls because they read the radio
            // buttons it creates.
            InitializeComponent();
            InitializeForm();
            // Runs once for the designer default, Pose 1, before any CheckedChanged event has
            // fired.
            ShowCandidateResult();
        }

        public void InitializeForm()
        {
            int lCandidatePoseCount = 0;
            if (mCandidatePoses != null)
            {
                // Integer division drops a partial pose, e.g. 40 floats give 40/16 = 2 poses.
                lCandidatePoseCount = mCandidatePoses.Count() / 16;
            }

            //根据匹配结果个数在单选按钮中做出相应调整
            foreach (Control lCandidatePoseRdiobtn in tableLayoutPanel2.Controls)
            {
                if (lCandidatePoseRdiobtn is RadioButton)
                {
                    // Takes the number after the space in the designer text "Pose N"; renaming a
                    // label without keeping that shape makes int.Parse throw.
                    int lNumOfCandidatePoses = int.Parse(lCandidatePoseRdiobtn.Text.Split(' ')[1]);
                    // With 2 poses, buttons Pose 3 to Pose 12 are hidden; a null list gives 0,
                    // which hides all twelve.
                    if (lNumOfCandidatePoses > lCandidatePoseCount)
                        lCandidatePoseRdiobtn.Visible = false;
                }
            }

            string[] lDataPath = mDataFilePath.Split('\\');
            // The last backslash segment with its extension removed, e.g. "...\scan01.pcd" gives
            // "scan01".
            string lDataName = lDataPath[lDataPath.Length - 1].Replace(Path.GetExtension(mDataFilePath), "");
            rtbxInformation.Text = "数据：" + lDataName + "\r\n初始状态：" + mRoughLocateState;
        }

        /// <summary>
        /// The state buttons share one container, so at most one is checked; if none is, the
        /// previous state text is kept.
        /// </summary>
        public void GetRoughLocateState()
        {
            if (rdoSuccess.Checked)
                mRoughLocateState = "eSucceed";
            if (rdoAmbiguousSolutions.Checked)
                mRoughLocateState = "eMatchHasAmbiguousSolution";
            if (rdoAbnormalSolutions.Checked)
                mRoughLocateState = "eMatchHasAbnormalSolution";
            if (rdoFail.Checked)
                mRoughLocateState = "eMatchFail";
            if (rdoIncomplete.Checked)
                mRoughLocateState = "eSceneCloudIsNotBasicallyComplete";
            if (rdoMisLocated.Checked)
                mRoughLocateState = "eSceneCloudIsMislocated";
            if (rdoNoise.Checked)
                mRoughLocateState = "eSceneCloudHasTooMuchNoise";
            if (rdoInvalidData.Checked)
                mRoughLocateState = "eInvalidData";
        }

        public void GetRoughLocatePose()
        {
            if (mCandidatePoses != null)
            {
                // The cast to RadioButton holds only while every child of tableLayoutPanel2 is a
                // radio button.
                foreach (RadioButton lCandidatePoseRdiobtn in tableLayoutPanel2.Controls)
                {
                    if (lCandidatePoseRdiobtn.Checked)
                    {
                        int lItemIndex = int.Parse(lCandidatePoseRdiobtn.Text.Split(' ')[1]);
                        // For Pose 2 with 40 floats, Skip(16).Take(16) yields floats 16 to 31.
                        mRoughLocatePose = mCandidatePoses.Skip(16 * (lItemIndex - 1)).Take(16).ToList(); //跳过(lItemIndex-1)*16个取16个
                        break;
                    }
                }
            }
        }

        private void ShowCandidateResult()
        {
            if (mCandidatePoses != null)
            {
                foreach (RadioButton lCandidatePoseRdiobtn in tableLayoutPanel2.Controls)
                {
                    if (lCandidatePoseRdiobtn.Checked)
                    {
                        int lItemIndex = int.Parse(lCandidatePoseRdiobtn.Text.Split(' ')[1]);
                        // Guards against a checked button whose pose lies beyond the list, e.g.
                        // Pose 3 needs at least 48 floats.
                        if (mCandidatePoses.Count() >= 16 * lItemIndex)
                            Common.RoughLocate.showCandidateResult(lItemIndex);
                        break;
                    }
                }
            }
        }

        private void btnRecordResult_Click(object sender, EventArgs e)
        {
            // The state must be read first because the branch below selects on it, and the pose
            // must be read before the label branch writes it.
            GetRoughLocateState();
            GetRoughLocatePose();

            if (mRoughLocateState == "eMatchFail")
            {
                // Each of the four failure states sends the sample to a root subfolder of the same
                // name; the trailing backslash lets MoveDataToFolder append file names directly.
                MoveDataToFolder(mDataFilePath, mRootPath + "\\MatchFail\\");
            }
            else if (mRoughLocateState == "eSceneCloudIsNotBasicallyComplete")
            {
                MoveDataToFolder(mDataFilePath, mRootPath + "\\SceneCloudIsNotBasicallyComplete\\");
            }
            else if (mRoughLocateState == "eSceneCloudIsMislocated")
            {
                MoveDataToFolder(mDataFilePath, mRootPath + "\\SceneCloudIsMislocated\\");
            }
            else if (mRoughLocateState == "eSceneCloudHasTooMuchNoise")
            {
                MoveDataToFolder(mDataFilePath, mRootPath + "\\SceneCloudHasTooMuchNoise\\");
            }
            else if (mRoughLocateState == "eInvalidData")
            {
                DeleteInvalidData(mDataFilePath);
            }
            else
            {
                // Swaps the extension for "-gt.txt", e.g. "scan01.pcd" becomes "scan01-gt.txt";
                // any earlier label of that name is overwritten, since append is false.
                string fCurrentFilePath1 = mDataFilePath.Replace(Path.GetExtension(mDataFilePath), "-gt.txt");
                StreamWriter sw = new StreamWriter(fCurrentFilePath1, false);
                sw.WriteLine(mRoughLocateState);
                string lRoughLocatePoseStr = "";
                // With no candidate pose (a sample that did not locate) the pose line stays empty.
                for (int i = 0; i < (mRoughLocatePose?.Count() ?? 0); i++)
                    lRoughLocatePoseStr = lRoughLocatePoseStr + mRoughLocatePose[i].ToString() + " ";
                // Drops the separator after the last value, so [1, 0, 2.5] is written as "1 0
                // 2.5"; float.ToString uses the current culture's decimal separator.
                lRoughLocatePoseStr = lRoughLocatePoseStr.TrimEnd(' ');
                sw.WriteLine(lRoughLocatePoseStr);
                sw.Close();
            }

            // This line is reached only if the file operations above did not throw.
            this.Close();
        }

        /// <summary>
        /// Shared by all twelve pose buttons; both the button losing the check and the one gaining
        /// it raise this, and each call acts on whichever button is checked at that moment.
        /// </summary>
        private void rdoCandidatePose1_CheckedChanged(object sender, EventArgs e)
        {
            ShowCandidateResult();
        }

        /// <summary>
        /// Moves the six companion files that share the sample's base name and deletes its old
        /// "-gt.txt" label, so a failed sample keeps no label.
        /// </summary>
        private void MoveDataToFolder(string aDataFilePath, string aNewFolder)
        {
            if (!Directory.Exists(aNewFolder))
                Directory.CreateDirectory(aNewFolder);
            string lFolderPath = Path.GetDirectoryName(aDataFilePath) + "\\";
            string lNeedTransferFileNmae = Path.GetFileNameWithoutExtension(aDataFilePath);
            // File.Move throws IOException when the target already exists, which stops the moves
            // partway and leaves the form open.
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + ".obj"))
                File.Move(lFolderPath + lNeedTransferFileNmae + ".obj", aNewFolder + lNeedTransferFileNmae + ".obj");
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + ".buf"))
                File.Move(lFolderPath + lNeedTransferFileNmae + ".buf", aNewFolder + lNeedTransferFileNmae + ".buf");
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + ".pcd"))
                File.Move(lFolderPath + lNeedTransferFileNmae + ".pcd", aNewFolder + lNeedTransferFileNmae + ".pcd");
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + "-camOriPos.pcd"))
                File.Move(lFolderPath + lNeedTransferFileNmae + "-camOriPos.pcd", aNewFolder + lNeedTransferFileNmae + "-camOriPos.pcd");
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + "-segmentEndPos.pcd"))
                File.Move(lFolderPath + lNeedTransferFileNmae + "-segmentEndPos.pcd", aNewFolder + lNeedTransferFileNmae + "-segmentEndPos.pcd");
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + ".txt"))
                File.Move(lFolderPath + lNeedTransferFileNmae + ".txt", aNewFolder + lNeedTransferFileNmae + ".txt");
            if (File.Exists(lFolderPath + lNeedTransferFileNmae + "-gt.txt"))
                File.Delete(lFolderPath + lNeedTransferFileNmae + "-gt.txt");
            // Removes the sample's folder only when no entry is left in it; Directory.Delete
            // without recursion needs an empty folder.
            if (Directory.GetFileSystemEntries(lFolderPath).Length == 0)
                Directory.Delete(lFolderPath);
        }

        /// <summary>
        /// Deletes the same set of files that MoveDataToFolder handles, including the label, and
        /// then removes the folder if it is left empty.
        /// </summary>
        private void DeleteInvalidData(string aDataFilePath)
        {
            string lFolderPath = Path.GetDirectoryName(aDataFilePath);
            string lNeedTransferFileNmae = Path.GetDirectoryName(aDataFilePath) + "\\" + Path.GetFileNameWithoutExtension(aDataFilePath);
            if (File.Exists(lNeedTransferFileNmae + ".obj"))
                File.Delete(lNeedTransferFileNmae + ".obj");
            if (File.Exists(lNeedTransferFileNmae + ".buf"))
                File.Delete(lNeedTransferFileNmae + ".buf");
            if (File.Exists(lNeedTransferFileNmae + ".pcd"))
                File.Delete(lNeedTransferFileNmae + ".pcd");
            if (File.Exists(lNeedTransferFileNmae + "-camOriPos.pcd"))
                File.Delete(lNeedTransferFileNmae + "-camOriPos.pcd");
            if (File.Exists(lNeedTransferFileNmae + "-segmentEndPos.pcd"))
                File.Delete(lNeedTransferFileNmae + "-segmentEndPos.pcd");
            if (File.Exists(lNeedTransferFileNmae + ".txt"))
                File.Delete(lNeedTransferFileNmae + ".txt");
            if (File.Exists(lNeedTransferFileNmae + "-gt.txt"))
                File.Delete(lNeedTransferFileNmae + "-gt.txt");
            if (Directory.GetFileSystemEntries(lFolderPath).Length == 0)
                Directory.Delete(lFolderPath);
        }
    }
}
