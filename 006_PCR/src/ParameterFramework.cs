/*
 * Builds a typed parameter model from JSON properties. ParameterFactory reads each token's type
 * and creates a Parameter of float, int or bool that carries optional limits. Any other token type
 * becomes a bare ParameterBase with an empty Name, which callers test to skip it. Parameter<T>
 * clamps every assigned value into its limits and raises PropertyChanged for "Value".
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using static System.Collections.Specialized.BitVector32;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;

namespace PCR
{
    public class ParameterBase
    {
        public String Name { get; set; } = "";
        /// <summary>
        /// Null in the base class; only Parameter&lt;T&gt; reports a concrete type, which the
        /// window uses to choose an editor.
        /// </summary>
        public virtual Type DataType { get; }
    }

    /// <summary>
    /// Value clamps against MinVal and MaxVal using the default comparer for T.
    /// </summary>
    public class Parameter<T> : ParameterBase, IParameter<T>, INotifyPropertyChanged where T : struct
    {
        private T content;
        public T Value
        {
            get
            {
                return content;
            }
            set
            {
                // A null limit disables that side; e.g. with MinVal 0 and MaxVal 10, assigning 12
                // stores 10 and assigning -3 stores 0.
                if (MinVal != null && Comparer<T>.Default.Compare(value, MinVal.Value) < 0)
                {
                    content = (T)MinVal;
                }
                else if (MaxVal != null && Comparer<T>.Default.Compare(value, MaxVal.Value) > 0)
                {
                    content = (T)MaxVal;
                }
                else
                {
                    content = value;
                }
                // Raised even when the clamped value equals the previous one.
                OnPropertyChanged("Value");
            }
        }
        public T? MinVal { get; set; }
        public T? MaxVal { get; set; }
        public override Type DataType
        {
            get { return typeof(T); }
        }
        public Parameter(string name, T input_value, T? min_value, T? max_value)
        {
            Name = name;
            // Value is assigned before MinVal and MaxVal, so the initial value is stored without
            // clamping.
            Value = input_value;
            MinVal = min_value;
            MaxVal = max_value;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class ParameterFactory
    {
        /// <summary>
        /// Limits come in as doubles and are narrowed to the parameter's type.
        /// </summary>
        public static ParameterBase CreateParameter(JProperty property,double? min_limit,double? max_limit)
        {
            if (property.Value.Type == JTokenType.Float)
            {
                return new Parameter<float>(property.Name, (float)property.Value, (float?)min_limit, (float?)max_limit);
            }
            else if (property.Value.Type == JTokenType.Integer)
            {
                // Converting double to int truncates toward zero, so a limit of 2.9 becomes 2.
                return new Parameter<int>(property.Name, (int)property.Value, (int?)min_limit, (int?)max_limit);
            }
            else if (property.Value.Type == JTokenType.Boolean)
            {
                // Booleans never get limits.
                return new Parameter<bool>(property.Name, (bool)property.Value, null, null);
            }
            return new ParameterBase();
        }
    }
}
