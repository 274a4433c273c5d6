/*
 * A one-line user control that shows a region's description next to a delete button. Clicking the
 * button sends a message to ParentHandle with the image and region indices, so the parent can
 * remove that region.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace selreTia
{
    public class RegionDiscriptor : UserControl
    {
        private IntPtr parentHandle = IntPtr.Zero;
        public IntPtr ParentHandle { set { parentHandle = value; } }

        /// <summary>
        /// Both indices stay -1 until the host sets them; they are passed unchanged as wParam and
        /// lParam.
        /// </summary>
        private int imageIndex = -1;
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; } }

        private int regionIndex = -1;
        public int RegionIndex { get { return regionIndex; } set { regionIndex = value; } }

        /// <summary>
        /// Reads and writes the label directly; the label auto-sizes to its text.
        /// </summary>
        public string RegionInfo { get { return labelInfo.Text; } set { labelInfo.Text = value; } }

        public RegionDiscriptor()
        {
            InitializeComponent();
        }

        private void btnDeleteRegion_Click(object sender, EventArgs e)
        {
            // SendMessage waits until the parent window has processed the request.
            syvivia.WinAPI.SendMessage(parentHandle, 0x7017u, (IntPtr)imageIndex, (IntPtr)regionIndex);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 非安排的内容
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Button btnDeleteRegion;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ToolTip toolTip;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The button is docked left at 23 pixels wide, and the info panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panel = new System.Windows.Forms.Panel();
            panelInfo = new System.Windows.Forms.Panel();
            labelInfo = new System.Windows.Forms.Label();
            panelButton = new System.Windows.Forms.Panel();
            btnDeleteRegion = new System.Windows.Forms.Button();
            toolTip = new System.Windows.Forms.ToolTip(components);
            panel.SuspendLayout();
            panelInfo.SuspendLayout();
            panelButton.SuspendLayout();
            SuspendLayout();
            //
            // panel
            //
            panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel.Controls.Add(panelInfo);
            panel.Controls.Add(panelButton);
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Location = new System.Drawing.Point(0, 0);
            panel.Name = "panel";
            panel.Size = new System.Drawing.Size(240, 23);
            panel.TabIndex = 0;
            //
            // panelInfo
            //
            panelInfo.BackColor = System.Drawing.Color.Transparent;
            panelInfo.Controls.Add(labelInfo);
            panelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            panelInfo.Location = new System.Drawing.Point(23, 0);
            panelInfo.Name = "panelInfo";
            panelInfo.Size = new System.Drawing.Size(215, 21);
            panelInfo.TabIndex = 1;
            //
            // labelInfo
            //
            labelInfo.AutoSize = true;
            labelInfo.Location = new System.Drawing.Point(5, 5);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new System.Drawing.Size(0, 12);
            labelInfo.TabIndex = 0;
            //
            // panelButton
            //
            panelButton.Controls.Add(btnDeleteRegion);
            panelButton.Dock = System.Windows.Forms.DockStyle.Left;
            panelButton.Location = new System.Drawing.Point(0, 0);
            panelButton.Name = "panelButton";
            panelButton.Size = new System.Drawing.Size(23, 21);
            panelButton.TabIndex = 0;
            //
            // btnDeleteRegion
            //
            btnDeleteRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            btnDeleteRegion.Location = new System.Drawing.Point(0, 0);
            btnDeleteRegion.Name = "btnDeleteRegion";
            btnDeleteRegion.Size = new System.Drawing.Size(23, 21);
            btnDeleteRegion.TabIndex = 0;
            btnDeleteRegion.Text = "×";
            toolTip.SetToolTip(btnDeleteRegion, "清除区域及相关的参数");
            btnDeleteRegion.UseVisualStyleBackColor = true;
            btnDeleteRegion.Click += new System.EventHandler(btnDeleteRegion_Click);
            //
            // RegionDiscriptor
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(panel);
            Name = "RegionDiscriptor";
            Size = new System.Drawing.Size(240, 23);
            panel.ResumeLayout(false);
            panelInfo.ResumeLayout(false);
            panelInfo.PerformLayout();
            panelButton.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
