/*
 * Holds three calibration pairs, each a simulated point and a real (work) point given as x, y, z.
 * A simulated point arrives through updateUpdateSelectedPnt, goes into whichever of three
 * radio-selected slots is checked, and is sent back to the proxy as a "selectPt" command. A real
 * point is fetched from the proxy's "GetTcpPt" data when a copy button is clicked. Get3Pt exports
 * all eighteen values as JSON, and Set3Pt loads them from a differently shaped object.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace DigitalTwin.SelfUI
{
    /// <summary>
    /// Cali3PtControl.xaml 的交互逻辑
    /// </summary>
    public partial class Cali3PtControl : UserControl
    {
        /// <summary>
        /// Last simulated point received; updateSelectPt copies it into the checked slot.
        /// </summary>
        public double simPtX  = 0;
        public double simPtY  = 0;
        public double simPtZ  = 0;
        /// <summary>
        /// Last TCP point read from the proxy. The copy handlers read these right after
        /// UpdateTcpPnt fills them, so that order matters.
        /// </summary>
        public double realPtX = 0;
        public double realPtY = 0;
        public double realPtZ = 0;
        /// <summary>
        /// Base index added to 1, 2 or 3 when asking the proxy for a TCP point; with 4, the second
        /// copy button requests index 6.
        /// </summary>
        public int TCPoffset  = 0;

        public Cali3PtControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// An empty reply leaves the realPt fields untouched, so the calling copy handler writes
        /// the previous point again. A non-empty reply must be JSON with a "pnt" array of at least
        /// three numbers.
        /// </summary>
        private void UpdateTcpPnt(int index)
        {
            string tcpCmd = Proxyer.Proxy.GetCmdData("GetTcpPt", index);
            if (tcpCmd.Length > 0)
            {
                JObject tcpNode = JObject.Parse(tcpCmd);
                JArray tcpArr = JArray.FromObject(tcpNode["pnt"]);
                updateUpdateTcpPnt(tcpArr);
            }
        }
        private void copyTCP1_Click(object sender, RoutedEventArgs e)
        {
            UpdateTcpPnt(TCPoffset+1);
            realX1.Value = realPtX;
            realY1.Value = realPtY;
            realZ1.Value = realPtZ;
        }

        private void copyTCP2_Click(object sender, RoutedEventArgs e)
        {
            UpdateTcpPnt(TCPoffset+2);
            realX2.Value = realPtX;
            realY2.Value = realPtY;
            realZ2.Value = realPtZ;
        }

        private void copyTCP3_Click(object sender, RoutedEventArgs e)
        {
            UpdateTcpPnt(TCPoffset+3);
            realX3.Value = realPtX;
            realY3.Value = realPtY;
            realZ3.Value = realPtZ;
        }

        /// <summary>
        /// Output keys are simPt1..3 and workPt1..3, each a three-element array. This is not the
        /// "sim"/"real" shape that Set3Pt reads, so its result cannot be passed straight back to
        /// Set3Pt.
        /// </summary>
        public JObject Get3Pt()
        {
            dynamic node = new JObject();
            List<double> pt1 = new List<double>() { (double)this.simX1.Value, (double)this.simY1.Value, (double)this.simZ1.Value };
            List<double> pt2 = new List<double>() { (double)this.simX2.Value, (double)this.simY2.Value, (double)this.simZ2.Value };
            List<double> pt3 = new List<double>() { (double)this.simX3.Value, (double)this.simY3.Value, (double)this.simZ3.Value };

            List<double> pt1Work = new List<double>() { (double)this.realX1.Value, (double)this.realY1.Value, (double)this.realZ1.Value };
            List<double> pt2Work = new List<double>() { (double)this.realX2.Value, (double)this.realY2.Value, (double)this.realZ2.Value };
            List<double> pt3Work = new List<double>() { (double)this.realX3.Value, (double)this.realY3.Value, (double)this.realZ3.Value };
            node.simPt1  = new JArray(pt1);
            node.simPt2  = new JArray(pt2);
            node.simPt3  = new JArray(pt3);
            node.workPt1 = new JArray(pt1Work);
            node.workPt2 = new JArray(pt2Work);
            node.workPt3 = new JArray(pt3Work);
            return node;
        }

        /// <summary>
        /// Returns without changing anything unless both "sim" and "real" exist and each holds pt1,
        /// pt2 and pt3.
        /// </summary>
        public void Set3Pt(JObject a_param)
        {
            if (!a_param.ContainsKey("sim"))
            {
                return;
            }
            if (!a_param.ContainsKey("real"))
            {
                return;
            }
            JObject sim  = (JObject)a_param["sim"];
            if (!sim.ContainsKey("pt1")|| !sim.ContainsKey("pt2") || !sim.ContainsKey("pt3"))
            {
                return;
            }
            JObject real = (JObject)a_param["real"];
            if (!real.ContainsKey("pt1") || !real.ContainsKey("pt2") || !real.ContainsKey("pt3"))
            {
                return;
            }
            // Each array is read as x, y, z at indices 0 to 2. An array shorter than three throws
            // from the indexer after the earlier slots have already been set.
            JArray pt1 = JArray.FromObject(sim["pt1"]);
            simX1.Value = (double)pt1[0];
            simY1.Value = (double)pt1[1];
            simZ1.Value = (double)pt1[2];
            JArray pt2 = JArray.FromObject(sim["pt2"]);
            simX2.Value = (double)pt2[0];
            simY2.Value = (double)pt2[1];
            simZ2.Value = (double)pt2[2];
            JArray pt3 = JArray.FromObject(sim["pt3"]);
            simX3.Value = (double)pt3[0];
            simY3.Value = (double)pt3[1];
            simZ3.Value = (double)pt3[2];
            pt1 = JArray.FromObject(real["pt1"]);
            realX1.Value = (double)pt1[0];
            realY1.Value = (double)pt1[1];
            realZ1.Value = (double)pt1[2];
            pt2 = JArray.FromObject(real["pt2"]);
            realX2.Value = (double)pt2[0];
            realY2.Value = (double)pt2[1];
            realZ2.Value = (double)pt2[2];
            pt3 = JArray.FromObject(real["pt3"]);
            realX3.Value = (double)pt3[0];
            realY3.Value = (double)pt3[1];
            realZ3.Value = (double)pt3[2];
        }

        /// <summary>
        /// Only the first checked radio button counts. Its slot gets the buffered point, and the
        /// proxy receives {x, y, z, idx} with idx 1, 2 or 3. With no button checked, nothing is
        /// written or sent.
        /// </summary>
        public void updateSelectPt()
        {
            dynamic json = new JObject();
            json.x = this.simPtX;
            json.y = this.simPtY;
            json.z = this.simPtZ;

            if (this.radioPt1.IsChecked == true)
            {
                this.simX1.Value = this.simPtX;
                this.simY1.Value = this.simPtY;
                this.simZ1.Value = this.simPtZ;
                json.idx = 1;
                Proxyer.Proxy.SetCmdParam("selectPt", json.ToString());
            }
            else if (this.radioPt2.IsChecked == true)
            {
                this.simX2.Value = this.simPtX;
                this.simY2.Value = this.simPtY;
                this.simZ2.Value = this.simPtZ;
                json.idx = 2;
                Proxyer.Proxy.SetCmdParam("selectPt", json.ToString());
            }
            else if (this.radioPt3.IsChecked == true)
            {
                this.simX3.Value = this.simPtX;
                this.simY3.Value = this.simPtY;
                this.simZ3.Value = this.simPtZ;
                json.idx = 3;
                Proxyer.Proxy.SetCmdParam("selectPt", json.ToString());
            }
        }
        /// <summary>
        /// Buffers the first three elements, then applies them at once through updateSelectPt.
        /// </summary>
        public void updateUpdateSelectedPnt(JArray arr)
        {
            simPtX = (double)arr[0];
            simPtY = (double)arr[1];
            simPtZ = (double)arr[2];
            updateSelectPt();
        }
        /// <summary>
        /// Only buffers the point; the displayed real values change later, when a copy handler
        /// reads these fields.
        /// </summary>
        public void updateUpdateTcpPnt(JArray arr)
        {
            realPtX = (double)arr[0];
            realPtY = (double)arr[1];
            realPtZ = (double)arr[2];
        }
        /// <summary>
        /// Expects a flat array of at least nine numbers: indices 0-2 fill point 1, 3-5 point 2 and
        /// 6-8 point 3. Only the simulated slots are set, and no command is sent.
        /// </summary>
        public void updateAllPnts(JArray arr)
        {
            simX1.Value = (double)arr[0];
            simY1.Value = (double)arr[1];
            simZ1.Value = (double)arr[2];
            simX2.Value = (double)arr[3];
            simY2.Value = (double)arr[4];
            simZ2.Value = (double)arr[5];
            simX3.Value = (double)arr[6];
            simY3.Value = (double)arr[7];
            simZ3.Value = (double)arr[8];
        }
    }
}
