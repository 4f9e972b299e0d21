/*
 * Shows and edits the three feature points of each of the two park faces in six point controls.
 * UpdateParam fills them from JSON nested as face, then point. Commit packs the controls back into
 * the same shape and sends it as "caliPark" before returning to the weld list.
 */
using DigitalTwin.SelfUI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    /// <summary>
    /// Interaction logic for CaliPark.xaml
    /// </summary>
    public partial class CaliPark : UserControl,IBaseForm
    {
        public CaliPark()
        {
            InitializeComponent();
        }

        public void InitializeParam() { }
        public void UpdateParam(string paramStr)
        {
            /// 靠栅标定数据为二维数组：第一个维度为靠栅的两个面：1位于丫形拐角处靠栅面，2位于正对机身的主靠栅面
            /// 参照
            //{"Points":[[[0.9248947429656982;0.4967402219772339;0.8124253749847412];[1.001552700996399;0.5054088830947876;0.7909237742424011];[0.8970112204551697;0.5080408453941345;0.8924799561500549]];[[0.8472781777381897;0.5803052186965942;0.8929476141929626];[0.8418413400650024;0.6088050603866577;0.8533692359924316];[0.8019310832023621;0.6939470767974854;0.8783538937568665]]]}
            // 向靠栅面板上画靠栅曲面的三个特征点坐标
            // 找到 靠栅1 的一组pnt并设置上去
            try
            {
                // Very short input such as "{}" is skipped without a log entry.
                if (paramStr.Length < 3)
                    return;
                JObject main_json = JObject.Parse(paramStr);
                // A missing "Points" key, fewer than two faces or fewer than three points throws
                // into the catch below. Controls filled before the failure keep their new values.
                JArray AllPnt = JArray.FromObject(main_json["Points"]);
                // 丫型靠栅 靠上机身的那个面
                JArray pnt_array_1 = JArray.FromObject(AllPnt[0]);
                JArray pnt1 = JArray.FromObject(pnt_array_1[0]);
                crpFace1P1.SetPntData(pnt1);
                JArray pnt2 = JArray.FromObject(pnt_array_1[1]);
                crpFace1P2.SetPntData(pnt2);
                JArray pnt3 = JArray.FromObject(pnt_array_1[2]);
                crpFace1P3.SetPntData(pnt3);
                // 丫型靠栅 靠1轴那个面
                JArray pnt_array_2 = JArray.FromObject(AllPnt[1]);
                JArray pnt4 = JArray.FromObject(pnt_array_2[0]);
                crpFace2P1.SetPntData(pnt4);
                JArray pnt5 = JArray.FromObject(pnt_array_2[1]);
                crpFace2P2.SetPntData(pnt5);
                JArray pnt6 = JArray.FromObject(pnt_array_2[2]);
                crpFace2P3.SetPntData(pnt6);
            }
            catch { Proxyer.Proxy.AddRecordLog("靠栅初始数据错误"); }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Proxyer.Proxy.SetCmdParam("cancel");
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }

        private void btnCommit_Click(object sender, RoutedEventArgs e)
        {
            // Points are added face 1 first, then in point order, matching the indexes UpdateParam
            // reads, so data loaded here returns in the same layout.
            JArray AllPnt = new JArray() { };
            JArray pnt_array_1 = new JArray() { };
            JArray pnt_array_2 = new JArray() { };
            pnt_array_1.Add(crpFace1P1.GetPntData());
            pnt_array_1.Add(crpFace1P2.GetPntData());
            pnt_array_1.Add(crpFace1P3.GetPntData());
            pnt_array_2.Add(crpFace2P1.GetPntData());
            pnt_array_2.Add(crpFace2P2.GetPntData());
            pnt_array_2.Add(crpFace2P3.GetPntData());
            AllPnt.Add(pnt_array_1);
            AllPnt.Add(pnt_array_2);
            // The form switches back without checking any result, unlike the middle park form.
            Proxyer.Proxy.SetCmdParam("caliPark", AllPnt.ToString());
            MainWindow.GetInstance().SetCurLeftForm("weldListForm");
        }
    }
}
