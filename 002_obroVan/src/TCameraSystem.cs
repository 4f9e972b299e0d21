/*
 * Lazily creates two shared singletons, a TCameraManager and a TCameraSystemRef, and runs camera
 * open, close and reconnect requests on one background worker. The public request methods only set
 * a shared state field. The worker loop, started by openCamera, polls that field and runs the
 * matching routine against the TCameraSystemRef instance, then returns the state to standby. A
 * close request also ends the worker, so openCamera must be called again before a later close or
 * reconnect is accepted.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Threading.Tasks;
using ManageCpp;
using CyvoZo;
using valreVo;

namespace obroVan
{
    public static class TCameraSystem
    {  
        private static object _cameraOperatorLock = new object();
        private static TCameraManager _cameraOperator = null;
        public static TCameraManager CameraOperator
        {
            get
            {
                // The outer null test skips the lock once the instance exists, and the inner test
                // stops two threads that both saw null from each creating a manager.
                if (_cameraOperator == null)
                {
                    lock (_cameraOperatorLock)
                    {
                        if (_cameraOperator == null)
                        {
                            _cameraOperator = new TCameraManager();
                        }
                    }
                }

                return _cameraOperator;
            }
        }

        private static object _cameraOpratorRefLock = new object();
        private static TCameraSystemRef _cameraOperatorRef = null;
        /// <summary>
        /// Every camera call in the shown code goes through this instance, created with the same
        /// double-checked pattern under its own lock object.
        /// </summary>
        public static TCameraSystemRef cameraOperatorRef
        {
            get
            {
                if(_cameraOperatorRef == null)
                {
                    lock (_cameraOpratorRefLock)
                    {
                        if (_cameraOperatorRef == null)
                        {
                            _cameraOperatorRef = new TCameraSystemRef();
                        }
                    }
                }

                return _cameraOperatorRef;
            }
        }
        
    }

    public class TCameraManager
    {
        /// <summary>
        /// Filled from initCamDevice results in doOpenCamera, with room for 255 entries; element 0
        /// is then compared against camera indexes as the count of usable cameras.
        /// </summary>
        public long[] cameraSnInfo { get; set; }
        public TCameraType cameraType { get; set; }
        public int cameraNum { get; set; }

        private Task _cameraOperateTask;
        /// <summary>
        /// Written by the request methods on the caller's thread and by OperateCameraProcess, which
        /// checks it every 20 ms while idle.
        /// </summary>
        private TCameraOperateState _cameraOperateStatus;

        public TCameraManager()
        {
            _cameraOperateStatus = TCameraOperateState.eStandBy;
            cameraSnInfo = new long[255];
            cameraType = TCameraType.eDevSimulateMulti;
            cameraNum = 1;
        }

        /// <summary>
        /// The finalizer closes every index below cameraNum and destroys the device, whether or not
        /// the worker ever opened them.
        /// </summary>
        ~TCameraManager()
        {
            doCloseCamera();
        }

        //=================================Operate Cameras=========================================//
        public void openCamera()
        {
            // A request is dropped unless the worker is idle, so calling openCamera again during
            // an open or reconnect has no effect.
            if (_cameraOperateStatus != TCameraOperateState.eStandBy) return;

            _cameraOperateStatus = TCameraOperateState.eOpenCamera;
            start();
        }

        public void closeCamera()
        {
            if (_cameraOperateTask == null || _cameraOperateStatus != TCameraOperateState.eStandBy) return;
            _cameraOperateStatus = TCameraOperateState.eCloseCamera;
        }

        public void reconnectCamera()
        {
            if (_cameraOperateTask == null || _cameraOperateStatus != TCameraOperateState.eStandBy) return;
            _cameraOperateStatus = TCameraOperateState.eReconnectCamera;
        }

        //==============================Operate Cameras End=====================================//

        public Bitmap getCameraImg(int aIdx)
        {
            return TCameraSystem.cameraOperatorRef.GetOneBitMapImage(aIdx);
        }

        private void doOpenCamera()
        {
            var camInfo = TCameraSystem.cameraOperatorRef.initCamDevice((int)cameraType, cameraNum, false);
            for(int i = 0; i < camInfo.Count; i++)
            {
                cameraSnInfo[i] = (long)camInfo[i];
            }

            Parallel.For(0, cameraNum, (int aCamIdx) =>
            {
                // Example: with cameraSnInfo[0] = 2 and cameraNum = 3, indexes 0 and 1 proceed and
                // index 2 logs "camera3 open failed".
                if (aCamIdx > cameraSnInfo[0] - 1)
                {
                    TLogView.log(TLogLevel.eError, string.Format("camera{0} open failed", aCamIdx + 1));
                    return;
                }
                TCameraSystem.cameraOperatorRef.setImgFps(200, aCamIdx);
                if (!TCameraSystem.cameraOperatorRef.getCameraStatus(aCamIdx))
                {
                    TCameraSystem.cameraOperatorRef.openCamera(aCamIdx);
                }
            });

            // Parallel.For returns only after all iterations finish, so grabbing is enabled only
            // after every open attempt above has completed.
            Parallel.For(0, cameraNum, (int aCamIdx) =>
            {
                TCameraSystem.cameraOperatorRef.setGetImgEnable(true, aCamIdx);
            });
        }

        private void doCloseCamera()
        {
            Parallel.For(0, cameraNum, (int aCamIdx) =>
            {
                TCameraSystem.cameraOperatorRef.closeCamera(aCamIdx);
            });

            TCameraSystem.cameraOperatorRef.destroyCamDevice();
        }

        private void doReconnectCamera()
        {
            doCloseCamera();
            // Spins on the stopwatch for at least 100 ms between closing and reopening, keeping
            // the worker thread busy for that time.
            var vWatch = Stopwatch.StartNew();
            do
            {

            } while (vWatch.ElapsedMilliseconds < 100);
            doOpenCamera();
        }

        private void start()
        {
            if (_cameraOperateTask == null)
            {
                _cameraOperateTask = Task.Factory.StartNew(OperateCameraProcess, TaskCreationOptions.LongRunning);
            }
        }

        private async void OperateCameraProcess()
        {
            while (true)
            {
                // Each branch finishes its device work before resetting the state, so request
                // methods return early until the work is done.
                if (_cameraOperateStatus == TCameraOperateState.eOpenCamera)
                {
                    doOpenCamera();
                    _cameraOperateStatus = TCameraOperateState.eStandBy;
                }
                else if (_cameraOperateStatus == TCameraOperateState.eCloseCamera)
                {
                    doCloseCamera();
                    _cameraOperateTask = null;
                    _cameraOperateStatus = TCameraOperateState.eStandBy;
                    break;
                }
                else if (_cameraOperateStatus == TCameraOperateState.eReconnectCamera)
                {
                    doReconnectCamera();
                    _cameraOperateStatus = TCameraOperateState.eStandBy;
                }
                else
                {
                    await Task.Delay(20);
                }
            }
        }
    }

    internal enum TCameraOperateState
    {
        eStandBy = 0,
        eOpenCamera = 1,
        eCloseCamera = 2,
        eReconnectCamera = 3,
    }

    /// <summary>
    /// These values are cast to int and passed straight to initCamDevice, so renumbering them
    /// changes what the device layer receives.
    /// </summary>
    public enum TCameraType
    {
        eDevAhua = 7,
        eDevHikMulti = 11,
        eDevSimulateMulti = 12,
        eDevDhMulti = 13,
    }
}
