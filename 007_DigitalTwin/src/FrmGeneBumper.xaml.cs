/*
 * Edits a list of bumper rows, each with a length and a diameter, in the BumperParams grid and
 * sends the rows to the proxy as a JSON array. The list m_items is bound once as the grid's
 * ItemsSource in the constructor. Every later add, remove or reload changes that same list in
 * place and then calls Items.Refresh to redraw the grid. UpdateParam("InitLastParam") reloads the
 * rows from the proxy. Cancel and Commit both return the left panel to the weld list form, and
 * Commit also sends the rows and runs a remap when needed.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DigitalTwin
{
    /// <summary>
    /// FrmGeneBumper.xaml 的交互逻辑
    /// </summary>
    public partial class FrmGeneBumper : UserControl, IBaseForm
    {
        /// <summary>
        /// A plain List raises no change notifications to the grid, so each change must be followed
        /// by BumperParams.Items.Refresh().
        /// </summary>
        List<BumperItem> m_items = new List<BumperItem>();
        public FrmGeneBumper()
        {
            InitializeComponent();
            BumperParams.ItemsSource = m_items;
            // The form starts with one empty row.
            AddItems();
        }

        private void AddRow_Click(object sender, RoutedEventArgs e)
        {
            AddItems();
        }

        public void InitializeParam()
        {
        }

        public void UpdateParam(string a_param)
        {
            // Any other parameter string is ignored.
            if("InitLastParam" == a_param)
            {
                InitLastParam();
            }
        }

        private void InitLastParam()
        {
            String json = Proxyer.Proxy.GetCmdData("GetLastBumperParam");
            // Replies shorter than 20 characters count as "no saved rows" and leave the current
            // rows untouched; for example "[]" has length 2 and returns here.
            if(json.Length < 20)
            {
                return;
            }
            JArray param = JArray.Parse(json);
            // Saved rows replace the current ones entirely, so the loaded count is not held to the
            // one-to-ten range that the add and delete buttons keep.
            m_items.Clear();
            foreach (var item in param)
            {
                BumperItem bump = new BumperItem();
                bump.Length = (double)(item)["length"];
                bump.Diameter = (double)(item)["diameter"];
                m_items.Add(bump);
            }
            BumperParams.Items.Refresh(); ;
        }

        private void AddItems()
        {
            // 最多10
            if (m_items.Count() >= 10)
            {
                return;
            }
            m_items.Add(new BumperItem());
            BumperParams.Items.Refresh();
        }
        private void RemoveItems()
        {
            // Only the last row is removed, and one row is always kept; with one row, a delete
            // click does nothing.
            if (m_items.Count() < 2)
            {
                return;
            }
            m_items.RemoveAt(m_items.Count() - 1);
            BumperParams.Items.Refresh();
        }

        private void DeleteRow_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().EnableLeftForm(true, true, false);
        }

        private void Commit_Click(object sender, RoutedEventArgs e)
        {
            JArray param = new JArray();
            foreach (var item in m_items)
            {
                JObject obj = new JObject();
                obj["diameter"] = item.Diameter;
                obj["length"] = item.Length;
                param.Add(obj);
            }
            // Each row becomes an object with "diameter" and "length", the same keys that
            // InitLastParam reads back.
            Proxyer.Proxy.SetCmdParam("SetBumperParam", param.ToString());
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
            MainWindow.GetInstance().EnableLeftForm(true, true, false);
            MainWindow.GetInstance().RunRemapIfNecessary();
        }
    }
}
