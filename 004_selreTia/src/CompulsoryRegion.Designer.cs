namespace selreTia
{
    partial class CompulsoryRegion
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelBackground = new System.Windows.Forms.Panel();
            this.labelRegionName = new System.Windows.Forms.Label();
            this.pictureBoxState = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxState)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBackground
            // 
            this.panelBackground.Controls.Add(this.labelRegionName);
            this.panelBackground.Controls.Add(this.pictureBoxState);
            this.panelBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackground.Location = new System.Drawing.Point(0, 0);
            this.panelBackground.Name = "panelBackground";
            this.panelBackground.Size = new System.Drawing.Size(145, 16);
            this.panelBackground.TabIndex = 1;
            // 
            // labelRegionName
            // 
            this.labelRegionName.AutoSize = true;
            this.labelRegionName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelRegionName.Location = new System.Drawing.Point(20, 2);
            this.labelRegionName.Name = "labelRegionName";
            this.labelRegionName.Size = new System.Drawing.Size(125, 12);
            this.labelRegionName.TabIndex = 1;
            this.labelRegionName.Text = "正面特征区域（必选）";
            this.labelRegionName.Click += new System.EventHandler(this.labelRegionName_Click);
            // 
            // pictureBoxState
            // 
            this.pictureBoxState.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxState.Image = global::selreTia.Properties.Resources.templ_region_notset;
            this.pictureBoxState.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxState.Name = "pictureBoxState";
            this.pictureBoxState.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxState.TabIndex = 0;
            this.pictureBoxState.TabStop = false;
            this.pictureBoxState.Click += new System.EventHandler(this.pictureBoxState_Click);
            // 
            // CompulsoryRegion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBackground);
            this.Name = "CompulsoryRegion";
            this.Size = new System.Drawing.Size(145, 16);
            this.Load += new System.EventHandler(this.CompulsoryRegion_Load);
            this.panelBackground.ResumeLayout(false);
            this.panelBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxState)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public string RegionState
        {
            set
            {
                this.state = value;
            }
        }

        public int RegionScore
        {
            set
            {
                this.score = value;
                if (value == 0)
                {
                    this.pictureBoxState.Image = global::selreTia.Properties.Resources.templ_region_notset;
                }
                else if (value == 50)
                {
                    this.pictureBoxState.Image = global::selreTia.Properties.Resources.templ_region_error;
                }
                else
                {
                    this.pictureBoxState.Image = global::selreTia.Properties.Resources.templ_region_setted;
                }
            }
        }

        public string RegionName    {
            set
            {
                this.name = value;
                this.labelRegionName.Text = value + "（必选）";
            }
        }

        private string state = string.Empty;
        private string name = string.Empty;
        
        private int score = 0;
        private System.Windows.Forms.Panel panelBackground;
        private System.Windows.Forms.Label labelRegionName;
        private System.Windows.Forms.PictureBox pictureBoxState;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
