/*
 * Describes one weld item as a WPF CheckBox that is also its own binding source through
 * INotifyPropertyChanged. State lives in backing fields. Most setters raise PropertyChanged for
 * the computed property derived from that state, such as a brush or colour string, so bound views
 * re-read it. WeldParams is a plain holder of colour, parameter text and an id, collected in
 * AllWeldParam.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Effects;

namespace DigitalTwin
{
    public class WeldParams
    {
        public string WeldColor { get; set; }
        public string WeldParam { get; set; }
        public string Uuid { get; set; }
    }


     public class WeldCheckBox : CheckBox,INotifyPropertyChanged
     {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property names passed here must match a property exactly, otherwise bindings never
        /// refresh.
        /// </summary>
        public void NotifyPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        public string WeldType { get; set; }
        public string WeldTypeImg { get; set; }
        public string WeldParamDescriptInfo { get; set; }
        public string WeldParamColorInfo { get; set; }
        /// <summary>
        /// Writing this public field directly skips the PortIndex and PortColor notifications that
        /// the WeldPort setter raises.
        /// </summary>
        public int weldPort = 0;

        public int WeldPort
        {
           get
           {
               return weldPort;
           }
           set
           {
                // This equality check also ends the loop with PortIndex. Setting WeldPort to 3
                // stores 3 and sets PortIndex to 2, which sets WeldPort back to 3. That value is
                // equal, so nothing more happens.
                if(weldPort != value)
                {
                    weldPort = value;
                    PortIndex = weldPort - 1;
                    NotifyPropertyChanged("PortIndex");
                    NotifyPropertyChanged("PortColor");
                }
           }
        }

        public int FirstMatchParamId { get; set; }
        public int OriWeldPort { get; set; }

        /// <summary>
        /// Zero-based view of the one-based port: port 1 is index 0, and the default port 0 gives
        /// -1. Writes go through WeldPort, so they raise the same notifications.
        /// </summary>
        public int PortIndex
        {
            get
            {
                return WeldPort-1;
            }
            set
            {
                 WeldPort = value+1;
            }
        }
        public ObservableCollection<WeldParams> AllWeldParam { get; set; }
        public string ComboxVisibility { get; set; }

        public string ButtonVisibility { get; set; }

        public string PortColor
        {
            get
            {
                // Indices 0 to 16 each map to a fixed colour. Any other index, including -1 from
                // port 0, falls to the same green as index 0.
                switch(PortIndex)
                {
                    case 0:
                        {
                            return "#4DFF4D";
                        }
                    case 1:
                        {
                            return "#0047FF";
                        }
                    case 2:
                        {
                            return "#FFA6D3";
                        }
                    case 3:
                        {
                            return "#FFFF79";
                        }
                    case 4:
                        {
                            return "#FFA6A6";
                        }
                    case 5:
                        {
                            return "#A64DFF";
                        }
                    case 6:
                        {
                            return "#4DA6A6";
                        }
                    case 7:
                        {
                            return "#FFA679";
                        }
                    case 8:
                        {
                            return "#4da64d";
                        }
                    case 9:
                        {
                            return "#FF4DA6";
                        }
                    case 10:
                        {
                            return "#4DA6FF";
                        }
                    case 11:
                        {
                            return "#4DFFA6";
                        }
                    case 12:
                        {
                            return "#FF4DFF";
                        }
                    case 13:
                        {
                            return "#4D4DFF";
                        }
                    case 14:
                        {
                            return "#A6A6FF";
                        }
                    case 15:
                        {
                            // Brush ToString gives the colour in #AARRGGBB form, unlike the
                            // six-digit strings above.
                            return Brushes.Cyan.ToString();
                        }
                    case 16:
                        {
                            return Brushes.Red.ToString();
                        }
                    default:return "#4DFF4D";
                }
            }

            // The colour is computed from PortIndex, so assigned values are ignored.
            set
            {

            }
        }

        public int weldTemplate = 0;

        public int WeldTemplate
        {
            get
            {
                return weldTemplate;
            }
            set
            {
                // Notifies only on a real change.
                if(weldTemplate!=value)
                {
                   weldTemplate = value;
                   NotifyPropertyChanged("WeldTemplate");
                }
            }
        }

        public bool isValid = false;
        public bool IsValid
        {
            get
            {
                return isValid;
            }

            set
            {
                isValid = value;
                // Announces validColor rather than IsValid, since validColor is the value bound
                // views show.
                NotifyPropertyChanged("validColor");
            }
        }

        private bool m_is_multi_select = false;
        public bool IsMultiSelect
        {
            get
            {
                return m_is_multi_select;
            }
            set
            {
                m_is_multi_select = value;
                NotifyPropertyChanged("IsMultiSelect");
            }
        }

        public SolidColorBrush validColor
        {
            get
            {
                // LightGreen when valid, otherwise Gray, with Gray as the default because isValid
                // starts false.
                if(isValid)
                {
                   return Brushes.LightGreen;
                }

                return Brushes.Gray;
            }

            set
            {

            }
        }

        private bool m_finish_work = false;
        public bool FinishWork
        {
            get
            {
                return m_finish_work;
            }
            set
            {
                m_finish_work = value;
                NotifyPropertyChanged("WorkCheckBoxColor");
            }
        }

        private bool m_is_working = false;

        public SolidColorBrush WorkCheckBoxColor
        {
            get
            {
                // Working takes priority over finished: an item with both flags set shows the blue
                // working colour. Each get builds a new brush from the hex string.
                if(m_is_working)
                {
                    return (SolidColorBrush)new BrushConverter().ConvertFrom("#007ACC");
                }
                if(m_finish_work)
                {
                    return Brushes.LightGreen;
                }

                // Neither working nor finished: dark background colour.
                return (SolidColorBrush)new BrushConverter().ConvertFrom("#252526");
            }
        }
        public bool IsWorking
        {
            get
            {
                return m_is_working;
            }
            set
            {
                m_is_working = value;
                NotifyPropertyChanged("WorkCheckBoxColor");
            }
        }

        public bool needWork = false;
        public bool NeedWork
        {
            get
            {
                return needWork;
            }
            set
            {
                // Notifies only on a real change.
                if(needWork!= value)
                {
                    needWork = value;
                    NotifyPropertyChanged("NeedWork");
                }
            }
        }

        private bool m_is_select = false;
        public bool IsSelected
        {
            get
            {
                return m_is_select;
            }
            set
            {
                m_is_select = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public int MultiIdx { get; set; }

        private bool m_idx_valid = false;
        public bool IdxValid
        {
            get
            {
                return m_idx_valid;
            }
            set
            {
                // IdxValid raises no notification of its own. Views see the change through
                // FontColor, which the setter raises.
                m_idx_valid = value;

                if(m_idx_valid)
                {
                    FontColor = "#FFFFFF";
                }
                else
                {
                    // An invalid index turns the text red, and a valid one white. Before the first
                    // assignment, m_font_color is null.
                    FontColor = "#FF4545";
                }
            }
        }

        private string m_font_color;
        public string FontColor
        {
            get
            {
                return m_font_color;
            }
            set
            {
                m_font_color = value;
                NotifyPropertyChanged("FontColor");
            }
        }

        public Visibility VisState
        {
            get
            {
                 // Only the item with MultiIdx 0 is shown, and any other index hides it while
                 // keeping its layout space.
                 if(MultiIdx == 0)
                 {
                    return Visibility.Visible;
                 }
                 else{
                    return Visibility.Hidden;
                 }
            }

            set
            {

            }
        }

        /// <summary>
        /// Starts true, so param_valid_color is White until ParamValid is set false.
        /// </summary>
        public bool m_paramvalid = true;
        public bool ParamValid
        {
            get
            {
                return m_paramvalid;
            }
            set
            {
                m_paramvalid = value;
                // Announces the brush name, which is what bound views read.
                NotifyPropertyChanged("param_valid_color");
            }
        }

        public SolidColorBrush param_valid_color
        {
            get
            {
                if(m_paramvalid)
                {
                   return Brushes.White;
                }

                return Brushes.Red;
            }

            set
            {
                if(m_paramvalid)
                {
                   validColor = Brushes.White;
                }
                else{
                   validColor = Brushes.Red;
                }
            }
        }

        FilterGenerate filterGenerateParam = FilterGenerate.eNo;
        public FilterGenerate FilterGenerateParam
        {
            get
            {
                return filterGenerateParam;
            }
            set
            {
                // Assigns and notifies unconditionally, with no equality check.
                filterGenerateParam = value;
                NotifyPropertyChanged("FilterGenerateColor");
            }
        }

        public SolidColorBrush FilterGenerateColor
        {
            get
            {
                // Success is lime and failure red. eNo and any other value are white.
                switch (filterGenerateParam)
                {
                    case FilterGenerate.eSuccess: return Brushes.Lime;
                    case FilterGenerate.eFail: return Brushes.Red;
                    case FilterGenerate.eNo: return Brushes.White;
                    default: return Brushes.White;
                }
            }

            set
            {

            }
        }

        /// <summary>
        /// WireLength, DstToStart and DstToEnd are plain numeric values, default 0, that notify
        /// under their own names on every assignment.
        /// </summary>
        double wireLength = 0;
        public double WireLength
        {
            get
            {
                return wireLength;
            }
            set
            {
                wireLength = value;
                NotifyPropertyChanged("WireLength");
            }
        }

        double dstToStart = 0;
        public double DstToStart
        {
            get
            {
                return dstToStart;
            }
            set
            {
                dstToStart = value;
                NotifyPropertyChanged("DstToStart");
            }
        }

        double dstToEnd = 0;
        public double DstToEnd
        {
            get
            {
                return dstToEnd;
            }
            set
            {
                dstToEnd = value;
                NotifyPropertyChanged("DstToEnd");
            }
        }

        FilterGenerate batchValid = FilterGenerate.eNo;
        public SolidColorBrush BatchValidColor
        {
            get
            {
                // Same mapping as FilterGenerateColor, except that eNo and unknown values are Gray
                // instead of White.
                switch (batchValid)
                {
                    case FilterGenerate.eNo:return Brushes.Gray;
                    case FilterGenerate.eSuccess:return Brushes.Lime;
                    case FilterGenerate.eFail:return Brushes.Red;
                    default:return Brushes.Gray;
                }
            }
            set
            {

            }
        }
        public FilterGenerate BatchValid
        {
            get
            {
                return batchValid;
            }
            set
            {
                // Raises only BatchValidColor, not BatchValid, so bindings to the brush refresh.
                batchValid = value;
                NotifyPropertyChanged("BatchValidColor");
            }
        }
    }
}
