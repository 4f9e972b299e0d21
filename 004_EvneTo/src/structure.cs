/*
 * Plain value structs group calibration and light parameters: a camera-laser sample with two
 * points, a set of laser and camera light settings, and a hand-eye sample of camera coordinates
 * beside a robot pose.
 */
using System.Drawing;

namespace EvneTo
{
    public struct TCamLaserCaliOne
    {
        public float height;
        public float width;
        public PointF pleft;
        public PointF pright;
    }

    /// <summary>
    /// As a struct, it is copied field by field on every assignment.
    /// </summary>
    internal struct TDeviceLight
    {
        public double mLaserFrequency;
        public double mLaserDutyCycle;
        public int mExposureTime;
        public int mGain;
        public int mGamma;
    }

    internal struct THandEyeCaliOne
    {
        public double camx;
        public double camy;
        public double camz;
        public double robx;
        public double roby;
        public double robz;
        public double robrx;
        public double robry;
        public double robrz;
    }
}
