/*
 * Holds a point's three coordinates for WPF binding and raises PropertyChanged on every set so
 * bound views refresh. FromArray loads the first three array elements rounded to two decimals, and
 * ToArray writes them back in X, Y, Z order, so the pair round-trips the same JSON shape.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DigitalTwin.SelfUI
{
    using static DigitalTwin.Proxyer;
    public class XYZ : INotifyPropertyChanged
    {
        private double x;
        public double X
        {
            get => this.x;
            set
            {
                this.x = value;
                this.NotifyPropertyChanged("");
            }
        }

        private double y;
        public double Y
        {
            get => this.y;
            set
            {
                this.y = value;
                this.NotifyPropertyChanged("");
            }
        }

        private double z;
        public double Z
        {
            get => this.z;
            set
            {
                this.z = value;
                this.NotifyPropertyChanged("");
            }
        }

        public void FromArray(JArray array)
        {
            // Indexes 0 to 2 must exist or the indexer throws, and extra elements are ignored; for
            // example, 12.345678 is stored as 12.35. Each assignment fires its own notification,
            // so one call raises three.
            this.X = Math.Round((double)array[0], 2);
            this.Y = Math.Round((double)array[1], 2);
            this.Z = Math.Round((double)array[2], 2);
        }

        public JArray ToArray()
        {
            return new JArray
            {
                this.X,
                this.Y,
                this.Z
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void
            NotifyPropertyChanged(string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
