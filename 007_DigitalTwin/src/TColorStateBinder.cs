/*
 * Maps a colour state to fill and border brushes for WPF data binding. Setting State stores the
 * value and raises PropertyChanged. The Background and BorderBrush getters then derive their
 * brushes from the stored state on each read, so no brush is cached per state.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace DigitalTwin
{
    public class TColorStateBinder : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); 
        }
        public TColorState State
        {
            get { return m_state;}
            // The setter raises the notification even when the new value equals the old one.
            set { m_state = value;NotifyPropertyChanged(); }
        }

        private SolidColorBrush successColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#283F2B"));
        private SolidColorBrush failColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#573134"));
        private SolidColorBrush successBorder = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#00E800"));
        private SolidColorBrush failBorderColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF4545"));
        /// <summary>
        /// The state starts as eUnknown, so both brushes read gray until State is first set.
        /// </summary>
        private TColorState m_state = TColorState.eUnknown;
        public Brush Background{
            get
            {
                // eValid and eInValid pick the dark fill brushes, and eUnknown uses the shared
                // gray brush.
                switch(m_state)
                {
                    case TColorState.eValid: return successColor;
                    case TColorState.eInValid: return failColor;
                    case TColorState.eUnknown: return Brushes.Gray;
                }
                return successBorder;
            }
        }

        public Brush BorderBrush {
            get
            {
                // The border mapping pairs each fill with a brighter edge colour, and eUnknown
                // gives gray to match the background.
                switch (m_state)
                {
                    case TColorState.eValid: return successBorder;
                    case TColorState.eInValid: return failBorderColor;
                    case TColorState.eUnknown: return Brushes.Gray;
                }
                return successBorder;
            }
        }
    }
}
