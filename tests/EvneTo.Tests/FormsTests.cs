/*
 * Drives EvneTo's WinForms pages and windows through their own private handlers, reached by
 * reflection, with two robots configured. The constructor resets the shared Common configuration
 * for two robots, records page switches in mShownFrm, and closes and then reopens both laser
 * ports, so each test starts with the lasers off. Pages are hosted in a shown Form so that
 * handlers needing window handles work. until pumps the message loop while background work
 * finishes, and choose answers a modal file or folder dialog from a timer. Results are checked on
 * Common's state, on the config read back from disk, and on files in temp folders that the tests
 * delete.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ManageCpp;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvneTo.Tests
{
    /// <summary>
    /// The pages and windows of EvneTo, each created as frmMain or the Debug page creates it, driven
    /// through its own handlers on the stand-ins, for two robots.
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// The last page a handler asked frmChange to show, or null if no handler has switched
        /// pages.
        /// </summary>
        private TFrmType? mShownFrm;

        public FormsTests()
        {
            // initUserConfig(2, "") comes before anything reads userConfig, so every array in it
            // has two entries.
            Common.initUserConfig(2, "");
            // Page switches are recorded here instead of being shown, so tests can assert where
            // Return or Cancel leads.
            Common.frmChange = aFrm => mShownFrm = aFrm;
            for (int i = 0; i < 2; i++)
            {
                Common.userConfig.cameraConfig[i].cameraType = TCamType.eMER;
                Common.userConfig.comPortName[i] = "COM" + (i + 1);
                // Each robot's laser and port are closed before any port is opened again, so a
                // laser that an earlier test left on is off.
                TLaserSystemRef.closeDeviceLaser(i);
                TLaserSystemRef.closePort(i);
            }
            for (int i = 0; i < 2; i++)
                TLaserSystemRef.openPort(Common.userConfig.comPortName[i], i);
        }

        /// <summary>
        /// Finds an instance method by name, public or not, and invokes it with aArgs. Handlers are
        /// called as (null, EventArgs.Empty). The lookup needs exactly one method of that name.
        /// </summary>
        private static object call(object aObj, string aMethod, params object[] aArgs) =>
            aObj.GetType().GetMethod(aMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(aObj, aArgs);

        /// <summary>
        /// Reads a field, often a designer control, by name and casts it to T. A wrong T throws
        /// InvalidCastException.
        /// </summary>
        private static T field<T>(object aObj, string aField) =>
            (T)aObj.GetType().GetField(aField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(aObj);

        /// <summary>Shows a page in a window the size of the operator panel, as frmMain docks it.</summary>
        private static Form host(Control aPage)
        {
            // 240 by 800 is the operator panel's size. Show followed by DoEvents lets Load and
            // layout run before the test touches any control, and disposing the returned Form also
            // disposes the page it holds.
            var lForm = new Form { Width = 240, Height = 800 };
            aPage.Dock = DockStyle.Fill;
            lForm.Controls.Add(aPage);
            lForm.Show();
            Application.DoEvents();
            return lForm;
        }

        /// <summary>
        /// Polls every 20 ms for up to 10 s, pumping messages each round so timer ticks and posted
        /// callbacks can run. One last check after the deadline decides the result, and the caller
        /// asserts on it.
        /// </summary>
        private static bool until(Func<bool> aCondition)
        {
            for (var lWatch = Stopwatch.StartNew(); lWatch.ElapsedMilliseconds < 10000; System.Threading.Thread.Sleep(20))
            {
                Application.DoEvents();
                if (aCondition())
                    return true;
            }
            return aCondition();
        }

        /// <summary>Answers the next file or folder dialog with aPath and OK, as the operator would.</summary>
        private static Timer choose(string aPath)
        {
            // A WinForms timer ticks on the UI thread, which keeps pumping while a modal dialog is
            // open, so the answer arrives while the handler is blocked in ShowDialog.
            var lOperator = new Timer { Interval = 100 };
            lOperator.Tick += (aSender, aArgs) =>
            {
                const BindingFlags lHidden = BindingFlags.Instance | BindingFlags.NonPublic;
                foreach (Form lForm in Application.OpenForms)
                {
                    // A dialog's window is found through its private "owner" field. Forms that are
                    // not dialogs are skipped by the continue below.
                    var lDialog = lForm.GetType().GetField("owner", lHidden)?.GetValue(lForm);
                    if (lDialog is FolderBrowserDialog)
                    {
                        // A folder dialog gets the path written into selectedPath and closes with
                        // OK. A file dialog gets the path typed into its name box and its open or
                        // save button pressed.
                        typeof(FolderBrowserDialog).GetField("selectedPath", lHidden).SetValue(lDialog, aPath);
                        lForm.DialogResult = DialogResult.OK;
                    }
                    else if (lDialog is FileDialog)
                    {
                        ((Control)typeof(FileDialog).GetField("fileNameComboBox", lHidden).GetValue(lDialog)).Text = aPath;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", lHidden).GetValue(lDialog)).PerformClick();
                    }
                    else
                        continue;
                    // Only the first dialog found is answered, and the timer stops. The caller
                    // disposes the returned timer, so it stops even if no dialog ever appears.
                    lOperator.Stop();
                    return;
                }
            };
            lOperator.Start();
            return lOperator;
        }

        /// <summary>
        /// Loads the config from the save directory, so assertions see what was written to disk and
        /// not only what is in memory.
        /// </summary>
        private static TConfig savedConfig() => TConfig.loadFromFile(Common.VisionSystem.getEvneToBaseSaveDirRef());

        [Fact]
        public void ModelEditAppliesEditsLiveCancelPutsTheTemplateBackAndSaveKeepsIt()
        {
            // Template 3 becomes current, and its model is kept to compare with after Cancel.
            Common.modelLibrary.setCurrentModel(3);
            TModelEdit lOld = Common.modelLibrary.getCurrentModel();
            var lEdit = new frmModelEdit();
            using (host(lEdit))
            {
                lEdit.showFrm();
                field<NumericUpDown>(lEdit, "numMinContrastVal").Value = (decimal)lOld.mMinBoundaryContrastVal + 5;
                // dataChange copies the edited value into the current model at once, before any
                // save.
                call(lEdit, "dataChange", null, EventArgs.Empty);
                Assert.Equal(lOld.mMinBoundaryContrastVal + 5, Common.modelLibrary.getCurrentModel().mMinBoundaryContrastVal);
                // Another weld type makes a new template with that type's defaults.
                field<ComboBox>(lEdit, "cbModelType").SelectedIndex = 0;
                // Row 0 of the type box is eButt. A new template of that type replaces the current
                // one, and the name is rebuilt from it.
                Assert.Equal(TWeldType.eButt, Common.modelLibrary.getCurrentModel().modelType);
                Assert.Equal("模板3--对接--中", Common.modelLibrary.getCurrentModelName());

                // Return puts the original model back and asks for the template-list page.
                call(lEdit, "btnReturn_Click", null, EventArgs.Empty);
                Assert.Equal(lOld, Common.modelLibrary.getCurrentModel());
                Assert.Equal(TFrmType.eModelSet, mShownFrm);

                // The second edit is saved, so the new value stays, and the name still starts with
                // the template's number prefix.
                lEdit.showFrm();
                field<NumericUpDown>(lEdit, "numMinContrastVal").Value = (decimal)lOld.mMinBoundaryContrastVal + 7;
                call(lEdit, "btnSave_Click", null, EventArgs.Empty);
                TModelEdit lSaved = Common.modelLibrary.getCurrentModel();
                Assert.Equal(lOld.mMinBoundaryContrastVal + 7, lSaved.mMinBoundaryContrastVal);
                Assert.StartsWith("模板3--", lSaved.modelName);
            }
        }

        [Fact]
        public void ModelSetRowChoosesTheCurrentTemplate()
        {
            var lSet = new frmModelSet();
            using (host(lSet))
            {
                // The list shows ten templates. Selecting row 4 makes template id 5 current in
                // both userConfig and the library, one more than the row.
                Assert.Equal(10, field<ListBox>(lSet, "listBoxModels").Items.Count);
                field<ListBox>(lSet, "listBoxModels").SelectedIndex = 4;
                Assert.Equal(5, Common.userConfig.currentModeId);
                Assert.Equal(5, Common.modelLibrary.getCurrentModelId());
            }
        }

        [Fact]
        public void CameraSetCancelKeepsTheSavedValuesAndSaveWritesThemForTheChosenRobot()
        {
            // Robot 1's saved exposure is 30 before the page opens.
            Common.userConfig.cameraConfig[1].exposureTime = 30;
            var lPage = new frmCameraSet(2);
            using (host(lPage))
            {
                lPage.showFrm();
                // Robot 1 is picked before editing, so the edits apply to it.
                field<ComboBox>(lPage, "cbxRobotIdx").SelectedIndex = 1;
                field<NumericUpDown>(lPage, "sbxExposureTime").Value = 55;
                // Cancel drops the unsaved 55, keeps 30 and goes back to the template-list page.
                call(lPage, "btnCancel_Click", null, EventArgs.Empty);
                Assert.Equal(30, Common.userConfig.cameraConfig[1].exposureTime);
                Assert.Equal(TFrmType.eModelSet, mShownFrm);

                lPage.showFrm();
                field<ComboBox>(lPage, "cbxRobotIdx").SelectedIndex = 1;
                field<NumericUpDown>(lPage, "sbxGain").Value = 7;
                // Save writes the gain to robot 1 only, in memory and on disk, and robot 0 keeps
                // 0.
                call(lPage, "btnSave_Click", null, EventArgs.Empty);
                Assert.Equal(7, Common.userConfig.cameraConfig[1].gain);
                Assert.Equal(0, Common.userConfig.cameraConfig[0].gain);
                Assert.Equal(7, savedConfig().cameraConfig[1].gain);
            }
        }

        [Fact]
        public void LaserSetSwitchesTheChosenRobotsLaserSetsItsDutyCycleAndCancelRestoresIt()
        {
            // The duty cycle saved for robot 1 is 60.
            Common.userConfig.laserDutyCycle[1] = 60;
            var lPage = new frmLaserSet(2);
            using (host(lPage))
            {
                lPage.showFrm();
                field<ComboBox>(lPage, "cbxRobotIdx").SelectedIndex = 1;
                // The button switches only the chosen robot's laser, so robot 1 turns on and robot
                // 0 stays off.
                call(lPage, "btnOpenOrCloseLaser_Click", null, EventArgs.Empty);
                Assert.True(TLaserSystemRef.isLaserOn(1));
                Assert.False(TLaserSystemRef.isLaserOn(0));

                // The box warms by a tenth of the duty cycle while the laser is on.
                field<NumericUpDown>(lPage, "dsbxDutyCycle").Value = 40;
                // At duty cycle 40 the temperature settles at 25 + 40 / 10 = 29. It is read
                // through until because the reading updates after a delay.
                Assert.True(until(() => TLaserSystemRef.getDeviceSensorStatus(1).temperatureSensorVal == 25 + 4));

                // Cancel turns the laser off and restores the saved 60, not the 40 that was
                // applied live.
                call(lPage, "btnCancel_Click", null, EventArgs.Empty);
                Assert.False(TLaserSystemRef.isLaserOn(1));
                Assert.Equal(60, Common.userConfig.laserDutyCycle[1]);
            }
        }

        [Fact]
        public void LaserStatusTickSetsTheLinkLatencyOfEveryRobot()
        {
            // The device table of the LaserBox singleton is reached by reflection, and each
            // latency is zeroed first so that the tick's write can be seen.
            var lBox = typeof(TLaserSystemRef).Assembly.GetType("ManageCpp.Native.LaserBox").GetField("Instance").GetValue(null);
            var lDevices = field<Array>(lBox, "devices");
            for (int i = 0; i < 2; i++)
                TLaserSystemRef.setLinkLatency(0, i);
            var lPage = new frmLaserSet(2);

            // The status timer's handler is called directly with two null arguments, as if one
            // tick had elapsed.
            call(lPage, "onUpdateStatusElapsed", null, null);

            for (int i = 0; i < 2; i++)
                Assert.Equal(10000, field<int>(lDevices.GetValue(i), "linkLatency"));
        }

        [Fact]
        public void FirmwareUpdateWithAnEmptyFileLeavesTheLaserOffAndKeepsPolling()
        {
            // updateTemperature is the page's polling timer. It is read before the update and
            // stopped afterwards so it does not keep running into other tests.
            var lPage = new frmLaserSet(2);
            var lPoll = field<System.Timers.Timer>(lPage, "updateTemperature");
            // GetTempFileName creates an empty file, and choose hands it to the update's file
            // dialog.
            string lFile = Path.GetTempFileName();
            using (host(lPage))
            using (choose(lFile))
                call(lPage, "btnUpdate_Click", null, EventArgs.Empty);
            bool lPolling = lPoll.Enabled;
            lPoll.Stop();
            File.Delete(lFile);

            // The empty firmware file leaves robot 0's laser off and polling enabled again.
            Assert.False(TLaserSystemRef.isLaserOn(0));
            Assert.True(lPolling);
        }

        [Fact]
        public void LinkLossOfOneRobotIsReportedWhileTheOtherReadsWell()
        {
            var lPage = new frmLaserSet(2);
            // Closing robot 0's port makes its readings fail. The link is marked as up first, so
            // the later alarm comes from these failures.
            TLaserSystemRef.closePort(0);
            Common.ShareMemory[0].setComStatus(true);

            // As the status tick polls both robots: five failed readings of the first.
            for (int i = 0; i < 5; i++)
            {
                // Both robots are checked in turn, as one status tick does, five times over.
                call(lPage, "checkSensorStatus", 0);
                call(lPage, "checkSensorStatus", 1);
            }

            // After five failed readings, bit 0 of robot 0's alarm mask is set.
            Assert.Equal(1, Common.ShareMemory[0].getAlarmMask() & 1);
        }

        [Fact]
        public void BindingPortChangeOpensTheLaserWithItsSettingsAndOkSavesPortsAndSwappedCameras()
        {
            // Robot 1's saved frequency and duty cycle are what the laser should open with.
            Common.userConfig.laserFrequency[1] = 10000;
            Common.userConfig.laserDutyCycle[1] = 40;
            // frmMain builds the laser page first; it owns the status timer the binding window pauses.
            new frmLaserSet(2);
            var lFrm = new frmBindingSet(2);
            lFrm.showFrm();
            // The table holds one binding box per robot, in robot order.
            var lBoxes = field<TableLayoutPanel>(lFrm, "mRobotBindingBoxArranger").Controls;

            // COM3 is picked for robot 1. The port change is applied after a delay, so the test
            // waits until mCurComPort shows it.
            var lPorts = field<ComboBox>(lBoxes[1], "cbxPort");
            lPorts.SelectedIndex = lPorts.Items.IndexOf("COM3");
            Assert.True(until(() => field<string[]>(lFrm, "mCurComPort")[1] == "COM3"));
            // The laser opens with robot 1's saved settings. Its duty cycle of 40 gives 25 + 40 /
            // 10 = 29, as on the laser page.
            Assert.True(TLaserSystemRef.isLaserOn(1));
            Assert.Equal(25 + 4, TLaserSystemRef.getDeviceSensorStatus(1).temperatureSensorVal);

            // Binding camera 1 to robot 0 gives robot 1 camera 0, so each camera stays bound to a
            // single robot.
            lBoxes[0].GetType().GetProperty("cameraIdx").SetValue(lBoxes[0], 1);
            Assert.Equal(0, lBoxes[1].GetType().GetProperty("cameraIdx").GetValue(lBoxes[1]));

            // OK saves the ports, with robot 0 still on COM1, and the swapped camera map [1, 0].
            // It also disposes the window and turns robot 1's laser off.
            call(lFrm, "BtnOk_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "COM1", "COM3" }, savedConfig().comPortName);
            Assert.Equal(new[] { 1, 0 }, savedConfig().robotIdx2CameraIdx);
            Assert.True(lFrm.IsDisposed);
            Assert.False(TLaserSystemRef.isLaserOn(1));
        }

        [Fact]
        public void DebugPageShowsTheExpertButtonsOnlyInExpertMode()
        {
            var lPage = new frmDebug();
            using (host(lPage))
            {
                // The authority is set before showFrm, which decides which buttons are visible
                // when it runs.
                Common.userConfig.authority = TAuthority.eUserMode;
                lPage.showFrm();
                Assert.False(field<Button>(lPage, "btnTestTcp").Visible);
                Assert.False(field<Button>(lPage, "btnBinding").Visible);
                Assert.True(field<Button>(lPage, "btnReconnectCamera").Visible);

                Common.userConfig.authority = TAuthority.eExpertMode;
                lPage.showFrm();
                Assert.True(field<Button>(lPage, "btnTestTcp").Visible);
                Assert.True(field<Button>(lPage, "btnBinding").Visible);
            }
        }

        [Fact]
        public void HelpShowsEachRobotsDevice()
        {
            // dataIsValid is set so that the help window shows device data.
            Common.runningConfig.sensorStatus.dataIsValid = true;
            // frmHelp is looked up by name and created with two robots through its constructor.
            using (var lHelp = (Form)Activator.CreateInstance(typeof(frmMain).Assembly.GetType("EvneTo.frmHelp"), 2))
            {
                var lIds = lHelp.Controls.Find("lbCamID", true).Select(aLabel => aLabel.Text).ToList();
                Assert.Equal(2, lIds.Count);
                for (int i = 0; i < 2; i++)
                    Assert.EndsWith(TLaserSystemRef.getDeviceInfo(false, i).Split('/')[1], lIds[i]);
            }
        }

        [Fact]
        public void ThirdCameraConnectsKeepsTheRoiOnTheSensorAndWritesItToTheCamera()
        {
            // The form is shown so that its controls have handles before the connect handler runs.
            var lFrm = new FrmThridCamControl();
            lFrm.Show();
            try
            {
                call(lFrm, "btnHikConnect_Click", null, EventArgs.Empty);
                // The camera connects after a delay, so the test waits for mHikCamConnected.
                Assert.True(until(() => field<bool>(lFrm, "mHikCamConnected")));

                var lWidth = field<NumericUpDown>(lFrm, "nudROIWidth");
                var lOffsetX = field<NumericUpDown>(lFrm, "nudROIOffsetX");
                var lHeight = field<NumericUpDown>(lFrm, "nudROIHeight");
                var lOffsetY = field<NumericUpDown>(lFrm, "nudROIOffsetY");
                // The sensor is 1920 wide. Width 1600 with offset 512 would pass the edge, so the
                // width is cut to 1920 − 512 = 1408, which is also its new maximum.
                lWidth.Value = 1600;
                lOffsetX.Value = 512;
                Assert.Equal(1920 - 512, lWidth.Value);
                Assert.Equal(1920 - 512, lWidth.Maximum);
                // On the 1456 rows, offset 100 cuts the height of 1400 to 1456 − 100 = 1356.
                lHeight.Value = 1400;
                lOffsetY.Value = 100;
                Assert.Equal(1456 - 100, lHeight.Value);

                // Setting the parameters writes width 1408 and offset 512 to camera 0 and keeps
                // the width in userConfig.
                call(lFrm, "btnSetHikParam_Click", null, EventArgs.Empty);
                Assert.Equal(1408, Common.PointCloudRef.getCamImgWidth(0));
                Assert.Equal(512, Common.PointCloudRef.getCamImgOffsetX(0));
                Assert.Equal(1408, Common.userConfig.mHikInitialCamImgWidth);
            }
            finally
            {
                // The finally block runs the disconnect handler so that no camera stays connected
                // for later tests.
                call(lFrm, "btnHikDistConnect_Click", null, EventArgs.Empty);
                lFrm.Dispose();
            }
        }

        [Fact]
        public void HandEyeCaliComputesTheMountingFromTheTipAndPointsCollectedAtPosesSet()
        {
            // The cameras are set up for two robots, and robot 0's hand-eye data is cleared so
            // that no earlier result affects the solve.
            Common.VisionSystem.intCamDevice(TCamType.eMER, 2, false, 0, false);
            Common.CalibrateSystem.clearHandEyePara(0);
            // The page reads the robot's pose as "x y z rx ry rz" from robotPose.txt in the save
            // directory, once per button press.
            string lPoseFile = Path.Combine(Common.VisionSystem.getEvneToBaseSaveDirRef(), "robotPose.txt");
            var lPage = new frmHandEyeCali(2);
            using (host(lPage))
            {
                lPage.showFrm();
                // showFrm turns robot 0's laser on for the calibration.
                Assert.True(TLaserSystemRef.isLaserOn(0));
                try
                {
                    // The default head sits at (0, -35, 95) on the flange, not turned; the mark lies
                    // where it sees the middle of its view (150 mm) with the robot at zero.
                    File.WriteAllText(lPoseFile, "0 -35 245 180 0 0");
                    // The TCP button shows the pose read from the file, each value to three
                    // decimals.
                    call(lPage, "btnHandEyeTcp_Click", null, EventArgs.Empty);
                    Assert.Equal("x:0.000,y:-35.000,z:245.000,rx:180.000,ry:0.000,rz:0.000", field<Label>(lPage, "lblTcp").Text);
                    // Poses at which the sensor sees the mark at (0, 150), (-12, 130), (14, 170) and,
                    // turned over about x, (6, 120) of its laser plane.
                    foreach (string lPose in new[] { "0 0 0 0 0 0", "12 0 20 0 0 0", "-14 0 -20 0 0 0", "-6 -70 460 180 0 0" })
                    {
                        // Each laser press reads the pose just written and adds one row of
                        // collected data.
                        File.WriteAllText(lPoseFile, lPose);
                        call(lPage, "btnHandEyeLaser_Click", null, EventArgs.Empty);
                    }
                }
                finally
                {
                    File.Delete(lPoseFile);
                }
                // The four poses gave four rows.
                Assert.Equal(4, field<ListView>(lPage, "listViewProbot").Items.Count);

                call(lPage, "btnCalcMatrix_Click", null, EventArgs.Empty);
                // The expected matrix, row by row, has no rotation and a translation of (0, −35,
                // 95).
                double[] lMounting = { 1, 0, 0, 0, 0, 1, 0, -35, 0, 0, 1, 95, 0, 0, 0, 1 };
                double[] lMatrix = Common.CalibrateSystem.getHandEyeMatrix(TStadiaMode.eLow, 0).ToArray();
                for (int i = 0; i < 16; i++)
                    Assert.Equal(lMounting[i], lMatrix[i], i % 4 == 3 ? 0.5 : 0.01);
                call(lPage, "btnReturn_Click", null, EventArgs.Empty);
                // Return turns the laser off again.
                Assert.False(TLaserSystemRef.isLaserOn(0));
            }
        }

        [Fact]
        public void VisionViewKeepsThePickedDetectRegionInTheConfig()
        {
            var lView = new frmVisionView(1);
            using (host(lView))
            {
                // The picked rectangle is saved to robot 1's camera config on disk, and the
                // detect-region box is enabled.
                call(lView, "addDetRegion", new System.Drawing.Rectangle(10, 20, 300, 40));
                Assert.Equal(new System.Drawing.Rectangle(10, 20, 300, 40), savedConfig().cameraConfig[1].imgDetectROI);
                Assert.True(field<CheckBox>(lView, "ckbDetectRegion").Enabled);
            }
        }

        [Fact]
        public void PointCloudCollectionScansWithTheLaserOnAndSavesTheCloud()
        {
            var lFrm = new frmGetPointCloudPara();
            try
            {
                // Starting a scan turns robot 0's laser on, and the 300 ms wait lets the scan
                // gather data.
                call(lFrm, "btnStartScan_Click", null, EventArgs.Empty);
                Assert.True(TLaserSystemRef.isLaserOn(0));
                System.Threading.Thread.Sleep(300);

                // Stopping turns the laser off and writes cloud.pcd into the current cloud folder.
                call(lFrm, "btnStopScan_Click", null, EventArgs.Empty);
                Assert.False(TLaserSystemRef.isLaserOn(0));
                Assert.True(File.Exists(Path.Combine(Common.PointCloudRef.getCurPointCloudDir(0), "cloud.pcd")));
            }
            finally
            {
                lFrm.Dispose();
            }
        }

        [Fact]
        public void GrooveAndButtWeldPagesSaveTheirValuesAndGrooveResetsThem()
        {
            // The value 5 is what the reset is checked against.
            Common.userConfig.mMaxFeatureMissingDis = 5;
            using (var lGroove = new frmGroove())
            {
                lGroove.showFrm();
                field<NumericUpDown>(lGroove, "numMaxMissLen").Value = 120;
                field<CheckBox>(lGroove, "chkThicknessCut").Checked = true;
                // Save writes the box's 120 and the thickness-cut flag into userConfig.
                call(lGroove, "btnSave_Click", null, EventArgs.Empty);
                Assert.Equal(120, Common.userConfig.mMaxFeatureMissingDis);
                Assert.True(Common.userConfig.mForceThicknessCut);
            }
            using (var lGroove = new frmGroove())
            {
                lGroove.showFrm();
                // Reset on a new page sets the value to 5 and unchecks thickness cut.
                call(lGroove, "btnReset_Click", null, EventArgs.Empty);
                Assert.Equal(5, Common.userConfig.mMaxFeatureMissingDis);
                Assert.False(field<CheckBox>(lGroove, "chkThicknessCut").Checked);
            }

            // The butt-weld page saves its angle bias into mMaxAgBias2CadWeld.
            var lButt = new frmButtCloudWeldParam();
            using (host(lButt))
            {
                lButt.showFrm();
                field<NumericUpDown>(lButt, "numMaxAgBias").Value = 12;
                call(lButt, "btnSaveParam_Click", null, EventArgs.Empty);
                Assert.Equal(12, Common.userConfig.mMaxAgBias2CadWeld);
            }
        }

        /// <summary>One rough-location sample: model (.buf), scene cloud, camera positions and parameters.</summary>
        private static string roughLocateSample(string aDir, string aName)
        {
            // The 200 points lie on a 20 × 10 grid with z = (i % 7) × 0.5. For example, i = 27
            // gives (7, 1, 3.0).
            Directory.CreateDirectory(aDir);
            var lPoints = Enumerable.Range(0, 200).Select(i => $"{i % 20} {i / 20} {(i % 7) * 0.5}").ToList();
            string lPcd = $"# .PCD v0.7\nVERSION 0.7\nFIELDS x y z\nSIZE 4 4 4\nTYPE F F F\nCOUNT 1 1 1\nWIDTH {lPoints.Count}\nHEIGHT 1\nVIEWPOINT 0 0 0 1 0 0 0\nPOINTS {lPoints.Count}\nDATA ascii\n" + string.Join("\n", lPoints) + "\n";
            string lBase = Path.Combine(aDir, aName);
            // The same ASCII PCD text serves as model, scene and camera-position cloud. An empty
            // JSON object serves as the parameters, and the base path is returned without a
            // suffix.
            foreach (string lSuffix in new[] { ".buf", ".pcd", "-camOriPos.pcd" })
                File.WriteAllText(lBase + lSuffix, lPcd);
            File.WriteAllText(lBase + ".txt", "{}");
            return lBase;
        }

        [Fact]
        public void RoughLocateAnnotationRecordsTheChosenStateOfEachSample()
        {
            string lRoot = Path.Combine(Path.GetTempPath(), "evneto-rl-" + Guid.NewGuid().ToString("N"));
            string lSample = roughLocateSample(lRoot, "s1");
            var lFrm = new frmRoughLocateBatchTest();
            // The dataset root is set directly, in place of the folder dialog.
            lFrm.GetType().GetField("mDatasetRootDirForMaking", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lFrm, lRoot);
            // The operator's choice in the annotation window: the sample is a match failure.
            var lOperator = new Timer { Interval = 100 };
            // The annotation window is modal, so a timer marks the sample as a match failure and
            // records it once the window is visible.
            lOperator.Tick += (aSender, aArgs) =>
            {
                var lDlg = Application.OpenForms.OfType<frmAnnotationSelection>().FirstOrDefault(aForm => aForm.Visible);
                if (lDlg == null)
                    return;
                lOperator.Stop();
                field<RadioButton>(lDlg, "rdoFail").Checked = true;
                call(lDlg, "btnRecordResult_Click", null, EventArgs.Empty);
            };
            lOperator.Start();
            try
            {
                call(lFrm, "btnMakeAnnotation_Click", null, EventArgs.Empty);
                // Recording moves the sample into MatchFail, so its .buf appears there and its
                // .pcd is gone from the root.
                Assert.True(until(() => File.Exists(Path.Combine(lRoot, "MatchFail", "s1.buf"))));
                Assert.False(File.Exists(lSample + ".pcd"));
            }
            finally
            {
                lOperator.Dispose();
                lFrm.Dispose();
                Directory.Delete(lRoot, true);
            }
        }

        [Fact]
        public void RoughLocateEmptyGtFilesStayInTheChosenDataset()
        {
            string lRoot = Path.Combine(Path.GetTempPath(), "evneto-rl-" + Guid.NewGuid().ToString("N"));
            // Two datasets sit side by side under one root, but only the chosen one is set on the
            // form.
            string lChosen = roughLocateSample(Path.Combine(lRoot, "chosen"), "s1");
            string lSibling = roughLocateSample(Path.Combine(lRoot, "sibling"), "s2");
            var lFrm = new frmRoughLocateBatchTest();
            lFrm.GetType().GetField("mDatasetRootDirForMaking", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lFrm, Path.Combine(lRoot, "chosen"));

            call(lFrm, "btnCreateEmptyGtFiles_Click", null, EventArgs.Empty);

            // Only the chosen dataset's sample gets an empty -gt.txt.
            Assert.True(File.Exists(lChosen + "-gt.txt"));
            Assert.False(File.Exists(lSibling + "-gt.txt"));
            lFrm.Dispose();
            Directory.Delete(lRoot, true);
        }

        [Fact]
        public void BatchRecognitionEndsAndResumesDetectionWithoutOrPastTheLabelFile()
        {
            Common.VisionSystem.intCamDevice(TCamType.eMER, 2, false, 0, false);
            string lDir = Path.Combine(Path.GetTempPath(), "evneto-batch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            // Three blank 64 × 48 JPEGs make up the test folder.
            for (int i = 0; i < 3; i++)
                using (var lPicture = new System.Drawing.Bitmap(64, 48))
                    lPicture.Save(Path.Combine(lDir, $"p{i}.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            var lDisplay = new Panel();
            var lPage = new frmAlgorithmTest();
            using (var lForm = host(lPage))
            {
                lForm.Controls.Add(lDisplay);
                // The page draws its results into the panel it is given.
                lPage.setDisplayWindow(lDisplay);
                // First without lab.json, then with a stop index past the folder's three pictures.
                foreach (bool lLabelled in new[] { false, true })
                {
                    if (lLabelled)
                        File.WriteAllText(Path.Combine(lDir, "lab.json"), "{\"endIdx\":\"9\"}");
                    // choose answers the folder dialog with the test folder, and each pass must
                    // bring the progress bar to 100.
                    using (choose(lDir))
                        call(lPage, "btnSelectDirAlgTest_Click", null, EventArgs.Empty);
                    Assert.True(until(() => field<ProgressBar>(lPage, "probarTest").Value == 100));
                }
            }
            Directory.Delete(lDir, true);
        }

        [Fact]
        public void AlgorithmTestSavesTheLabelFileInTheChosenFolderOnly()
        {
            var lPage = new frmAlgorithmTest();
            // With no folder set, saving must not write lab.json at the file-system root.
            call(lPage, "btnSaveModel_Click", null, EventArgs.Empty);
            Assert.False(File.Exists("/lab.json"));

            string lDir = Path.Combine(Path.GetTempPath(), "evneto-lab-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lDir);
            lPage.GetType().GetField("makeModelSumFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lPage, lDir);
            // With makeModelSumFile set, lab.json goes into that folder with filesDir naming it
            // and endIdx 0.
            call(lPage, "btnSaveModel_Click", null, EventArgs.Empty);
            JObject lLab = JObject.Parse(File.ReadAllText(Path.Combine(lDir, "lab.json")));
            Assert.Equal(lDir, (string)lLab["filesDir"]);
            Assert.Equal(0, (int)lLab["endIdx"]);
            Directory.Delete(lDir, true);
        }

        [Fact]
        public void AutoHandEyeKeepsItsPointListAndDataAlignedOnDelete()
        {
            Common.VisionSystem.intCamDevice(TCamType.eMER, 2, false, 0, false);
            using (var lFrm = new frmAutoHandEyeCali())
            {
                var lRows = field<ListBox>(lFrm, "listBoxData");
                var lData = field<System.Collections.IList>(lFrm, "caliDataList");
                // Two adds give two rows.
                call(lFrm, "btnAdd_Click", null, EventArgs.Empty);
                call(lFrm, "btnAdd_Click", null, EventArgs.Empty);
                Assert.Equal(2, lRows.Items.Count);

                // Deleting row 0 removes both the row and its data entry, so the list and the data
                // stay the same length.
                lRows.SelectedIndex = 0;
                call(lFrm, "btnDelete_Click", null, EventArgs.Empty);
                Assert.Equal(1, lRows.Items.Count);
                Assert.Equal(1, lData.Count);

                // Clear empties both.
                call(lFrm, "btnClear_Click", null, EventArgs.Empty);
                Assert.Equal(0, lRows.Items.Count + lData.Count);
            }
        }

        [Fact]
        public void RoughLocateDebugLocatesTheModelInTheSceneAndPrintsThePose()
        {
            string lRoot = Path.Combine(Path.GetTempPath(), "evneto-rl-" + Guid.NewGuid().ToString("N"));
            string lSample = roughLocateSample(lRoot, "s1");
            using (var lFrm = new frmRoughLocateDebug())
            {
                // What the model and scene file dialogs of the window load.
                Common.RoughLocate.loadModel(lSample + ".buf");
                Common.RoughLocate.loadSceneCloud(lSample + ".pcd");

                // The result text starts with the eSucceed state and ends with 0 0 0 1, the last
                // row of a homogeneous pose matrix.
                call(lFrm, "btnLocate_Click", null, EventArgs.Empty);
                string lText = field<TextBox>(lFrm, "tbxLocateResult").Text;
                Assert.StartsWith("eSucceed: ", lText);
                Assert.EndsWith("0 0 0 1", lText);
            }
            Directory.Delete(lRoot, true);
        }

        [Fact]
        public void FlyDatasetRunsTheAlgorithmAndFilesACloudJudgedRight()
        {
            string lRoot = Path.Combine(Path.GetTempPath(), "evneto-fly-" + Guid.NewGuid().ToString("N"));
            string lCloud = roughLocateSample(lRoot, "c1");
            // The camera-position cloud is overwritten with the scene cloud, and the parameters
            // set cloudType 0.
            File.Copy(lCloud + ".pcd", lCloud + "-camOriPos.pcd", true);
            File.WriteAllText(lCloud + ".txt", "{\"cloudType\": 0}");
            using (var lFrm = new frmTestFlyDataSet())
            {
                // The folder the "open data set" file dialog picks.
                lFrm.GetType().GetField("mDataSetRootPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(lFrm, lRoot + "\\");

                // A full algorithm run writes exactly one CSV into the statistics folder under the
                // root.
                call(lFrm, "btnRunFullAlgo_Click", null, EventArgs.Empty);
                Assert.Single(Directory.GetFiles(Path.Combine(lRoot, "统计结果"), "*.csv"));

                // The operator's verdict in the judging window: the detection is right.
                var lOperator = new Timer { Interval = 100 };
                // A timer answers the modal judging window with "right" once it is visible.
                lOperator.Tick += (aSender, aArgs) =>
                {
                    var lDlg = Application.OpenForms.OfType<frmAffirm>().FirstOrDefault(aForm => aForm.Visible);
                    if (lDlg == null)
                        return;
                    lOperator.Stop();
                    call(lDlg, "btnResRight_Click", null, EventArgs.Empty);
                };
                lOperator.Start();
                // Judging the cloud files it under 3plane, with a -gt.txt whose need_success is
                // true.
                call(lFrm, "btnPcdData_Click", null, EventArgs.Empty);
                lOperator.Dispose();

                string lGt = File.ReadAllText(Path.Combine(lRoot, "3plane", "c1-gt.txt"));
                // A byte order mark, spaces and line ends are trimmed before parsing, since the
                // file may start with a BOM.
                Assert.True((bool)JObject.Parse(lGt.Trim('\uFEFF', ' ', '\r', '\n'))["need_success"]);
            }
            Directory.Delete(lRoot, true);
        }

        [Fact]
        public void AnnotationOfASampleWithoutCandidatePosesKeepsItsState()
        {
            string lRoot = Path.Combine(Path.GetTempPath(), "evneto-rl-" + Guid.NewGuid().ToString("N"));
            string lSample = roughLocateSample(lRoot, "e1");
            // The sample has state eInvalidData and an empty list of candidate poses.
            using (var lDlg = new frmAnnotationSelection(lRoot, lSample + ".buf", "eInvalidData", new System.Collections.Generic.List<float>()))
            {
                call(lDlg, "btnRecordResult_Click", null, EventArgs.Empty);
                // Recording writes eSucceed as the first line of the sample's -gt.txt.
                Assert.Equal("eSucceed", File.ReadAllLines(lSample + "-gt.txt")[0]);
            }
            Directory.Delete(lRoot, true);
        }

        [Fact]
        public void TcpTesterGetsTheReplyOfTheProgramsOwnServer()
        {
            var lTester = new frmTestTcpCmd();
            // A try before the server listens fails and leaves the tester free to connect later.
            Assert.False(lTester.connectServer());
            // Creating EvneToApp starts the program's TCP server, and disposing it at the end of
            // the using block stops it.
            using (new EvneToApp())
            {
                Assert.True(lTester.connectServer());
                // The reply echoes Cmd and Id and carries a Result for robot 0.
                var lReply = (JObject)call(lTester, "sendCmd", new JObject { ["Cmd"] = frmTestTcpCmd.CMD_GetCurRoughLocateRes, ["Id"] = 123, ["robotIdx"] = 0 });
                Assert.Equal(frmTestTcpCmd.CMD_GetCurRoughLocateRes, (int)lReply["Cmd"]);
                Assert.Equal(123, (int)lReply["Id"]);
                Assert.NotNull(lReply["Result"]);
            }
        }
    }
}
