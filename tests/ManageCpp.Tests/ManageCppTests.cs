/*
 * Unit-tests ManageCpp's plain value types without any device or window. TShareMMStatus holds
 * per-instance status bits read back through getLaserState and getAlarmMask. TModelLibrary stores
 * edits under chosen ids and hands out the current one. The parameter reference classes have
 * several reset methods, each restoring a different subset of fields. Matrix4D.dotPt applies a
 * row-built 4×4 matrix to a homogeneous point.
 */
using ManageCpp;
using Xunit;

namespace ManageCpp.Tests
{
    public class ShareMMStatusTests
    {
        [Fact]
        public void EachRobotKeepsItsOwnLaserAndStadiaBits()
        {
            var robot1 = new TShareMMStatus();
            var robot2 = new TShareMMStatus();

            // The laser is worth 1, the high range 4 and the low range 2, as the two expected
            // states show.
            robot1.setLaserDeviceStatus(true);
            robot1.setStadiaMode(TStadiaMode.ms_high);
            robot2.setStadiaMode(TStadiaMode.LowStadia);

            Assert.Equal(1 | 4, robot1.getLaserState());
            // Each instance keeps its own bits: robot2 only has its range bit and not robot1's
            // laser.
            Assert.Equal(2, robot2.getLaserState());

            // Switching range keeps the laser bit and clears the other range bit.
            robot1.setStadiaMode(TStadiaMode.eLow);
            Assert.Equal(1 | 2, robot1.getLaserState());
            robot1.setStadiaMode(TStadiaMode.eFullField);
            // Full-field sets no range bit, so only the laser bit 1 is left.
            Assert.Equal(1, robot1.getLaserState());
        }

        [Fact]
        public void CameraLinksExcludeEachOtherAndAlarmsFollowHealth()
        {
            var status = new TShareMMStatus();

            status.setSSZNCamStatus(true);
            status.setHikCamStatus(true);
            // Two cameras were switched on, yet only the single value 64 is expected, so the
            // second link replaces the first.
            Assert.Equal(64, status.getLaserState());

            status.setComStatus(false);
            status.setCameraStatus(false);
            status.setHandEyeCaliMatStatu(false);
            // Three unhealthy statuses give the alarm mask 1 | 4 | 8; bringing the camera back
            // removes 4 alone.
            Assert.Equal(1 | 4 | 8, status.getAlarmMask());
            status.setCameraStatus(true);
            Assert.Equal(1 | 8, status.getAlarmMask());
        }
    }

    public class ModelLibraryTests
    {
        [Fact]
        public void SwitchingTheCurrentModelHandsOutThatModel()
        {
            var library = new TModelLibrary();
            TModelEdit lap = library.generateNewModelEdit(TWeldType.overlap, TWeldPosType.eWeldPosTop);
            TModelEdit butt = library.generateNewModelEdit(TWeldType.eButt, TWeldPosType.ePosCenter);
            // Each edit is stored under the id passed here, and setCurrentModel selects by that
            // id.
            library.modifyAModel(lap, 2);
            library.modifyAModel(butt, 3);

            library.setCurrentModel(3);
            Assert.Equal(3, library.getCurrentModelId());
            Assert.Equal(TWeldType.eButt, library.getCurrentModel().modelType);
            Assert.Equal(butt.modelName, library.getCurrentModelName());

            library.setCurrentModel(2);
            Assert.Equal(TWeldType.eLab, library.getCurrentModel().modelType);
            Assert.Equal(TWeldPosType.ePosUp, library.getCurrentModel().modelPos);
        }
    }

    public class ParamDefaultsTests
    {
        [Fact]
        public void ThreePlaneResetsRestoreWhatEachResetOwns()
        {
            var p = new T3PlaneParamRef();
            p.mIsLocalRegistrationOn = true;
            p.mIsCadBufDataOn = true;
            p.mVoxelLeaf = 5;
            p.mCoarseError_dis_3plane = 1;
            p.mPlaneDistance_3plane = 2;

            // The special reset restores the two 3-plane distances but leaves the voxel leaf and
            // the CAD buffer switch as they were set.
            p.resetSpecialParaToDefault();
            Assert.Equal(50f, p.mCoarseError_dis_3plane);
            Assert.Equal(30f, p.mPlaneDistance_3plane);
            Assert.Equal(5f, p.mVoxelLeaf);
            Assert.True(p.mIsCadBufDataOn);

            // The full reset also restores the fields the special reset left alone, including the
            // switches.
            p.resetAllParaToDefault();
            Assert.Equal(1f, p.mVoxelLeaf);
            Assert.False(p.mIsLocalRegistrationOn);
            Assert.False(p.mIsCadBufDataOn);
            Assert.True(p.mIsModelAnalyseOn);
        }

        [Fact]
        public void StepPlaneFullResetAlsoRestoresTheKeySwitches()
        {
            var p = new TStepPlaneParamRef();
            p.mIsModelAnalyseOn = false;
            p.mCoarseError_dis_step = 7;
            p.mRemoveGroundOffset = 3;

            // For the step-plane class, the full reset brings back mIsModelAnalyseOn together with
            // the numeric defaults.
            p.resetAllParaToDefault();
            Assert.True(p.mIsModelAnalyseOn);
            Assert.Equal(30f, p.mCoarseError_dis_step);
            Assert.Equal(0f, p.mRemoveGroundOffset);
        }

        [Fact]
        public void GeneralAndRegistResetsKeepWhatTheyDoNotOwn()
        {
            var general = new TGeneralParamRef { mPopWindowsMode = 2, mIsCadBufDataOn = false };
            // The key-bool reset restores the boolean switch only, so the pop-up mode of 2
            // survives.
            general.resetKeyBoolParaToDefault();
            Assert.True(general.mIsCadBufDataOn);
            Assert.Equal(2, general.mPopWindowsMode);

            var regist = new TRegistDetectParamRef { mResScore = 0.9f, mCloudType = TCloudType.clt_regist, mLocalMeshFilePath = "m.pcd" };
            // The algorithm reset restores the score and the cloud type but keeps the mesh file
            // path.
            regist.resetAllAlgoParaToDefault();
            Assert.Equal(0.5f, regist.mResScore);
            Assert.Equal(TCloudType.eRegistDetect, regist.mCloudType);
            Assert.Equal("m.pcd", regist.mLocalMeshFilePath);
        }
    }

    public class MatrixTests
    {
        [Fact]
        public void DotPtAppliesTheTranslationOfAHomogeneousPoint()
        {
            var m = new Matrix4D(new Point4D(1, 0, 0, 5), new Point4D(0, 1, 0, -2), new Point4D(0, 0, 1, 3), new Point4D(0, 0, 0, 1));
            Point4D p;
            p.x = 2; p.y = 3; p.z = 4; p.d = 1;

            // With the translation in the fourth column, (2, 3, 4, 1) becomes (2+5, 3-2, 4+3, 1) =
            // (7, 1, 7, 1).
            Point4D r = Matrix4D.dotPt(m, p);

            Assert.Equal(new[] { 7.0, 1.0, 7.0, 1.0 }, new[] { r.x, r.y, r.z, r.d });
            // colD is the fourth column, so its x is the d of the first row passed in.
            Assert.Equal(5.0, m.colD.x);
        }
    }
}
