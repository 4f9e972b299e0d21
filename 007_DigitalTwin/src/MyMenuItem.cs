/*
 * A menu entry with a title and an observable list of child entries, so menus can nest to any
 * depth.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
//命名空间
namespace DigitalTwin
{
    public class MyMenuItem
    {
        public MyMenuItem()
        {
            Items = new ObservableCollection<MyMenuItem>();
        }

        public string Title { get; set; }

        public ObservableCollection<MyMenuItem> Items { get; set; }
    }
}
