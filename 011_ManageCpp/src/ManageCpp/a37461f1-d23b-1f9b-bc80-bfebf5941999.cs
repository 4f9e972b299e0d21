/*
 * Keeps a shared device status that several threads can read and write, and forwards calibration
 * requests for one robot at a time. TShareMMStatus packs on/off states into two integer bit masks,
 * laserState and alarmMask. Beside them it holds sensor readings, a camera type, a window handle
 * and a mechanical context. Every accessor locks the instance, so one getter never sees a setter's
 * change half done. TCalibrateSystem holds no state: each method passes its arguments, including
 * the robot index, to Module1 or to the object Module1.Calibration() returns. TWeldModelParaRef is
 * a plain bundle of public weld-model fields.
 */
using ManageCpp;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ManageCpp
{
    public class TShareMMStatus
    {
        /// <summary>
        /// Starts with every bit of both masks clear, the same stadia bits eFullField leaves, and
        /// no camera-connected bit; the mechanical context takes its type's default value.
        /// </summary>
        public TShareMMStatus()
        {
            laserState = 0;
            alarmMask = 0;
            temperature = 0.0;
            humidity = 0.0;
            cameraType = 0;
            TWeldTrackMechanicalContext tweldTrackMechanicalContext = default(TWeldTrackMechanicalContext);
            this.mechanicalContext = tweldTrackMechanicalContext;
        }

        public int getLaserState()
        {
            // Every member locks on this instance itself, so outside code that locks the same
            // object also blocks these calls until it releases it.
            lock (this)
            {
                return this.laserState;
            }
        }

        public int getAlarmMask()
        {
            lock (this)
            {
                return this.alarmMask;
            }
        }

        public int getTemperature()
        {
            lock (this)
            {
                // The cast drops any fraction, but setSensorState only ever stores whole numbers,
                // so a value stored there comes back unchanged.
                return (int)this.temperature;
            }
        }

        public int getHumidity()
        {
            lock (this)
            {
                return (int)this.humidity;
            }
        }

        public int getCameraType()
        {
            lock (this)
            {
                return this.cameraType;
            }
        }

        public long getMainWindowHandle()
        {
            lock (this)
            {
                return (long)this.mainFormHandle;
            }
        }

        public TWeldTrackMechanicalContext getMechanicalContext()
        {
            lock (this)
            {
                return this.mechanicalContext;
            }
        }

        public void setLaserDeviceStatus([MarshalAs(UnmanagedType.U1)] bool aLaserOn)
        {
            lock (this)
            {
                // Bit 0 (value 1) of laserState is the laser flag; masking with 1 or ~1 leaves
                // every other bit as it was.
                bool flag = aLaserOn;
                if (flag)
                {
                    this.laserState = (this.laserState | 1);
                }
                else
                {
                    this.laserState = (this.laserState & ~ 1);
                }
            }
        }

        public void setStadiaMode(TStadiaMode aStadiaMode)
        {
            lock (this)
            {
                // Bits 1, 2 and 3 (values 2, 4 and 8, together 14) hold the stadia mode: full
                // field clears all three, low stadia leaves only bit 1, high stadia leaves only
                // bit 2, and any other mode value is treated like low stadia. Example: laserState
                // 5 (laser on, high stadia) with eLowStadia gives 5 & ~12 = 1, then 1 | 2 = 3.
                switch (aStadiaMode)
                {
                    case TStadiaMode.eFullField:
                        this.laserState = (this.laserState & ~ 14);
                        break;
                    case TStadiaMode.eLowStadia:
                        this.laserState = ((this.laserState & ~ 12) | 2);
                        break;
                    default:
                        if (aStadiaMode == TStadiaMode.eHighStadia)
                        {
                            this.laserState = ((this.laserState & ~ 10) | 4);
                        }
                        else
                        {
                            this.laserState = ((this.laserState & ~ 12) | 2);
                        }
                        break;
                }
            }
        }

        public void setHighStadiaModeCapacity([MarshalAs(UnmanagedType.U1)] bool aCapable)
        {
            lock (this)
            {
                // Bit 4 (value 16) is separate from the mode bits 1 to 3, so changing the
                // capability never changes the current stadia mode.
                bool flag = aCapable;
                if (flag)
                {
                    this.laserState = (this.laserState | 16);
                }
                else
                {
                    this.laserState = (this.laserState & ~ 16);
                }
            }
        }

        public void setSSZNCamStatus([MarshalAs(UnmanagedType.U1)] bool aIsConnected)
        {
            lock (this)
            {
                // Bits 5 (32) and 6 (64) exclude each other: connecting here clears bit 6 first,
                // so laserState 65 becomes (65 & ~64) | 32 = 33. Disconnecting clears only bit 5
                // and leaves bit 6 as it is.
                bool flag = aIsConnected;
                if (flag)
                {
                    this.laserState = ((this.laserState & ~ 64) | 32);
                }
                else
                {
                    this.laserState = (this.laserState & ~ 32);
                }
            }
        }

        public void setHikCamStatus([MarshalAs(UnmanagedType.U1)] bool aIsConnected)
        {
            lock (this)
            {
                // Mirror of setSSZNCamStatus with bits 5 and 6 swapped: laserState 33 becomes (33
                // & ~32) | 64 = 65.
                bool flag = aIsConnected;
                if (flag)
                {
                    this.laserState = ((this.laserState & ~ 32) | 64);
                }
                else
                {
                    this.laserState = (this.laserState & ~ 64);
                }
            }
        }

        /// <summary>
        /// alarmMask bits work the other way round from laserState: a bit is set when its setter
        /// gets false. The bits are 1 for this connection, 2 for the shield, 4 for the camera, 8
        /// for the hand-eye matrix and 16 for the intrinsic matrix, so alarmMask 0 means none of
        /// these was last reported false.
        /// </summary>
        public void setComStatus([MarshalAs(UnmanagedType.U1)] bool aComConnectionStatus)
        {
            lock (this)
            {
                bool flag = aComConnectionStatus;
                if (flag)
                {
                    // A restored connection clears bit 0 only: alarmMask 7 becomes 6, keeping the
                    // shield and camera bits.
                    this.alarmMask = (this.alarmMask & ~ 1);
                }
                else
                {
                    this.alarmMask = (this.alarmMask | 1);
                }
            }
        }

        public void setShieldStatus([MarshalAs(UnmanagedType.U1)] bool aShieldExistStatus)
        {
            lock (this)
            {
                bool flag = aShieldExistStatus;
                if (flag)
                {
                    this.alarmMask = (this.alarmMask & ~ 2);
                }
                else
                {
                    this.alarmMask = (this.alarmMask | 2);
                }
            }
        }

        public void setCameraStatus([MarshalAs(UnmanagedType.U1)] bool aCameraConnectionStatus)
        {
            lock (this)
            {
                bool flag = aCameraConnectionStatus;
                if (flag)
                {
                    this.alarmMask = (this.alarmMask & ~ 4);
                }
                else
                {
                    this.alarmMask = (this.alarmMask | 4);
                }
            }
        }

        /// <summary>
        /// Both values are written under one lock, but getTemperature and getHumidity each lock on
        /// their own, so reading the pair with two calls can mix values from two updates.
        /// </summary>
        public void setSensorState(int aTemperature, int aHumidity)
        {
            lock (this)
            {
                this.temperature = (double)aTemperature;
                this.humidity = (double)aHumidity;
            }
        }

        /// <summary>
        /// Stores the enum's integer value; getCameraType hands it back as a plain int, not as
        /// TCamType.
        /// </summary>
        public void setCameraType(TCamType aCameraType)
        {
            lock (this)
            {
                this.cameraType = (int)aCameraType;
            }
        }

        public void setMechanicalContext(TWeldTrackMechanicalContext aMechanicalContext)
        {
            lock (this)
            {
                this.mechanicalContext = aMechanicalContext;
            }
        }

        public void setHandEyeCaliMatStatu([MarshalAs(UnmanagedType.U1)] bool aIsTrue)
        {
            lock (this)
            {
                bool flag = aIsTrue;
                if (flag)
                {
                    this.alarmMask = (this.alarmMask & ~ 8);
                }
                else
                {
                    this.alarmMask = (this.alarmMask | 8);
                }
            }
        }

        public void setIntrinsicCaliMatStatu([MarshalAs(UnmanagedType.U1)] bool aIsTrue)
        {
            lock (this)
            {
                bool flag = aIsTrue;
                if (flag)
                {
                    this.alarmMask = (this.alarmMask & ~ 16);
                }
                else
                {
                    this.alarmMask = (this.alarmMask | 16);
                }
            }
        }

        public void setMainFormWindow(long aHandle)
        {
            lock (this)
            {
                this.mainFormHandle = (int)aHandle;
            }
        }

        /// <summary>
        /// Bit 0 laser, bits 1 to 3 stadia mode, bit 4 high stadia capability, bits 5 and 6 the
        /// connected camera kind.
        /// </summary>
        private int laserState;

        /// <summary>
        /// Alarm bits, each set while its matching setter was last given false.
        /// </summary>
        private int alarmMask;

        private double temperature;

        private double humidity;

        private int cameraType;

        private int mainFormHandle;

        private TWeldTrackMechanicalContext mechanicalContext;
    }
    /// <summary>
    /// Stateless front for calibration: every call carries the caller's robot index to Module1, so
    /// one instance can serve every robot.
    /// </summary>
    public class TCalibrateSystem : IDisposable
    {
        public TCalibrateSystem()
        {
        }

        public void changeDeviceModel(THandEyeMatrixTypeRef aType, int aRobotIdx) => Module1.Calibration().changeDeviceModel(aType, aRobotIdx);

        public List<double> getHandEyeMatrix(TStadiaMode aStadiaMode, int aRobotIdx) => Module1.Calibration().getHandEyeMatrix(aStadiaMode, aRobotIdx);

        /// <summary>
        /// Takes the seam seen now and the robot pose as one record and writes it out: camera
        /// x, y, z, robot x, y, z, rx, ry, rz, exposure, duty cycle, frequency and three spare
        /// values. All are 0 when the camera sees no seam.
        /// </summary>
        public unsafe void addCalCoordinate(double* aCamX, double* aCamY, double* aCamZ, double* aRobX, double* aRobY, double* aRobZ,
            double* aRobRx, double* aRobRy, double* aRobRz, double* aExposureTime, double* aDutyCycle, double* aFrequency,
            double* aShutter, double* aOtherPara1, double* aOtherPara2, int aRobotIdx) =>
            Module1.addCalCoordinate(aCamX, aCamY, aCamZ, aRobX, aRobY, aRobZ, aRobRx, aRobRy, aRobRz, aExposureTime, aDutyCycle, aFrequency, aShutter, aOtherPara1, aOtherPara2, aRobotIdx);

        /// <summary>
        /// Writes record aIdx out and returns the number of records.
        /// </summary>
        public unsafe int getCalCoordinate(int aIdx, double* aCamX, double* aCamY, double* aCamZ, double* aRobX, double* aRobY, double* aRobZ,
            double* aRobRx, double* aRobRy, double* aRobRz, int aRobotIdx) =>
            Module1.getCalCoordinate(aIdx, aCamX, aCamY, aCamZ, aRobX, aRobY, aRobZ, aRobRx, aRobRy, aRobRz, aRobotIdx);

        public void deleteCalCoordinate(int aIdx, int aRobotIdx) => Module1.Calibration().deleteRecord(aIdx, aRobotIdx);

        public void clearHandEyePara(int aRobotIdx) => Module1.Calibration().clearHandEyePara(aRobotIdx);

        /// <summary>
        /// Both TCP getters hand a pose and the six output pointers to Module1.writePose and differ
        /// only in whether the pose comes from takeTcpCoordinate or savedTcpCoordinate; each
        /// pointer must address a writable double for the whole call.
        /// </summary>
        public unsafe void getTCPCoordinate(double* aX, double* aY, double* aZ, double* aRx, double* aRy, double* aRz, int aFrameTcp, int aRobotIdx) =>
            Module1.writePose(Module1.Calibration().takeTcpCoordinate(aRobotIdx), aX, aY, aZ, aRx, aRy, aRz);

        public unsafe void getSavedTCPCoordinate(double* aX, double* aY, double* aZ, double* aRx, double* aRy, double* aRz, int aRobotIdx) =>
            Module1.writePose(Module1.Calibration().savedTcpCoordinate(aRobotIdx), aX, aY, aZ, aRx, aRy, aRz);

        public void setCompenDisToTCPCoordinate(int weldSeamIdx, int aRobotIdx) => Module1.Calibration().setCompensation(weldSeamIdx, aRobotIdx);

        /// <summary>
        /// UnmanagedType.U1 marshals the result as a one-byte boolean for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool calculateHandEyeMatrix(int aRobotIdx, float aMaxError) => Module1.Calibration().calculateHandEyeMatrix(aRobotIdx, aMaxError);

        /// <summary>
        /// Empty hook; a subclass overrides it to release its own resources when disposing is true.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Runs the hook with true, then GC.SuppressFinalize, so a finalizer added by a subclass
        /// does not run the cleanup a second time.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/// <summary>
/// Public fields with no checks; only the two paths get values in the constructor, and every other
/// field keeps its type default until a caller sets it.
/// </summary>
public class TWeldModelParaRef : IDisposable
{
    public TWeldModelParaRef()
    {
        // Empty strings rather than null, so reading the paths before a caller sets them yields ""
        // and not a null reference.
        localMeshFilePath = "";
        cadBufFilePath = "";
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public TCloudType cloudType;

    public int scanType;

    public int holeType;

    public int lineCnt;

    public double lineDistance;

    public int linePauseIdx_0;

    public int linePauseIdx_1;

    public Point3D startPos;

    public Point3D startPosReal;

    public Point3D endPos_1;

    public Point3D endPos_2;

    public Point3D endPos_3;

    public Point3D normal_coarsePlane_1;

    public Point3D normal_coarsePlane_2;

    public Point3D normal_coarsePlane_3;

    public Point3D normal_coarsePlane_4;

    public Point4D groundFunc;

    public string localMeshFilePath;

    public string cadBufFilePath;

    public long weldId;

    public Matrix4D modifyMatrix;
}
