namespace selreTia
{
    partial class ObjectiveImageForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelTop = new System.Windows.Forms.Panel();
            this.tbImageSize = new System.Windows.Forms.TextBox();
            this.tbMousePosition = new System.Windows.Forms.TextBox();
            this.tbTH = new System.Windows.Forms.TextBox();
            this.panelRight = new System.Windows.Forms.Panel();
            this.gbGroup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nudItems = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudChoices = new System.Windows.Forms.NumericUpDown();
            this.rbRow = new System.Windows.Forms.RadioButton();
            this.rbColumn = new System.Windows.Forms.RadioButton();
            this.labelTip = new System.Windows.Forms.Label();
            this.btnAutoRecognize = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panelImage = new syvivia.KeepScrollPanel();
            this.pictureBoxImage = new System.Windows.Forms.PictureBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.panelTop.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.gbGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChoices)).BeginInit();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTop.Controls.Add(this.tbImageSize);
            this.panelTop.Controls.Add(this.tbMousePosition);
            this.panelTop.Controls.Add(this.tbTH);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(984, 45);
            // 
            // tbImageSize
            // 
            this.tbImageSize.Location = new System.Drawing.Point(12, 12);
            this.tbImageSize.Name = "tbImageSize";
            this.tbImageSize.ReadOnly = true;
            this.tbImageSize.Size = new System.Drawing.Size(150, 21);
            // 
            // tbMousePosition
            // 
            this.tbMousePosition.Location = new System.Drawing.Point(182, 12);
            this.tbMousePosition.Name = "tbMousePosition";
            this.tbMousePosition.ReadOnly = true;
            this.tbMousePosition.Size = new System.Drawing.Size(150, 21);
            // 
            // tbTH
            // 
            this.tbTH.Location = new System.Drawing.Point(352, 12);
            this.tbTH.Name = "tbTH";
            this.tbTH.ReadOnly = true;
            this.tbTH.Size = new System.Drawing.Size(400, 21);
            // 
            // panelRight
            // 
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRight.Controls.Add(this.gbGroup);
            this.panelRight.Controls.Add(this.labelTip);
            this.panelRight.Controls.Add(this.btnAutoRecognize);
            this.panelRight.Controls.Add(this.btnClear);
            this.panelRight.Controls.Add(this.btnSave);
            this.panelRight.Controls.Add(this.btnClose);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(764, 45);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(220, 616);
            // 
            // gbGroup
            // 
            this.gbGroup.Controls.Add(this.label1);
            this.gbGroup.Controls.Add(this.nudItems);
            this.gbGroup.Controls.Add(this.label2);
            this.gbGroup.Controls.Add(this.nudChoices);
            this.gbGroup.Controls.Add(this.rbRow);
            this.gbGroup.Controls.Add(this.rbColumn);
            this.gbGroup.Location = new System.Drawing.Point(8, 8);
            this.gbGroup.Name = "gbGroup";
            this.gbGroup.Size = new System.Drawing.Size(200, 130);
            this.gbGroup.Text = "新题组的参数";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.Text = "题数：";
            // 
            // nudItems
            // 
            this.nudItems.Location = new System.Drawing.Point(80, 21);
            this.nudItems.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
            this.nudItems.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudItems.Name = "nudItems";
            this.nudItems.Size = new System.Drawing.Size(100, 21);
            this.nudItems.TabIndex = 0;
            this.nudItems.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.Text = "选项数：";
            // 
            // nudChoices
            // 
            this.nudChoices.Location = new System.Drawing.Point(80, 49);
            this.nudChoices.Maximum = new decimal(new int[] { 26, 0, 0, 0 });
            this.nudChoices.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudChoices.Name = "nudChoices";
            this.nudChoices.Size = new System.Drawing.Size(100, 21);
            this.nudChoices.TabIndex = 1;
            this.nudChoices.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // 
            // rbRow
            // 
            this.rbRow.AutoSize = true;
            this.rbRow.Checked = true;
            this.rbRow.Location = new System.Drawing.Point(12, 78);
            this.rbRow.Name = "rbRow";
            this.rbRow.Size = new System.Drawing.Size(150, 16);
            this.rbRow.TabIndex = 2;
            this.rbRow.TabStop = true;
            this.rbRow.Text = "每题一行（选项横排）";
            this.rbRow.UseVisualStyleBackColor = true;
            // 
            // rbColumn
            // 
            this.rbColumn.AutoSize = true;
            this.rbColumn.Location = new System.Drawing.Point(12, 102);
            this.rbColumn.Name = "rbColumn";
            this.rbColumn.Size = new System.Drawing.Size(150, 16);
            this.rbColumn.TabIndex = 3;
            this.rbColumn.Text = "每题一列（选项竖排）";
            this.rbColumn.UseVisualStyleBackColor = true;
            // 
            // labelTip
            // 
            this.labelTip.Location = new System.Drawing.Point(8, 148);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(200, 130);
            this.labelTip.Text = "操作提示：设置新题组的题数、选项数和排列方向，从题组第一个涂点的左上角拖拽鼠标左键到最后一个涂点的右下角；在题组内点击鼠标右键可微调或删除该题组。";
            // 
            // btnAutoRecognize
            // 
            this.btnAutoRecognize.Location = new System.Drawing.Point(8, 290);
            this.btnAutoRecognize.Name = "btnAutoRecognize";
            this.btnAutoRecognize.Size = new System.Drawing.Size(200, 30);
            this.btnAutoRecognize.TabIndex = 4;
            this.btnAutoRecognize.Text = "自动识别";
            this.btnAutoRecognize.UseVisualStyleBackColor = true;
            this.btnAutoRecognize.Visible = false;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(8, 330);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(200, 30);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "清除全部题组";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(8, 370);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 30);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(113, 370);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 30);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // panelImage
            // 
            this.panelImage.AutoScroll = true;
            this.panelImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelImage.Controls.Add(this.pictureBoxImage);
            this.panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelImage.Location = new System.Drawing.Point(0, 45);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new System.Drawing.Size(764, 616);
            // 
            // pictureBoxImage
            // 
            this.pictureBoxImage.Cursor = System.Windows.Forms.Cursors.Cross;
            this.pictureBoxImage.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxImage.Name = "pictureBoxImage";
            this.pictureBoxImage.Size = new System.Drawing.Size(100, 100);
            this.pictureBoxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxImage.TabStop = false;
            this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
            this.pictureBoxImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseDown);
            this.pictureBoxImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseMove);
            this.pictureBoxImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxImage_MouseUp);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuAdjust,
            this.menuDelete});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(161, 48);
            // 
            // menuAdjust
            // 
            this.menuAdjust.Name = "menuAdjust";
            this.menuAdjust.Size = new System.Drawing.Size(160, 22);
            this.menuAdjust.Text = "微调题组参数";
            this.menuAdjust.Click += new System.EventHandler(this.menuAdjust_Click);
            // 
            // menuDelete
            // 
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new System.Drawing.Size(160, 22);
            this.menuDelete.Text = "删除题组";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
            // 
            // ObjectiveImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.panelImage);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelTop);
            this.MinimizeBox = false;
            this.Name = "ObjectiveImageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置客观题涂点识别参数";
            this.Load += new System.EventHandler(this.ObjectiveImageForm_Load);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.gbGroup.ResumeLayout(false);
            this.gbGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChoices)).EndInit();
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxImage)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.TextBox tbImageSize;
        private System.Windows.Forms.TextBox tbMousePosition;
        private System.Windows.Forms.TextBox tbTH;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.GroupBox gbGroup;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.NumericUpDown nudItems;
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.NumericUpDown nudChoices;
        protected System.Windows.Forms.RadioButton rbRow;
        protected System.Windows.Forms.RadioButton rbColumn;
        protected System.Windows.Forms.Label labelTip;
        protected System.Windows.Forms.Button btnAutoRecognize;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private syvivia.KeepScrollPanel panelImage;
        protected System.Windows.Forms.PictureBox pictureBoxImage;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        protected System.Windows.Forms.ToolStripMenuItem menuAdjust;
        private System.Windows.Forms.ToolStripMenuItem menuDelete;
    }
}
