using System;

namespace selreTia
{
	partial class ObjectiveParametersAdjustForm
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Timer timer;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.btm_H_Inc = new System.Windows.Forms.Button();
            this.btm_H_Dec = new System.Windows.Forms.Button();
            this.btm_CC_Dec = new System.Windows.Forms.Button();
            this.btm_CC_Inc = new System.Windows.Forms.Button();
            this.btm_VS_Dec = new System.Windows.Forms.Button();
            this.btm_X_Dec = new System.Windows.Forms.Button();
            this.btm_VS_Inc = new System.Windows.Forms.Button();
            this.btm_X_Inc = new System.Windows.Forms.Button();
            this.btm_HS_Dec = new System.Windows.Forms.Button();
            this.btm_Y_Dec = new System.Windows.Forms.Button();
            this.btm_HS_Inc = new System.Windows.Forms.Button();
            this.btm_Y_Inc = new System.Windows.Forms.Button();
            this.btm_W_Inc = new System.Windows.Forms.Button();
            this.btm_W_Dec = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btm_H_Inc
            // 
            this.btm_H_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_H_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_H_Inc.Location = new System.Drawing.Point(138, 90);
            this.btm_H_Inc.Name = "btm_H_Inc";
            this.btm_H_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_H_Inc.TabIndex = 49;
            this.btm_H_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_H_Inc, "增大涂点高度");
            this.btm_H_Inc.UseVisualStyleBackColor = true;
            this.btm_H_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_H_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_H_Dec
            // 
            this.btm_H_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_H_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_H_Dec.Location = new System.Drawing.Point(92, 90);
            this.btm_H_Dec.Name = "btm_H_Dec";
            this.btm_H_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_H_Dec.TabIndex = 48;
            this.btm_H_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_H_Dec, "减小涂点高度");
            this.btm_H_Dec.UseVisualStyleBackColor = true;
            this.btm_H_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_H_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_CC_Dec
            // 
            this.btm_CC_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_CC_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_CC_Dec.Location = new System.Drawing.Point(92, 165);
            this.btm_CC_Dec.Name = "btm_CC_Dec";
            this.btm_CC_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_CC_Dec.TabIndex = 53;
            this.btm_CC_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_CC_Dec, "减小选项数");
            this.btm_CC_Dec.UseVisualStyleBackColor = true;
            this.btm_CC_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_CC_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_CC_Inc
            // 
            this.btm_CC_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_CC_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_CC_Inc.Location = new System.Drawing.Point(138, 165);
            this.btm_CC_Inc.Name = "btm_CC_Inc";
            this.btm_CC_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_CC_Inc.TabIndex = 54;
            this.btm_CC_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_CC_Inc, "增加选项数");
            this.btm_CC_Inc.UseVisualStyleBackColor = true;
            this.btm_CC_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_CC_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_VS_Dec
            // 
            this.btm_VS_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_VS_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_VS_Dec.Location = new System.Drawing.Point(92, 140);
            this.btm_VS_Dec.Name = "btm_VS_Dec";
            this.btm_VS_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_VS_Dec.TabIndex = 50;
            this.btm_VS_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_VS_Dec, "减小垂直间距");
            this.btm_VS_Dec.UseVisualStyleBackColor = true;
            this.btm_VS_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_VS_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_X_Dec
            // 
            this.btm_X_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_X_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_X_Dec.Location = new System.Drawing.Point(92, 15);
            this.btm_X_Dec.Name = "btm_X_Dec";
            this.btm_X_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_X_Dec.TabIndex = 37;
            this.btm_X_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_X_Dec, "题组区域左移");
            this.btm_X_Dec.UseVisualStyleBackColor = true;
            this.btm_X_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_X_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_VS_Inc
            // 
            this.btm_VS_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_VS_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_VS_Inc.Location = new System.Drawing.Point(138, 140);
            this.btm_VS_Inc.Name = "btm_VS_Inc";
            this.btm_VS_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_VS_Inc.TabIndex = 51;
            this.btm_VS_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_VS_Inc, "增大垂直间距");
            this.btm_VS_Inc.UseVisualStyleBackColor = true;
            this.btm_VS_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_VS_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_X_Inc
            // 
            this.btm_X_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_X_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_X_Inc.Location = new System.Drawing.Point(138, 15);
            this.btm_X_Inc.Name = "btm_X_Inc";
            this.btm_X_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_X_Inc.TabIndex = 39;
            this.btm_X_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_X_Inc, "题组区域右移");
            this.btm_X_Inc.UseVisualStyleBackColor = true;
            this.btm_X_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_X_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_HS_Dec
            // 
            this.btm_HS_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_HS_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_HS_Dec.Location = new System.Drawing.Point(92, 115);
            this.btm_HS_Dec.Name = "btm_HS_Dec";
            this.btm_HS_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_HS_Dec.TabIndex = 46;
            this.btm_HS_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_HS_Dec, "减小水平间距");
            this.btm_HS_Dec.UseVisualStyleBackColor = true;
            this.btm_HS_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_HS_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_Y_Dec
            // 
            this.btm_Y_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_Y_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_Y_Dec.Location = new System.Drawing.Point(92, 40);
            this.btm_Y_Dec.Name = "btm_Y_Dec";
            this.btm_Y_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_Y_Dec.TabIndex = 41;
            this.btm_Y_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_Y_Dec, "题组区域上移");
            this.btm_Y_Dec.UseVisualStyleBackColor = true;
            this.btm_Y_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_Y_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_HS_Inc
            // 
            this.btm_HS_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_HS_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_HS_Inc.Location = new System.Drawing.Point(138, 115);
            this.btm_HS_Inc.Name = "btm_HS_Inc";
            this.btm_HS_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_HS_Inc.TabIndex = 47;
            this.btm_HS_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_HS_Inc, "增大水平间距");
            this.btm_HS_Inc.UseVisualStyleBackColor = true;
            this.btm_HS_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_HS_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_Y_Inc
            // 
            this.btm_Y_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_Y_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_Y_Inc.Location = new System.Drawing.Point(138, 40);
            this.btm_Y_Inc.Name = "btm_Y_Inc";
            this.btm_Y_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_Y_Inc.TabIndex = 43;
            this.btm_Y_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_Y_Inc, "题组区域下移");
            this.btm_Y_Inc.UseVisualStyleBackColor = true;
            this.btm_Y_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_Y_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_W_Inc
            // 
            this.btm_W_Inc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_W_Inc.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_W_Inc.Location = new System.Drawing.Point(138, 65);
            this.btm_W_Inc.Name = "btm_W_Inc";
            this.btm_W_Inc.Size = new System.Drawing.Size(40, 23);
            this.btm_W_Inc.TabIndex = 45;
            this.btm_W_Inc.Text = "+";
            this.toolTip.SetToolTip(this.btm_W_Inc, "增大涂点宽度");
            this.btm_W_Inc.UseVisualStyleBackColor = true;
            this.btm_W_Inc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_W_Inc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // btm_W_Dec
            // 
            this.btm_W_Dec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btm_W_Dec.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btm_W_Dec.Location = new System.Drawing.Point(92, 65);
            this.btm_W_Dec.Name = "btm_W_Dec";
            this.btm_W_Dec.Size = new System.Drawing.Size(40, 23);
            this.btm_W_Dec.TabIndex = 44;
            this.btm_W_Dec.Text = "-";
            this.toolTip.SetToolTip(this.btm_W_Dec, "减小涂点宽度");
            this.btm_W_Dec.UseVisualStyleBackColor = true;
            this.btm_W_Dec.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            this.btm_W_Dec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            // 
            // timer
            // 
            this.timer.Interval = 70;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.btm_VS_Dec);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.btm_X_Dec);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.btm_CC_Inc);
            this.groupBox1.Controls.Add(this.btm_VS_Inc);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.btm_CC_Dec);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.btm_X_Inc);
            this.groupBox1.Controls.Add(this.btm_W_Dec);
            this.groupBox1.Controls.Add(this.btm_HS_Dec);
            this.groupBox1.Controls.Add(this.btm_W_Inc);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.btm_H_Inc);
            this.groupBox1.Controls.Add(this.btm_Y_Dec);
            this.groupBox1.Controls.Add(this.btm_Y_Inc);
            this.groupBox1.Controls.Add(this.btm_H_Dec);
            this.groupBox1.Controls.Add(this.btm_HS_Inc);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.groupBox1.Location = new System.Drawing.Point(8, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(188, 200);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(10, 119);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 40;
            this.label10.Text = "涂点水平间距";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 34;
            this.label11.Text = "左上角横坐标";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(46, 169);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(41, 12);
            this.label17.TabIndex = 52;
            this.label17.Text = "选项数";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 44);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 12);
            this.label12.TabIndex = 35;
            this.label12.Text = "左上角纵坐标";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(34, 69);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 36;
            this.label13.Text = "涂点宽度";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(34, 94);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 38;
            this.label14.Text = "涂点高度";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 144);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 12);
            this.label15.TabIndex = 42;
            this.label15.Text = "涂点垂直间距";
            // 
            // ObjectiveParametersAdjustForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(204, 211);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectiveParametersAdjustForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "调整客观题题组参数";
            this.TopMost = true;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}



		#endregion
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button btm_H_Inc;
		private System.Windows.Forms.Button btm_H_Dec;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Button btm_CC_Dec;
		private System.Windows.Forms.Button btm_CC_Inc;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button btm_VS_Dec;
		private System.Windows.Forms.Button btm_X_Dec;
		private System.Windows.Forms.Button btm_VS_Inc;
		private System.Windows.Forms.Button btm_X_Inc;
		private System.Windows.Forms.Button btm_HS_Dec;
		private System.Windows.Forms.Button btm_Y_Dec;
		private System.Windows.Forms.Button btm_HS_Inc;
		private System.Windows.Forms.Button btm_Y_Inc;
		private System.Windows.Forms.Button btm_W_Inc;
		private System.Windows.Forms.Button btm_W_Dec;



	}
}
