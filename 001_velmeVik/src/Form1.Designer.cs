using System;
using System.Windows.Forms;

namespace velmeVik
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NotifyIcon syviviaAppletSetupNotifyIcon;
        private ContextMenuStrip syviviaAppletSetupContextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuSetup;
        private System.Windows.Forms.ToolStripMenuItem menuQuit;
        private System.Windows.Forms.ToolStripMenuItem menuUpdate;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuSetImageFolder;
        private System.Windows.Forms.Timer timer;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.syviviaAppletSetupNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.syviviaAppletSetupContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSetup = new ToolStripMenuItem();
            this.menuSetImageFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.syviviaAppletSetupContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // syviviaAppletSetupNotifyIcon
            // 
            this.syviviaAppletSetupNotifyIcon.ContextMenuStrip = this.syviviaAppletSetupContextMenu;
            this.syviviaAppletSetupNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("syviviaAppletSetupNotifyIcon.Icon")));
            this.syviviaAppletSetupNotifyIcon.Text = "星辰小程序监控";
            this.syviviaAppletSetupNotifyIcon.Visible = true;
            // 
            // syviviaAppletSetupContextMenu
            // 
            this.syviviaAppletSetupContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSetup,
            this.menuHelp,
            this.menuUpdate,
            this.menuQuit});
            this.syviviaAppletSetupContextMenu.Name = "syviviaAppletSetupContextMenu";
            this.syviviaAppletSetupContextMenu.Size = new System.Drawing.Size(181, 114);


            // menuSetup
            this.menuSetup.DropDownItems.Add(this.menuSetImageFolder);
            this.menuSetup.Name = "menuSetup";
            this.menuSetup.Size = new System.Drawing.Size(180, 22);
            this.menuSetup.Text = "高级设置";
            this.menuSetup.Click += new System.EventHandler(this.menuSetup_Click);

            // menuSetImageFolder
            // 
            this.menuSetImageFolder.Name = "menuSetImageFolder";
            this.menuSetImageFolder.Size = new System.Drawing.Size(180, 22);
            this.menuSetImageFolder.Text = "图像文件夹";
            this.menuSetImageFolder.Click += new System.EventHandler(this.menuSetImageFolder_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(180, 22);
            this.menuHelp.Text = "帮助文档";
            this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
            // 
            // menuUpdate
            // 
            this.menuUpdate.Name = "menuUpdate";
            this.menuUpdate.Size = new System.Drawing.Size(180, 22);
            this.menuUpdate.Text = "检查更新";
            this.menuUpdate.Click += new System.EventHandler(this.menuUpdate_Click);
            // 
            // menuQuit
            // 
            this.menuQuit.Name = "menuQuit";
            this.menuQuit.Size = new System.Drawing.Size(180, 22);
            this.menuQuit.Text = "退出程序";
            this.menuQuit.Click += new System.EventHandler(this.menuQuit_Click);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(267, 63);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.Text = "星辰小程序监控";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.syviviaAppletSetupContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
