/*
 * Edits continuous-weld template parameters for several template types chosen in a combo box, with
 * each type's values stored on the backend by index. SeriesTemplateData is the bound view model:
 * it fills its string properties from backend JSON and parses them back into a JSON object.
 * Switching type first saves the edited values under the previous index, then loads the new one;
 * InitializeParam raises that same event with saving turned off so the form only reloads. Save,
 * commit and export push the current values with saveTemplateData before their own command, while
 * import and export pass whole files to the backend by path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// Each setter raises PropertyChanged, so the bound text fields refresh when FromJsonSting
    /// assigns new values.
    /// </summary>
    public class SeriesTemplateData : System.ComponentModel.INotifyPropertyChanged {
        private string _cornerRadius;
        public string cornerRadius { get { return _cornerRadius; } set { _cornerRadius = value; OnPropertyChanged("cornerRadius"); } }
        private string _pushAngle1;
        public string pushAngle1 { get { return _pushAngle1; } set { _pushAngle1 = value; OnPropertyChanged("pushAngle1"); } }
        private string _pushAngle2;
        public string pushAngle2 { get { return _pushAngle2; } set { _pushAngle2 = value; OnPropertyChanged("pushAngle2"); } }
        private string _beforeDist1;
        public string beforeDist1 { get { return _beforeDist1; } set { _beforeDist1 = value; OnPropertyChanged("beforeDist1"); } }
        private string _beforeDist2;
        public string beforeDist2 { get { return _beforeDist2; } set { _beforeDist2 = value; OnPropertyChanged("beforeDist2"); } }
        private string _afterDist1;
        public string afterDist1 { get { return _afterDist1; } set { _afterDist1 = value; OnPropertyChanged("afterDist1"); } }
        private string _afterDist2;
        public string afterDist2 { get { return _afterDist2; } set { _afterDist2 = value; OnPropertyChanged("afterDist2"); } }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Values are shown in the current culture, the push angles in full and the rest rounded to
        /// whole numbers, e.g. a radius of 12.6 shows as "13".
        /// </summary>
        public void FromJsonSting(string a_data) {
            // An empty string leaves every field as it was.
            if (a_data == ""){
                return;
            }
            JObject jsonData = JObject.Parse(a_data);
            pushAngle1 = ((double)jsonData["pushAngle1"]).ToString(System.Globalization.CultureInfo.CurrentCulture);
            pushAngle2 = ((double)jsonData["pushAngle2"]).ToString(System.Globalization.CultureInfo.CurrentCulture);
            beforeDist2 = ((int)jsonData["beforeDist2"]).ToString("F0", System.Globalization.CultureInfo.CurrentCulture);
            afterDist1 = ((int)jsonData["afterDist1"]).ToString("F0", System.Globalization.CultureInfo.CurrentCulture);
            cornerRadius = ((double)jsonData["cornerRadius"]).ToString("F0", System.Globalization.CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Uses the current culture's number parsing. It throws if any of these fields is null,
        /// empty or, for the integer fields, not a whole number, as happens before any template has
        /// been loaded.
        /// </summary>
        public JObject ToObject()
        {
            JObject jsonObj = new JObject();
            jsonObj["cornerRadius"] = int.Parse(cornerRadius);
            jsonObj["pushAngle1"] = double.Parse(pushAngle1);
            jsonObj["pushAngle2"] = double.Parse(pushAngle2);
            jsonObj["beforeDist2"] = int.Parse(beforeDist2);
            jsonObj["afterDist1"] = int.Parse(afterDist1);
            return jsonObj;
        }
    }
    /// <summary>
    /// WeldTemplateParam.xaml 的交互逻辑
    /// </summary>
    
    public partial class WeldTemplateParam : System.Windows.Controls.UserControl, IBaseForm
    {
        public SeriesTemplateData ViewData = new SeriesTemplateData();
        /// <summary>
        /// Keeps the SelectionChanged handler from doing anything while InitializeComponent builds
        /// the combo box, since an event raised then would reach the backend before the form is
        /// ready.
        /// </summary>
        bool _initialized = false;
        /// <summary>
        /// Turned off only while InitializeParam raises its own selection event, so that event
        /// reloads without overwriting saved data.
        /// </summary>
        bool _saveTemplate = false;
        public WeldTemplateParam()
        {
            InitializeComponent();
            _initialized = true;
            this.DataContext = ViewData;
        }

        public void InitializeParam() {
            _saveTemplate = false;

            // Passing the current item as removed and nothing as added makes the handler reload
            // data for the current SelectedIndex.
            List<object> removedItems = new List<object>() { this.cboTemplateType.SelectedItem };
            List<object> addedItems = new List<object>() { };
            cboTemplateType.RaiseEvent(new SelectionChangedEventArgs(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, removedItems, addedItems));
            _saveTemplate = true;
        }

        public void UpdateParam(string aname) {
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnImportTemplate_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Template Files|*.json";
            // The backend loads the chosen file, then only the currently selected type's data is
            // fetched into the fields.
            dialog.InitialDirectory = Proxy.GetAppData("GetRootDirPath") + "/cache/";
            dialog.Title = "请选择模板数据文件";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string selFile = dialog.FileName;
                JObject jsonObj = new JObject();
                jsonObj["filepath"] = selFile;
                Proxy.SetCmdParam("loadTemplateFile", jsonObj.ToString());
                int type = this.cboTemplateType.SelectedIndex;
                string jsonStr = Proxy.GetCmdData("templateData", type);
                JObject jsonData = JObject.Parse(jsonStr);
                ViewData.FromJsonSting(jsonStr);
            }
        }

        private void btnExportTemplate_Click(object sender, RoutedEventArgs e) {
            // Saving first makes the exported file include edits not yet sent to the backend.
            SaveCurrentTempalte();
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.InitialDirectory = Proxy.GetAppData("GetRootDirPath") + "/cache/";
            // The default name carries a timestamp to the minute, and AddExtension appends .json.
            dialog.FileName = "焊缝模板参数" + DateTime.Now.ToString("yyyy-MM-dd-HHmm");
            dialog.Filter = "Template Files|*.json";
            dialog.AddExtension = true;
            if (dialog.ShowDialog() == DialogResult.OK) {
                string saveFile = dialog.FileName;
                JObject jsonObj = new JObject();
                jsonObj["filepath"] = dialog.FileName;
                Proxy.SetCmdParam("saveTemplateFile", jsonObj.ToString());
                // Success is shown whenever the dialog is confirmed; no backend result is checked.
                System.Windows.MessageBox.Show("保存成功", "导出连续焊参数模板", MessageBoxButton.OK);
            }
        }

        private void SaveCurrentTempalte() {
            int type = this.cboTemplateType.SelectedIndex;
            JObject jsonObj = ViewData.ToObject();
            jsonObj["index"] = type;
            Proxy.SetCmdParam("saveTemplateData", jsonObj.ToString());
        }

        private void btnSaveSingleTemplate_Click(object sender, RoutedEventArgs e)
        {
            SaveCurrentTempalte();
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            // Only the current type is saved here; other types were saved when the user switched
            // away from them.
            SaveCurrentTempalte();
            Proxy.SetCmdParam("commit");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void cboTemplateType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_initialized == false){
                return;
            }
            if (_saveTemplate) {
                // For example, switching from index 0 to 2 saves the fields under index 0 before
                // loading index 2. An item not found in the list gives -1, and then nothing is
                // saved.
                int oldindex = this.cboTemplateType.Items.IndexOf(e.RemovedItems[0]);
                if (oldindex!=-1) {
                    JObject jsonObj = ViewData.ToObject();
                    jsonObj["index"] = oldindex;
                    Proxy.SetCmdParam("saveTemplateData",jsonObj.ToString());
                }
            }
            int index = (sender as System.Windows.Controls.ComboBox).SelectedIndex;
            string jsonString = Proxy.GetCmdData("templateData", index);
            // With an empty reply the fields keep showing the previous type's values.
            if (string.IsNullOrEmpty(jsonString)) {
                return;
            }
            JObject jsonData = JObject.Parse(jsonString);
            ViewData.FromJsonSting(jsonString);
        }
    }
} 
