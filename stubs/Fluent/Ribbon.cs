// Stand-in for the Fluent.Ribbon control library (xmlns "urn:fluent-ribbon"), which is not served here.
// Only the controls and properties DigitalTwin's MainWindow uses, each on the nearest WPF control, so
// the ribbon's buttons and check boxes still raise the Click handlers the code wires.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]

namespace Fluent
{
    /// <summary>The ribbon: a tab control whose tabs are RibbonTabItems; it can be minimized to its tab row.</summary>
    public class Ribbon : TabControl
    {
        public static readonly DependencyProperty IsMinimizedProperty =
            DependencyProperty.Register(nameof(IsMinimized), typeof(bool), typeof(Ribbon),
                new PropertyMetadata(false, (d, e) => ((Ribbon)d).IsMinimizedChanged?.Invoke(d, e)));

        public bool IsMinimized
        {
            get => (bool)GetValue(IsMinimizedProperty);
            set => SetValue(IsMinimizedProperty, value);
        }

        public event DependencyPropertyChangedEventHandler IsMinimizedChanged;

        /// <summary>A double click on a tab header minimizes or restores the ribbon.</summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.OriginalSource is DependencyObject source && ContainerFromElement(this, source) is TabItem)
                IsMinimized = !IsMinimized;
        }
    }

    /// <summary>A ribbon tab: its groups are laid out side by side.</summary>
    [ContentProperty(nameof(Groups))]
    public class RibbonTabItem : TabItem
    {
        private readonly StackPanel m_groups = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonTabItem()
        {
            Content = m_groups;
        }

        public UIElementCollection Groups => m_groups.Children;
    }

    /// <summary>A titled group of ribbon controls.</summary>
    public class RibbonGroupBox : HeaderedItemsControl
    {
        public RibbonGroupBox()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        }
    }

    /// <summary>A ribbon button; its Header is its caption.</summary>
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(Button),
                new PropertyMetadata(null, (d, e) => ((Button)d).Content = e.NewValue));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
    }

    /// <summary>A ribbon check box; its Header is its caption.</summary>
    public class CheckBox : System.Windows.Controls.CheckBox
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(CheckBox),
                new PropertyMetadata(null, (d, e) => ((CheckBox)d).Content = e.NewValue));

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
    }

    /// <summary>A button that drops down a list of controls; its Header is the caption shown while closed.</summary>
    public class DropDownButton : ComboBox
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(DropDownButton),
                new PropertyMetadata(null, (d, e) => ((DropDownButton)d).Text = e.NewValue?.ToString()));

        public DropDownButton()
        {
            IsEditable = true;
            IsReadOnly = true;
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
    }
}
