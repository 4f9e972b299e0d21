namespace EvneTo
{
    partial class frmDebug
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnReconnectCamera = new System.Windows.Forms.Button();
            btnAlgorithmTest = new System.Windows.Forms.Button();
            btnBinding = new System.Windows.Forms.Button();
            btnPointCloudDataCollection = new System.Windows.Forms.Button();
            btnPointCloudDatasetTest = new System.Windows.Forms.Button();
            btnAutoHandEyeCaliDebug = new System.Windows.Forms.Button();
            btnReturn = new System.Windows.Forms.Button();
            btnLogDisplay = new System.Windows.Forms.Button();
            btnRoughLocateTest = new System.Windows.Forms.Button();
            btnTest = new System.Windows.Forms.Button();
            btnSetUserFlyPara = new System.Windows.Forms.Button();
            btnTestTcp = new System.Windows.Forms.Button();
            btnRoughLocateBatchTest = new System.Windows.Forms.Button();
            btnButtWeldParamSet = new System.Windows.Forms.Button();
            btnThirdCamControl = new System.Windows.Forms.Button();
            btnGrooveDetect = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // btnReconnectCamera
            // 
            btnReconnectCamera.Dock = System.Windows.Forms.DockStyle.Top;
            btnReconnectCamera.Location = new System.Drawing.Point(0, 0);
            btnReconnectCamera.Margin = new System.Windows.Forms.Padding(2);
            btnReconnectCamera.Name = "btnReconnectCamera";
            btnReconnectCamera.Size = new System.Drawing.Size(236, 30);
            btnReconnectCamera.TabIndex = 1;
            btnReconnectCamera.Text = "重连相机";
            btnReconnectCamera.UseVisualStyleBackColor = true;
            btnReconnectCamera.Click += btnReconnectCamera_Click;
            // 
            // btnAlgorithmTest
            // 
            btnAlgorithmTest.Dock = System.Windows.Forms.DockStyle.Top;
            btnAlgorithmTest.Location = new System.Drawing.Point(0, 30);
            btnAlgorithmTest.Margin = new System.Windows.Forms.Padding(2);
            btnAlgorithmTest.Name = "btnAlgorithmTest";
            btnAlgorithmTest.Size = new System.Drawing.Size(236, 30);
            btnAlgorithmTest.TabIndex = 2;
            btnAlgorithmTest.Text = "识别算法测试";
            btnAlgorithmTest.UseVisualStyleBackColor = true;
            btnAlgorithmTest.Click += btnAlgorithmTest_Click;
            // 
            // btnBinding
            // 
            btnBinding.Dock = System.Windows.Forms.DockStyle.Top;
            btnBinding.Location = new System.Drawing.Point(0, 60);
            btnBinding.Margin = new System.Windows.Forms.Padding(2);
            btnBinding.Name = "btnBinding";
            btnBinding.Size = new System.Drawing.Size(236, 30);
            btnBinding.TabIndex = 3;
            btnBinding.Text = "机械臂-设备绑定";
            btnBinding.UseVisualStyleBackColor = true;
            btnBinding.Click += btnBinding_Click;
            // 
            // btnPointCloudDataCollection
            // 
            btnPointCloudDataCollection.Dock = System.Windows.Forms.DockStyle.Top;
            btnPointCloudDataCollection.Location = new System.Drawing.Point(0, 90);
            btnPointCloudDataCollection.Margin = new System.Windows.Forms.Padding(2);
            btnPointCloudDataCollection.Name = "btnPointCloudDataCollection";
            btnPointCloudDataCollection.Size = new System.Drawing.Size(236, 30);
            btnPointCloudDataCollection.TabIndex = 4;
            btnPointCloudDataCollection.Text = "飞行数据采集";
            btnPointCloudDataCollection.UseVisualStyleBackColor = true;
            btnPointCloudDataCollection.Click += btnPointCloudDataCollection_Click;
            // 
            // btnPointCloudDatasetTest
            // 
            btnPointCloudDatasetTest.Dock = System.Windows.Forms.DockStyle.Top;
            btnPointCloudDatasetTest.Location = new System.Drawing.Point(0, 120);
            btnPointCloudDatasetTest.Margin = new System.Windows.Forms.Padding(2);
            btnPointCloudDatasetTest.Name = "btnPointCloudDatasetTest";
            btnPointCloudDatasetTest.Size = new System.Drawing.Size(236, 30);
            btnPointCloudDatasetTest.TabIndex = 6;
            btnPointCloudDatasetTest.Text = "飞行数据集测试";
            btnPointCloudDatasetTest.UseVisualStyleBackColor = true;
            btnPointCloudDatasetTest.Click += btnPointCloudDatasetTest_Click;
            // 
            // btnAutoHandEyeCaliDebug
            // 
            btnAutoHandEyeCaliDebug.Dock = System.Windows.Forms.DockStyle.Top;
            btnAutoHandEyeCaliDebug.Location = new System.Drawing.Point(0, 150);
            btnAutoHandEyeCaliDebug.Margin = new System.Windows.Forms.Padding(2);
            btnAutoHandEyeCaliDebug.Name = "btnAutoHandEyeCaliDebug";
            btnAutoHandEyeCaliDebug.Size = new System.Drawing.Size(236, 30);
            btnAutoHandEyeCaliDebug.TabIndex = 7;
            btnAutoHandEyeCaliDebug.Text = "自动手眼标定调试";
            btnAutoHandEyeCaliDebug.UseVisualStyleBackColor = true;
            btnAutoHandEyeCaliDebug.Click += btnAutoHandEyeCaliDebug_Click;
            // 
            // btnReturn
            // 
            btnReturn.Dock = System.Windows.Forms.DockStyle.Bottom;
            btnReturn.Location = new System.Drawing.Point(0, 471);
            btnReturn.Margin = new System.Windows.Forms.Padding(2);
            btnReturn.Name = "btnReturn";
            btnReturn.Size = new System.Drawing.Size(236, 30);
            btnReturn.TabIndex = 9;
            btnReturn.Text = "返回主界面";
            btnReturn.UseVisualStyleBackColor = true;
            btnReturn.Click += btnReturn_Click;
            // 
            // btnLogDisplay
            // 
            btnLogDisplay.Dock = System.Windows.Forms.DockStyle.Top;
            btnLogDisplay.Location = new System.Drawing.Point(0, 240);
            btnLogDisplay.Margin = new System.Windows.Forms.Padding(2);
            btnLogDisplay.Name = "btnLogDisplay";
            btnLogDisplay.Size = new System.Drawing.Size(236, 30);
            btnLogDisplay.TabIndex = 11;
            btnLogDisplay.Text = "底层日志显示";
            btnLogDisplay.UseVisualStyleBackColor = true;
            btnLogDisplay.Click += btnLogDisplay_Click;
            // 
            // btnRoughLocateTest
            // 
            btnRoughLocateTest.Dock = System.Windows.Forms.DockStyle.Top;
            btnRoughLocateTest.Location = new System.Drawing.Point(0, 180);
            btnRoughLocateTest.Name = "btnRoughLocateTest";
            btnRoughLocateTest.Size = new System.Drawing.Size(236, 30);
            btnRoughLocateTest.TabIndex = 13;
            btnRoughLocateTest.Text = "寻缝器初定位调试";
            btnRoughLocateTest.UseVisualStyleBackColor = true;
            btnRoughLocateTest.Click += btnRoughLocateTest_Click;
            // 
            // btnTest
            // 
            btnTest.Dock = System.Windows.Forms.DockStyle.Top;
            btnTest.Location = new System.Drawing.Point(0, 270);
            btnTest.Margin = new System.Windows.Forms.Padding(2);
            btnTest.Name = "btnTest";
            btnTest.Size = new System.Drawing.Size(236, 30);
            btnTest.TabIndex = 14;
            btnTest.Text = "测试按钮";
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Click += btnTest_Click;
            // 
            // btnSetUserFlyPara
            // 
            btnSetUserFlyPara.Dock = System.Windows.Forms.DockStyle.Top;
            btnSetUserFlyPara.Location = new System.Drawing.Point(0, 300);
            btnSetUserFlyPara.Name = "btnSetUserFlyPara";
            btnSetUserFlyPara.Size = new System.Drawing.Size(236, 30);
            btnSetUserFlyPara.TabIndex = 15;
            btnSetUserFlyPara.Text = "飞行焊缝识别参数设置";
            btnSetUserFlyPara.UseVisualStyleBackColor = true;
            btnSetUserFlyPara.Click += btnSetUserFlyPara_Click;
            // 
            // btnTestTcp
            // 
            btnTestTcp.Dock = System.Windows.Forms.DockStyle.Top;
            btnTestTcp.Location = new System.Drawing.Point(0, 330);
            btnTestTcp.Name = "btnTestTcp";
            btnTestTcp.Size = new System.Drawing.Size(236, 30);
            btnTestTcp.TabIndex = 16;
            btnTestTcp.Text = "TCP指令测试";
            btnTestTcp.UseVisualStyleBackColor = true;
            btnTestTcp.Click += btnTestTcp_Click;
            // 
            // btnRoughLocateBatchTest
            // 
            btnRoughLocateBatchTest.Dock = System.Windows.Forms.DockStyle.Top;
            btnRoughLocateBatchTest.Location = new System.Drawing.Point(0, 210);
            btnRoughLocateBatchTest.Name = "btnRoughLocateBatchTest";
            btnRoughLocateBatchTest.Size = new System.Drawing.Size(236, 30);
            btnRoughLocateBatchTest.TabIndex = 17;
            btnRoughLocateBatchTest.Text = "寻缝器初定位批量测试";
            btnRoughLocateBatchTest.UseVisualStyleBackColor = true;
            btnRoughLocateBatchTest.Click += btnRoughLocateBatchTest_Click;
            // 
            // btnButtWeldParamSet
            // 
            btnButtWeldParamSet.Dock = System.Windows.Forms.DockStyle.Top;
            btnButtWeldParamSet.Location = new System.Drawing.Point(0, 360);
            btnButtWeldParamSet.Name = "btnButtWeldParamSet";
            btnButtWeldParamSet.Size = new System.Drawing.Size(236, 32);
            btnButtWeldParamSet.TabIndex = 18;
            btnButtWeldParamSet.Text = "对接飞行参数设置";
            btnButtWeldParamSet.UseVisualStyleBackColor = true;
            btnButtWeldParamSet.Click += btnButtWeldParamSet_Click;
            // 
            // btnThirdCamControl
            // 
            btnThirdCamControl.Dock = System.Windows.Forms.DockStyle.Top;
            btnThirdCamControl.Location = new System.Drawing.Point(0, 392);
            btnThirdCamControl.Name = "btnThirdCamControl";
            btnThirdCamControl.Size = new System.Drawing.Size(236, 30);
            btnThirdCamControl.TabIndex = 19;
            btnThirdCamControl.Text = "第三方线扫相机控制";
            btnThirdCamControl.UseVisualStyleBackColor = true;
            btnThirdCamControl.Click += btnThirdCamControl_Click;
            // 
            // btnGrooveDetect
            // 
            btnGrooveDetect.Dock = System.Windows.Forms.DockStyle.Top;
            btnGrooveDetect.Location = new System.Drawing.Point(0, 422);
            btnGrooveDetect.Name = "btnGrooveDetect";
            btnGrooveDetect.Size = new System.Drawing.Size(236, 30);
            btnGrooveDetect.TabIndex = 20;
            btnGrooveDetect.Text = "箱型柱坡口识别调试";
            btnGrooveDetect.UseVisualStyleBackColor = true;
            btnGrooveDetect.Click += btnGrooveDetect_Click;
            // 
            // frmDebug
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btnGrooveDetect);
            Controls.Add(btnThirdCamControl);
            Controls.Add(btnButtWeldParamSet);
            Controls.Add(btnTestTcp);
            Controls.Add(btnSetUserFlyPara);
            Controls.Add(btnTest);
            Controls.Add(btnLogDisplay);
            Controls.Add(btnRoughLocateBatchTest);
            Controls.Add(btnRoughLocateTest);
            Controls.Add(btnReturn);
            Controls.Add(btnAutoHandEyeCaliDebug);
            Controls.Add(btnPointCloudDatasetTest);
            Controls.Add(btnPointCloudDataCollection);
            Controls.Add(btnBinding);
            Controls.Add(btnAlgorithmTest);
            Controls.Add(btnReconnectCamera);
            Name = "frmDebug";
            Size = new System.Drawing.Size(236, 501);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnReconnectCamera;
        private System.Windows.Forms.Button btnAlgorithmTest;
        private System.Windows.Forms.Button btnBinding;
        private System.Windows.Forms.Button btnPointCloudDataCollection;
        private System.Windows.Forms.Button btnPointCloudDatasetTest;
        private System.Windows.Forms.Button btnAutoHandEyeCaliDebug;
        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.Button btnLogDisplay;
        private System.Windows.Forms.Button btnRoughLocateTest;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnSetUserFlyPara;
        private System.Windows.Forms.Button btnTestTcp;
        private System.Windows.Forms.Button btnRoughLocateBatchTest;
        private System.Windows.Forms.Button btnButtWeldParamSet;
        private System.Windows.Forms.Button btnThirdCamControl;
        private System.Windows.Forms.Button btnGrooveDetect;
    }
}
