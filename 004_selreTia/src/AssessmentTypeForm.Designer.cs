namespace selreTia
{
    partial class AssessmentTypeForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.Windows.Forms.DataGridView dgvTHDADF;
        private System.Windows.Forms.GroupBox gbType;
        private System.Windows.Forms.RadioButton rbAnswer;
        private System.Windows.Forms.RadioButton rbContent;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.DataGridViewTextBoxColumn TH;
        private System.Windows.Forms.DataGridViewTextBoxColumn TX;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbSubject;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvTHDADF = new System.Windows.Forms.DataGridView();
            this.TH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbType = new System.Windows.Forms.GroupBox();
            this.rbAnswer = new System.Windows.Forms.RadioButton();
            this.rbContent = new System.Windows.Forms.RadioButton();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbSubject = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTHDADF)).BeginInit();
            this.gbType.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvTHDADF
            // 
            this.dgvTHDADF.AllowUserToAddRows = false;
            this.dgvTHDADF.AllowUserToDeleteRows = false;
            this.dgvTHDADF.AllowUserToResizeRows = false;
            this.dgvTHDADF.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTHDADF.BackgroundColor = System.Drawing.Color.White;
            this.dgvTHDADF.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvTHDADF.ColumnHeadersHeight = 30;
            this.dgvTHDADF.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TH,
            this.TX});
            this.dgvTHDADF.Location = new System.Drawing.Point(7, 13);
            this.dgvTHDADF.Name = "dgvTHDADF";
            this.dgvTHDADF.RowHeadersVisible = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dgvTHDADF.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTHDADF.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.White;
            this.dgvTHDADF.RowTemplate.Height = 23;
            this.dgvTHDADF.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvTHDADF.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTHDADF.Size = new System.Drawing.Size(157, 215);
            this.dgvTHDADF.TabIndex = 0;
            // 
            // TH
            // 
            this.TH.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TH.FillWeight = 130.4609F;
            this.TH.HeaderText = "题号";
            this.TH.Name = "TH";
            this.TH.ReadOnly = true;
            this.TH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TX
            // 
            this.TX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TX.FillWeight = 57.13614F;
            this.TX.HeaderText = "题型";
            this.TX.Name = "TX";
            this.TX.ReadOnly = true;
            this.TX.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.TX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TX.Width = 70;
            // 
            // gbType
            // 
            this.gbType.Controls.Add(this.rbAnswer);
            this.gbType.Controls.Add(this.rbContent);
            this.gbType.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gbType.Location = new System.Drawing.Point(186, 3);
            this.gbType.Name = "gbType";
            this.gbType.Size = new System.Drawing.Size(75, 84);
            this.gbType.TabIndex = 10;
            this.gbType.TabStop = false;
            // 
            // rbAnswer
            // 
            this.rbAnswer.AutoSize = true;
            this.rbAnswer.Location = new System.Drawing.Point(11, 52);
            this.rbAnswer.Name = "rbAnswer";
            this.rbAnswer.Size = new System.Drawing.Size(53, 18);
            this.rbAnswer.TabIndex = 1;
            this.rbAnswer.TabStop = true;
            this.rbAnswer.Text = "答案";
            this.rbAnswer.UseVisualStyleBackColor = true;
            // 
            // rbContent
            // 
            this.rbContent.AutoSize = true;
            this.rbContent.Location = new System.Drawing.Point(11, 22);
            this.rbContent.Name = "rbContent";
            this.rbContent.Size = new System.Drawing.Size(53, 18);
            this.rbContent.TabIndex = 0;
            this.rbContent.Text = "试题";
            this.rbContent.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.helpProvider.SetHelpString(this.btnNext, "保存当前切块的设置，并进入下一个切块");
            this.btnNext.Location = new System.Drawing.Point(186, 200);
            this.btnNext.Name = "btnNext";
            this.helpProvider.SetShowHelp(this.btnNext, true);
            this.btnNext.Size = new System.Drawing.Size(75, 30);
            this.btnNext.TabIndex = 67;
            this.btnNext.Text = ">>";
            this.toolTip.SetToolTip(this.btnNext, "保存当前切块的设置，并进入下一个切块");
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.helpProvider.SetHelpString(this.btnPrevious, "保存当前切块的设置，并进入上一个切块");
            this.btnPrevious.Location = new System.Drawing.Point(186, 163);
            this.btnPrevious.Name = "btnPrevious";
            this.helpProvider.SetShowHelp(this.btnPrevious, true);
            this.btnPrevious.Size = new System.Drawing.Size(75, 30);
            this.btnPrevious.TabIndex = 66;
            this.btnPrevious.Text = "<<";
            this.toolTip.SetToolTip(this.btnPrevious, "保存当前切块的设置，并进入上一个切块");
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dgvTHDADF);
            this.groupBox1.Location = new System.Drawing.Point(6, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(171, 234);
            this.groupBox1.TabIndex = 68;
            this.groupBox1.TabStop = false;
            // 
            // cbSubject
            // 
            this.cbSubject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSubject.FormattingEnabled = true;
            this.cbSubject.Location = new System.Drawing.Point(186, 97);
            this.cbSubject.Name = "cbSubject";
            this.cbSubject.Size = new System.Drawing.Size(75, 20);
            this.cbSubject.TabIndex = 69;
            this.toolTip.SetToolTip(this.cbSubject, "如果当前科目可以拆分为其他科目，从科目下拉列表中选择当前题号对应的拆分后的科目名称；反之如果当前科目无拆分，可以不选择。");
            // 
            // AssessmentTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(269, 246);
            this.Controls.Add(this.cbSubject);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.gbType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AssessmentTypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置试卷切块类型";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AssessmentTypeForm_FormClosed);
            this.Load += new System.EventHandler(this.AssessmentTypeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTHDADF)).EndInit();
            this.gbType.ResumeLayout(false);
            this.gbType.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
