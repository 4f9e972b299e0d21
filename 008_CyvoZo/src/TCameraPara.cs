/*
 * Groups imaging settings as plain public fields with no logic of their own; the constructor
 * zeroes or clears each one except showFrameRate and lowPixelScale, which start at 1, and
 * isNeedGetImg, which starts true.
 */
namespace CyvoZo
{
    public class TCameraPara
    {
        public int exploreTime;
        public int gain;
        public int gamma;
        public int brightness;

        public int showFrameRate=1;  /*每次显示一帧*/
        public int rotation;
        public bool needReverseX;
        public bool needShowLowPixel;
        public int lowPixelScale=1;
        public bool isAutoExposureModel;
        public bool isNeedGetImg=true;
        public double pixelLength;


        /// <summary>
        /// These assignments repeat the field initializers, so changing a default means changing
        /// both places.
        /// </summary>
        public TCameraPara()
        {
            exploreTime = 0;
            gain = 0;
            gamma = 0;
            brightness = 0;

            showFrameRate = 1;
            rotation = 0;
            needReverseX = false;
            needShowLowPixel = false;
            lowPixelScale = 1;
            isAutoExposureModel = false;
            isNeedGetImg = true;
            pixelLength = 0;
        }
    }
}
