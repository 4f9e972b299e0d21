/*
 * Event arguments that carry a WPF Visibility value for an image button.
 */
using System;
using System.Windows;

namespace DigitalTwin
{
    public class ImgBtnStateEventArgs : EventArgs
    {
        public Visibility isVisible;
    }
}
