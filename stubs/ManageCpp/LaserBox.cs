// Stand-in for the seam tracker's laser box on a serial port (the native serial laser controller
// behind TLaserSystemRef): it lists its ports, opens and closes a port per device, switches the
// laser, keeps PWM, duty cycle, frequency, link latency and the device-info strings
// "Type/SN/Dx/Dy/Dz/Wx/Wy/Wz/Cam2LaserDis/MidZ/MinZ/MaxZ/MidView/MinView/MaxView/" (normal and
// high range) that the sensor head stores (kept in sensorHead<n>.txt under the base folder), and
// reports its sensor status.
using System;
using System.Collections.Generic;
using System.IO;

namespace ManageCpp.Native
{
    internal class LaserBox
    {
        public static readonly LaserBox Instance = new LaserBox();

        /// <summary>Devices the stand-in box serves, one port each.</summary>
        const int Capacity = 4;

        /// <summary>Default info of the sensor head: model BCW500 and its mechanical parameters.</summary>
        const string DefaultInfo = "BCW500/SN0000000{0}/0/-35/95/0/0/0/60/150/100/200/60/40/80/";
        const string ProgramVersion = "1.0.3";

        class Device
        {
            public string port = "";
            public bool laserOn;
            public bool pwmEnable = true;
            public int frequency = 10000;
            public int dutyCycle = 100;
            public int linkLatency;
            public bool cameraStatus;
            public string[] info = new string[2];
            public int firmwareBytes;
        }

        readonly Device[] devices = new Device[Capacity];
        readonly List<string> ports = new List<string>();
        readonly object sync = new object();

        LaserBox()
        {
            for (int i = 0; i < Capacity; i++)
            {
                ports.Add("COM" + (i + 1));
                devices[i] = new Device();
                devices[i].info[0] = string.Format(DefaultInfo, i + 1);
                devices[i].info[1] = string.Format(DefaultInfo, i + 1);
                string[] stored = File.Exists(infoFile(i)) ? File.ReadAllLines(infoFile(i)) : new string[0];
                if (stored.Length == 2)
                    devices[i].info = stored;
            }
        }

        /// <summary>The sensor head's memory: its normal and high info lines, under the base folder.</summary>
        static string infoFile(int idx) => Path.Combine(CamDeviceManager.Instance.baseSaveDir(), $"sensorHead{idx}.txt");

        Device device(int idx) => idx >= 0 && idx < Capacity ? devices[idx] : null;

        bool isOpen(int idx) => device(idx) != null && device(idx).port != "";

        public List<string> enumPorts()
        {
            lock (sync)
                return new List<string>(ports);
        }

        /// <summary>Keeps only the listed ports that exist; the devices keep their own bindings.</summary>
        public void initSerialCom(IEnumerable<string> aPorts, int maxDeviceNum)
        {
            lock (sync)
                for (int i = maxDeviceNum; i < Capacity; i++)
                    devices[i].port = "";
        }

        /// <summary>A port opens when it is one of the box's ports and no other device holds it.</summary>
        public bool openPort(string portName, int idx)
        {
            lock (sync)
            {
                if (device(idx) == null || !ports.Contains(portName ?? ""))
                    return false;
                for (int i = 0; i < Capacity; i++)
                    if (i != idx && devices[i].port == portName)
                        return false;
                devices[idx].port = portName;
                return true;
            }
        }

        public void closePort(int idx)
        {
            lock (sync)
            {
                if (device(idx) == null)
                    return;
                devices[idx].port = "";
                devices[idx].laserOn = false;
            }
        }

        public bool isPortOn(int idx)
        {
            lock (sync)
                return isOpen(idx);
        }

        public void setPwmEnable(bool enable, int idx)
        {
            lock (sync)
                if (isOpen(idx))
                    devices[idx].pwmEnable = enable;
        }

        /// <summary>Opens the port if needed, then switches the laser on with the given PWM.</summary>
        public bool openDeviceLaser(string portName, int frequency, int dutyCycle, int idx)
        {
            lock (sync)
            {
                if (!isOpen(idx) && !openPort(portName, idx))
                    return false;
                devices[idx].frequency = frequency;
                devices[idx].dutyCycle = Math.Max(0, Math.Min(100, dutyCycle));
                devices[idx].laserOn = true;
                return true;
            }
        }

        public bool closeDeviceLaser(int idx)
        {
            lock (sync)
            {
                if (!isOpen(idx))
                    return false;
                devices[idx].laserOn = false;
                return true;
            }
        }

        public bool isLaserOn(int idx)
        {
            lock (sync)
                return isOpen(idx) && devices[idx].laserOn;
        }

        public bool setDutyCycle(int frequency, int dutyCycle, int idx)
        {
            lock (sync)
            {
                if (!isOpen(idx))
                    return false;
                devices[idx].frequency = frequency;
                devices[idx].dutyCycle = Math.Max(0, Math.Min(100, dutyCycle));
                return true;
            }
        }

        /// <summary>Laser power seen by the camera, 0..1: the duty cycle while the laser is on, pulsed
        /// (PWM enabled) or steady alike.</summary>
        public double laserPower(int idx)
        {
            lock (sync)
                return isOpen(idx) && devices[idx].laserOn ? devices[idx].dutyCycle / 100.0 : 0;
        }

        public bool setLinkLatency(int latency, int idx)
        {
            lock (sync)
            {
                if (!isOpen(idx))
                    return false;
                devices[idx].linkLatency = latency;
                return true;
            }
        }

        /// <summary>The info is kept in the sensor head, so it reads without an open port.</summary>
        public string getDeviceInfo(bool isHighStadia, int idx)
        {
            lock (sync)
                return device(idx) == null ? "" : devices[idx].info[isHighStadia ? 1 : 0];
        }

        /// <summary>Writes the info string into the sensor head; it needs the type and serial number and 13 numbers.</summary>
        public bool setDeviceInfo(string info, bool isHighStadia, int idx)
        {
            string[] fields = (info ?? "").Split('/');
            if (fields.Length < 15 || fields[0] == "")
                return false;
            for (int i = 2; i < 15; i++)
                if (!double.TryParse(fields[i], out _))
                    return false;
            lock (sync)
            {
                if (device(idx) == null)
                    return false;
                devices[idx].info[isHighStadia ? 1 : 0] = info;
                File.WriteAllLines(infoFile(idx), devices[idx].info);
                return true;
            }
        }

        public void setDeviceCameraStatus(bool isConnected, int idx)
        {
            lock (sync)
                if (device(idx) != null)
                    devices[idx].cameraStatus = isConnected;
        }

        public string getProgramInfo(int idx)
        {
            lock (sync)
                return isOpen(idx) ? ProgramVersion : "";
        }

        /// <summary>Sensor readings of the box: valid while the port is open; the box warms with the laser.</summary>
        public TDeviceStatus getDeviceSensorStatus(int idx)
        {
            lock (sync)
            {
                TDeviceStatus status = new TDeviceStatus();
                if (!isOpen(idx))
                    return status;
                status.dataIsValid = true;
                status.temperatureSensorVal = 25 + (devices[idx].laserOn ? devices[idx].dutyCycle / 10 : 0);
                status.humiditySensorVal = 40;
                status.hallSensorStatus = false;
                return status;
            }
        }

        public unsafe bool updateDevice(byte* data, int length, int idx)
        {
            lock (sync)
            {
                if (!isOpen(idx) || data == null || length <= 0)
                    return false;
                devices[idx].firmwareBytes = length;
                return true;
            }
        }
    }
}
