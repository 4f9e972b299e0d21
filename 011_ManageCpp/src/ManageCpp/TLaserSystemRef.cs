/*
 * Static facade over the object returned by Module1.LaserBox(): each member passes its arguments
 * unchanged to the matching laser-box method and returns that method's result. It covers listing
 * and setting up ports, opening and closing a port and the laser, PWM, duty cycle and latency
 * settings, device and program info, sensor status and firmware update. aRobotIdx picks the device
 * in every per-device call. Nothing is stored here, and LaserBox() is called anew by each member.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ManageCpp
{
    /// <summary>
    /// The laser box of each device, reached over its serial port. aRobotIdx selects the device.
    /// </summary>
    public static class TLaserSystemRef
    {
        public static List<string> enumPortNew() => Module1.LaserBox().enumPorts();

        public static void initSerialCom(List<string> aPorts, int aMaxDeviceNum) => Module1.LaserBox().initSerialCom(aPorts, aMaxDeviceNum);

        /// <summary>
        /// The MarshalAs U1 on bool results and parameters makes them one byte wide only when the
        /// method is marshalled to native code; calls from managed code are unaffected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool openPort(string aPortName, int aRobotIdx) => Module1.LaserBox().openPort(aPortName, aRobotIdx);

        public static void closePort(int aRobotIdx) => Module1.LaserBox().closePort(aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool isPortOn(int aRobotIdx) => Module1.LaserBox().isPortOn(aRobotIdx);

        public static void setPwmEnable([MarshalAs(UnmanagedType.U1)] bool aEnable, int aRobotIdx) => Module1.LaserBox().setPwmEnable(aEnable, aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool openDeviceLaser(string aPortName, int aFrequency, int aDutyCycle, int aRobotIdx) =>
            Module1.LaserBox().openDeviceLaser(aPortName, aFrequency, aDutyCycle, aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool closeDeviceLaser(int aRobotIdx) => Module1.LaserBox().closeDeviceLaser(aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool isLaserOn(int aRobotIdx) => Module1.LaserBox().isLaserOn(aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool setDutyCycle(int aFrequency, int aDutyCycle, int aRobotIdx) => Module1.LaserBox().setDutyCycle(aFrequency, aDutyCycle, aRobotIdx);

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool setLinkLatency(int aLatency, int aRobotIdx) => Module1.LaserBox().setLinkLatency(aLatency, aRobotIdx);

        /// <summary>
        /// "Type/SN/..." of the sensor head, for the normal or the high viewing range.
        /// </summary>
        public static string getDeviceInfo([MarshalAs(UnmanagedType.U1)] bool aIsHighStadia, int aRobotIdx) => Module1.LaserBox().getDeviceInfo(aIsHighStadia, aRobotIdx);

        /// <summary>
        /// aIsHighStadia selects which viewing range's info string is written, the same switch
        /// getDeviceInfo reads with.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool setDeviceInfo(string aDeviceInfo, [MarshalAs(UnmanagedType.U1)] bool aIsHighStadia, int aRobotIdx) =>
            Module1.LaserBox().setDeviceInfo(aDeviceInfo, aIsHighStadia, aRobotIdx);

        public static void setDeviceCameraStatus([MarshalAs(UnmanagedType.U1)] bool aIsConnected, int aRobotIdx) => Module1.LaserBox().setDeviceCameraStatus(aIsConnected, aRobotIdx);

        public static string getProgramInfo(int aRobotIdx) => Module1.LaserBox().getProgramInfo(aRobotIdx);

        /// <summary>
        /// TDeviceStatus is a struct, so the caller receives its own copy of the readings.
        /// </summary>
        public static TDeviceStatus getDeviceSensorStatus(int aRobotIdx) => Module1.LaserBox().getDeviceSensorStatus(aRobotIdx);

        /// <summary>
        /// aFileData is a raw pointer: callers need an unsafe context and must keep the buffer
        /// pinned, for example with fixed, for the whole call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool updateDevice(byte* aFileData, int aFileDataLen, int aRobotIdx) => Module1.LaserBox().updateDevice(aFileData, aFileDataLen, aRobotIdx);
    }
}
