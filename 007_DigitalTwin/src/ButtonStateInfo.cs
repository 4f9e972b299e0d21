/*
 * Derives a face-selection button's caption, text colour and opacity from a single ButtonState
 * value, for WPF data binding. Only state raises change notifications. It passes an empty property
 * name, which WPF treats as "all properties changed", so bound content, foreColor and opacity are
 * re-read together whenever state changes.
 */
using System.ComponentModel;
using System.Windows.Markup;

namespace DigitalTwin
{
    public class ButtonStateInfo : INotifyPropertyChanged
    {
        private ButtonState _state;
        private string _content = "选择面";
        private string _foreColor = "#434346";
        private double _opacity = 1;

        public string content
        {
            // The getter ignores _content. eSelectedFace and eNone both give the selected caption,
            // and any other state gives the prompt caption.
            get
            {
                if(state == ButtonState.eSelectedFace || state == ButtonState.eNone)
                {
                    return "已选择1个面";
                }
                else
                {
                    return "选择面";
                }
            }
            set
            {
                if(value != _content)
                {
                    _content = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public string foreColor
        {
            // eToSelcteFace gives the darker blue and eSelectedFace the bright blue. eNone or any
            // other value gives the grey that is also the field default.
            get
            {
                if(state == ButtonState.eNone)
                {
                    return "#434346";
                }
                else if (state == ButtonState.eToSelcteFace)
                {
                    return "#1F4460";
                }
                else if (state == ButtonState.eSelectedFace)
                {
                    return "#007acc";
                }
                return "#434346";
            }
            // Stores the value without notifying, and the getter never reads _foreColor.
            set {
                if(value != _foreColor)
                {
                    _foreColor = value;

                }
            }
        }

        public double opacity
        {
            get
            {
                // Dimmed to 0.3 only while waiting for a face; every other state is fully opaque.
                if (state == ButtonState.eToSelcteFace)
                {
                    return 0.3;
                }
                return 1;
            }
            set
            {
                if(value != _opacity)
                {
                    _opacity = value;
                }
            }
        }

        public ButtonState state
        {
            get { return _state; }
            set
            {
                // An equal value is ignored, so re-assigning the current state raises no event.
                if (value != _state)
                {
                    _state = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
