/*
 * Shows the ten entries of the model library in an owner-drawn list box and keeps the selected row
 * in step with Common.userConfig.currentModeId and the library's current model. On load, showFrm
 * reloads the library, rebuilds it if it holds fewer than 11 entries, localizes entries 1 to 10
 * and restores the saved selection. Model id n always sits on list row n-1, so every path converts
 * between them by adding or subtracting one. Double-clicking a row asks Common.frmChange to switch
 * to the model edit screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using valreVo;

namespace EvneTo
{
    public class frmModelSet : UserControl
    {
        private ListBox listBoxModels;
        private System.ComponentModel.IContainer components = null;

        public frmModelSet()
        {
            InitializeComponent();
            frmDialogBase.controlLoadStyle(this);

        }

        private void frmModelSet_Load(object sender, EventArgs e)
        {
            showFrm();
        }

        /// <summary>
        /// Lets outside code force a selection and lock or unlock the list; an id outside 1..10 is
        /// logged and replaced by 1, and the list's enabled state is applied even when the id is
        /// unchanged.
        /// </summary>
        public void setFrmStatu(bool aEnableSelected, int aCurSelectedModelId)
        {
            if (aCurSelectedModelId == 0)//非法输入，不设置。
            {
                return;
            }

            if (Common.userConfig.currentModeId != aCurSelectedModelId)
            {
                //选择错误修正
                if (aCurSelectedModelId < 1 || aCurSelectedModelId > 10)
                {
                    TLogView.log(TLogLevel.error,
                        "模板id超出模板库限制," + aCurSelectedModelId.ToString() + "重置为模板1");
                    aCurSelectedModelId = 1;
                    Common.userConfig.currentModeId = aCurSelectedModelId;
                    // Assigning SelectedIndex raises SelectedIndexChanged when the row changes,
                    // which writes the config again and calls setCurrentModel.
                    listBoxModels.SelectedIndex = 0;
                }
                else
                {
                    Common.userConfig.currentModeId = aCurSelectedModelId; //修正配置文档
                    listBoxModels.SelectedIndex = Common.userConfig.currentModeId - 1;
                }
            }
            listBoxModels.Enabled = aEnableSelected;
        }

        public void showFrm() //启动时，群数据初始化
        {
            // Entry 0 of the loaded list is never shown; only entries 1 to 10 are used, so at
            // least 11 entries are needed.
            List<string> aModels = Common.modelLibrary.loadAllModel();
            listBoxModels.Items.Clear();

            if (aModels.Count() == 0)
            {
                listBoxModels.SelectedIndex = -1;
            }

            //保证模板库正确
            if (aModels.Count() < 11)
            {
                //进行模板库的文件修复
                if (!Common.modelLibrary.rebuildModelLibrary())
                {
                    TLogView.log(TLogLevel.error, "模板库创建失败");
                    return;
                }
                aModels = Common.modelLibrary.loadAllModel();
            }

            // Row i-1 receives entry i, giving model id i on row i-1; each fixed word found in an
            // entry is swapped for its localized text.
            for (int i = 1; i < 11; i++)
            {
                aModels[i] = listBoxModels_ReplaceString(aModels[i], "模板");
                aModels[i] = listBoxModels_ReplaceString(aModels[i], "内角");
                aModels[i] = listBoxModels_ReplaceString(aModels[i], "搭接");
                aModels[i] = listBoxModels_ReplaceString(aModels[i], "上");
                aModels[i] = listBoxModels_ReplaceString(aModels[i], "中");
                aModels[i] = listBoxModels_ReplaceString(aModels[i], "下");
                listBoxModels.Items.Add(aModels[i]);
            }

            //修正显示边界
            Common.userConfig.currentModeId = Math.Min(Common.userConfig.currentModeId, 10);
            Common.userConfig.currentModeId = Math.Max(Common.userConfig.currentModeId, 1);

            Common.modelLibrary.setCurrentModel(Common.userConfig.currentModeId);
            listBoxModels.SelectedIndex = Common.userConfig.currentModeId - 1;
        }

        private void listBoxModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Row index to model id is +1, the inverse of the -1 used when selecting.
            Common.userConfig.currentModeId = listBoxModels.SelectedIndex + 1;
            Common.modelLibrary.setCurrentModel(Common.userConfig.currentModeId);
        }

        private void listBoxModels_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            listBoxModels.ItemHeight = 25;
            var p = new Pen(Color.DarkGray, 1);
            e.Graphics.DrawRectangle(p, e.Bounds);
            var stringSize = e.Graphics.MeasureString(listBoxModels.Items[e.Index].ToString(), e.Font);
            // Offset that centers the text vertically, e.g. text 12 high gives |25-12|/2 = 6.5,
            // truncated to 6, plus 2, so it is drawn 8 pixels down.
            var aMove = (Int32)(Math.Abs(listBoxModels.ItemHeight - stringSize.Height) / 2) + 2;
            Rectangle rec2 =
                new Rectangle(e.Bounds.X, e.Bounds.Y + aMove, e.Bounds.Width, e.Bounds.Height);

            e.Graphics.DrawString(listBoxModels.Items[e.Index].ToString(), e.Font, Brushes.White, rec2);
        }

        private void listBoxModels_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Common.frmChange.Invoke(TFrmType.eModelEdit); //先打开模板编辑界面
        }

        string listBoxModels_ReplaceString(string input, string target)
        {
            // An entry is left unchanged when it lacks the word or the localized text is empty, so
            // a missing translation never blanks part of the entry.
            if (input.Contains(target) && LanguageHelper.LoadStringLang(target)!="")
            {
                return input.Replace(target, LanguageHelper.LoadStringLang(target));
            }
            return input;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxModels = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxModels
            // 
            this.listBoxModels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxModels.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxModels.FormattingEnabled = true;
            this.listBoxModels.ItemHeight = 25;
            this.listBoxModels.Location = new System.Drawing.Point(0, 0);
            this.listBoxModels.Name = "listBoxModels";
            this.listBoxModels.Size = new System.Drawing.Size(265, 391);
            this.listBoxModels.TabIndex = 6;
            this.listBoxModels.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxModels_DrawItem);
            this.listBoxModels.SelectedIndexChanged += new System.EventHandler(this.listBoxModels_SelectedIndexChanged);
            this.listBoxModels.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxModels_MouseDoubleClick);
            // 
            // frmModelSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxModels);
            this.Name = "frmModelSet";
            this.Size = new System.Drawing.Size(265, 391);
            this.Load += new System.EventHandler(this.frmModelSet_Load);
            this.ResumeLayout(false);
        }
    }
}
