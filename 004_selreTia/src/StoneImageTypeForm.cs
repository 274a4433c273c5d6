/*
 * 由SharpDevelop创建。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace selreTia
{
	/// <summary>
	/// Lets the user step through a list of StoneRectangleSettingF entries one at a time and give
	/// each a type from StoneImageTypeInfo.GetList() and a ';'-joined set of THS entries. Before
	/// the form is shown, the caller sets THS, TXS and DFS as index-parallel lists, along with
	/// RectangleSettings, SelectIndex and ParentHandle. Load takes a JSON snapshot of
	/// RectangleSettings, fills both grids and calls ReShow. OK checks the choice, writes it into
	/// the current entry and moves on. Previous, Next and Cancel move selectIndex, and Cancel also
	/// restores one entry from the snapshot. ReShow brings both grids in line with the current
	/// entry and, except during Load, sends WM_USER_SETTINGIMAGETYPE to ParentHandle with the index
	/// and a modified flag; closing the form sends index -1.
	/// </summary>
	public class StoneImageTypeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Message id passed to SendMessage in ReShow and FormClosed.
		/// </summary>
		private const uint WM_USER_SETTINGIMAGETYPE=28675u;
		public nint ParentHandle {
			set { parentHandle = value; }
		}
		private IntPtr parentHandle = IntPtr.Zero;
		/// <summary>
		/// Set when Next or OK tries to go past the last entry and is clamped back to it. Cancel
		/// reads and clears it so that it undoes the last entry in place instead of first stepping
		/// back.
		/// </summary>
		private bool externRange=false;
		private int selectIndex=-1;
		/// <summary>
		/// Index-parallel with lstx and lsdf: Load reads lstx[i] for every i in lsth, and OK reads
		/// lsdf at the position IndexOf finds in lsth.
		/// </summary>
		private List<string> lsth=new List<string>();
		public List<string> THS{
			set{lsth=value;}
		}
		private List<string> lstx=new List<string>();
		public List<string> TXS{
			set{lstx=value;}
		}
		private List<float> lsdf=new List<float>();
		public List<float> DFS{
			set{lsdf=value;}
		}
		/// <summary>
		/// Filled once in Load with raw lsth strings, split by whether lstx is "S" or "M". OK uses
		/// these lists to filter the selected THS entries.
		/// </summary>
		List<string> lsObjectTH=new List<string>();
		List<string> lsSubjectTH=new List<string>();
		/// <summary>
		/// JSON snapshot taken at Load. Cancel restores from this snapshot, so an undo goes back to
		/// the state when the form opened, not to the previous OK.
		/// </summary>
		private string backupSettingString=string.Empty;

		private System.Collections.Generic.List<StoneRectangleSettingF> rectangleSettings=new System.Collections.Generic.List<StoneRectangleSettingF>();
		public List<StoneRectangleSettingF> RectangleSettings{
			get{return rectangleSettings;}
			set{rectangleSettings=value;}
		}
		public int SelectIndex {
			set{selectIndex=value;}
		}
		/// <summary>
		/// Row i of dgvType is filled from element i of this list, so a grid row index and a list
		/// index are interchangeable throughout the form.
		/// </summary>
		public List<StoneImageTypeInfo> ImageTypes{
			get{
				return StoneImageTypeInfo.GetList();
			}
		}
		private bool isModified=false;
		/// <summary>
		/// Type rows 0..maxTHRowIndex take no THS entries, row maxTHRowIndex+1 takes only
		/// objective-marked rows, and any later row takes only subjective-marked rows. With the
		/// value 1: rows 0 and 1 clear TH, row 2 shows the "S"/"M" rows, and row 3 and later show
		/// the rest.
		/// </summary>
		private int maxTHRowIndex=1;
		
		public StoneImageTypeForm()
		{
			InitializeComponent();

		}
		void ImageTypeForm_Load(object sender, EventArgs e)
		{
			// The snapshot must be taken before any edit.
			backupSettingString=MyOA.URIResource.JsonMapper.ConvertToJsonData<List<StoneRectangleSettingF>>(this.rectangleSettings).ToJson();
			//设置题号
			this.dgvTH.Rows.Add(lsth.Count);
			for(int i=0;i<lsth.Count;i++){
				// Only the displayed text has its full-width parentheses replaced. Lookups
				// elsewhere use the raw lsth strings, so the grid text and lsth may differ.
				this.dgvTH.Rows[i].Cells[0].Value=lsth[i].Replace('（','(').Replace('）',')');
				this.dgvTH.Rows[i].Cells[1].Value=(lstx[i].Equals("S")||lstx[i].Equals("M"))?"客观题":"主观题";
				if(lstx[i].Equals("S")||lstx[i].Equals("M")){
					lsObjectTH.Add(lsth[i]);
				}else{
					lsSubjectTH.Add(lsth[i]);
				}
			}
			//设置切块类型
			List<StoneImageTypeInfo> lsit=this.ImageTypes;
			foreach(StoneImageTypeInfo it in lsit){
				this.dgvType.Rows.Add(new object[] {it.Name});
			}
			// Passes false so that opening the form sends no message to the parent.
			this.ReShow(false);
		}
		
		void btnPrevious_Click(object sender, EventArgs e)
		{
			selectIndex--;
			if(selectIndex<0){
				selectIndex=0;
				Utils.ShowMessage("已经到第一个切块了！");
			}
			externRange=false;
			ReShow(true);
		}
		
		void btnNext_Click(object sender, EventArgs e)
		{
			selectIndex++;
			if(selectIndex>=this.rectangleSettings.Count){
				selectIndex=this.rectangleSettings.Count-1;
				this.externRange=true;
				Utils.ShowMessage("已经到最后一个切块了！");
			}else{
				this.externRange=false;
			}
			ReShow(true);
		}
		
		void btnOK_Click(object sender, EventArgs e)
		{
			// Falls back to the first type row when none is selected.
			if(this.dgvType.SelectedRows.Count==0){this.dgvType.Rows[0].Selected=true;}
			int idx=this.dgvType.SelectedRows[0].Index;
			int type=this.ImageTypes[idx].Type;
			string th=this.getSelectedTHFromDataGridView();
			// For the objective-only row with type 1, any subjective entries are dropped from the
			// selection.
			if(idx==maxTHRowIndex+1&&type==1&&th.Length>0){
				//判定选择的题号是否有主观题题号
				List<string> lsThCopy=new List<string>();
				string[] arrth=th.Split(new char[]{';'});
				foreach(string strth in arrth){
					if(!lsSubjectTH.Contains(strth))
						lsThCopy.Add(strth);
				}
				th=string.Join(";",lsThCopy.ToArray());
			}
			
			if(idx>maxTHRowIndex+1
			   &&(type==2||type==6)
			   &&th.Length>0){
				//判定选择的题号是否有客观题题号
				List<string> lsThCopy=new List<string>();
				string[] arrth=th.Split(new char[]{';'});
				foreach(string strth in arrth){
					if(!lsObjectTH.Contains(strth))
						lsThCopy.Add(strth);
				}
				th=string.Join(";",lsThCopy.ToArray());
			}
			//选做题
			if(idx>maxTHRowIndex+1
			   &&type==9
			   &&th.Length>0){
				//判定选择的题号是否有客观题题号
				List<string> lsThCopy=new List<string>();
				string[] arrth=th.Split(new char[]{';'});
				foreach(string strth in arrth){
					if(!lsObjectTH.Contains(strth))
						lsThCopy.Add(strth);
				}
				// Example: TH "13;14" passes this count check. The score check below then fails if
				// their lsdf values are 10 and 12 (two distinct values) and passes if both are 10.
				if(lsThCopy.Count<2){
					Utils.ShowMessage("选做题至少需要选择两个题号！");
					return;
				}
				//判定选做题的选项是否都是一样的
				List<float> l=lsThCopy.ConvertAll(t=>{
				                                  	int thIndex=lsth.IndexOf(t);
				                                  	return lsdf[thIndex];
				                                  }).Distinct().ToList();
				if(l.Count!=1){
					Utils.ShowMessage("选做题各个题的分值必须是一样的！");
					return;
				}
				th=string.Join(";",lsThCopy.ToArray());
			}

			//需要设置题号的，题号不能为空
			if(idx>maxTHRowIndex&&th.Length==0){Utils.ShowMessage("请选择题号！");return;}
			if(idx<=maxTHRowIndex){th=string.Empty;}
			// Changing either the type or TH clears Args and marks the form modified, which is
			// reported to the parent.
			if(this.rectangleSettings[selectIndex].Type!=type){
				this.rectangleSettings[this.selectIndex].Type=type;
				this.rectangleSettings[this.selectIndex].Args=string.Empty;//变化时自动重置选项
				isModified=true;
			}
			if(this.rectangleSettings[this.selectIndex].TH!=th){
				this.rectangleSettings[this.selectIndex].TH=th;
				this.rectangleSettings[this.selectIndex].Args=string.Empty;//变化时自动重置选项
				isModified=true;
			}
			// After saving, OK moves forward the same way Next does.
			selectIndex++;
			if(selectIndex>=this.rectangleSettings.Count){
				selectIndex=this.rectangleSettings.Count-1;
				this.externRange=true;
				Utils.ShowMessage("已经到最后一个切块了！");
			}else{
				this.externRange=false;
			}
			ReShow(true);
		}
		
		void btnCancel_Click(object sender, EventArgs e)
		{
			List<StoneRectangleSettingF> lstemp=MyOA.URIResource.JsonMapper.ParseFromJsonData<List<StoneRectangleSettingF>>(this.backupSettingString);
			if(this.externRange){
				this.externRange=false;
			}else{
				selectIndex--;
				if(selectIndex<0){
					selectIndex=0;
					Utils.ShowMessage("已经到第一个切块了！");
				}
			}
			// Example: after OK on the last entry, externRange is true, so that same index is
			// restored. Otherwise Cancel steps back one entry first and restores that one.
			this.rectangleSettings[this.selectIndex]=lstemp[this.selectIndex];
			this.ReShow(true);
		}
		
		private string getSelectedTHFromDataGridView(){
			List<int> lsSelectedRowIndexes=new List<int>();
			foreach(DataGridViewRow row in this.dgvTH.SelectedRows){
				lsSelectedRowIndexes.Add(row.Index);
			}
			// SelectedRows order is not grid order. Sorting makes rows 3 and 1 come out as
			// "lsth[1];lsth[3]".
			lsSelectedRowIndexes.Sort();
			string res=string.Empty;
			foreach(int i in lsSelectedRowIndexes){
				if(res.Length>0) res+=";";
				res+=lsth[i];
			}
			return res;
		}

		private void ReShow(bool reshowParent){
			// Returns silently when the index is out of range, including when RectangleSettings is
			// empty.
			if(selectIndex<0)return;
			if(selectIndex>=rectangleSettings.Count)return;
			StoneRectangleSettingF srs=rectangleSettings[selectIndex];
			//选择切块类型
			this.dgvType.ClearSelection();
			// If the entry's Type is not in the list, idx is -1, which falls into the first branch
			// and disables the TH grid.
			int idx = this.ImageTypes.FindIndex(it=>it.Type.Equals(srs.Type));
			if(idx>=0){this.dgvType.Rows[idx].Selected=true;}

			//设置题号选择框的状态
			if(idx<=this.maxTHRowIndex){
				this.dgvTH.ClearSelection();
				this.dgvTH.Enabled=false;
				this.gbTH.Enabled=false;
				this.gbTH.ForeColor=System.Drawing.SystemColors.ControlLight;
			}else if(idx==this.maxTHRowIndex+1){
				this.dgvTH.Enabled=true;
				this.gbTH.Enabled=true;
				this.gbTH.ForeColor=System.Drawing.SystemColors.MenuHighlight;
				for(int i=0;i<this.dgvTH.Rows.Count;i++){
					string xz=this.dgvTH.Rows[i].Cells[1].Value.ToString();
					if(xz.Equals("客观题")){
						this.dgvTH.Rows[i].Visible=true;
					}else{
						this.dgvTH.Rows[i].Visible=false;
					}
				}
			}else{
				this.dgvTH.Enabled=true;
				this.gbTH.Enabled=true;
				this.gbTH.ForeColor=System.Drawing.SystemColors.MenuHighlight;
				for(int i=0;i<this.dgvTH.Rows.Count;i++){
					string xz=this.dgvTH.Rows[i].Cells[1].Value.ToString();
					if(xz.Equals("主观题")){
						this.dgvTH.Rows[i].Visible=true;
					}else{
						this.dgvTH.Rows[i].Visible=false;
					}
				}
			}
			//选择题号
			this.dgvTH.ClearSelection();
			if(srs.TH.Length>0){
				string[] arr = srs.TH.Split(new char[]{';'});
				foreach(string th in arr){
					// TH entries not found in lsth are skipped. The grid then scrolls to the first
					// entry.
					idx = lsth.IndexOf(th);
					if(idx>=0){this.dgvTH.Rows[idx].Selected=true;}
				}
				idx = lsth.IndexOf(arr[0]);
				if(idx>=0){this.dgvTH.FirstDisplayedScrollingRowIndex=idx;}
			}
			//需要时通知切割窗体
			if(reshowParent){
				// wParam carries the current entry's index and lParam is 1 once any entry has
				// changed.
				syvivia.WinAPI.SendMessage(parentHandle,WM_USER_SETTINGIMAGETYPE,(IntPtr)selectIndex,isModified?(IntPtr)1:(IntPtr)0);
			}
		}

		void ImageTypeForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Index -1 in wParam tells the parent the dialog is finished.
			syvivia.WinAPI.SendMessage(parentHandle,WM_USER_SETTINGIMAGETYPE,(IntPtr)(-1),isModified?(IntPtr)1:(IntPtr)0);
		}
		
		void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void btnHelp_Click(object sender, EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Updates only the TH panel for the type row that was clicked. RectangleSettings is not
		/// changed until OK. A header click has RowIndex -1 and so disables the panel.
		/// </summary>
		private void dgvType_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e){
			if(e.RowIndex<=this.maxTHRowIndex){
				this.dgvTH.ClearSelection();
				this.dgvTH.Enabled=false;
				this.gbTH.Enabled=false;
				this.gbTH.ForeColor=System.Drawing.SystemColors.ControlLight;
			}else if(e.RowIndex==this.maxTHRowIndex+1){
				this.dgvTH.Enabled=true;
				this.gbTH.Enabled=true;
				this.gbTH.ForeColor=System.Drawing.SystemColors.MenuHighlight;
				for(int i=0;i<this.dgvTH.Rows.Count;i++){
					string xz=this.dgvTH.Rows[i].Cells[1].Value.ToString();
					if(xz.Equals("客观题")){
						this.dgvTH.Rows[i].Visible=true;
					}else{
						this.dgvTH.Rows[i].Visible=false;
					}
				}
			}else{
				this.dgvTH.Enabled=true;
				this.gbTH.Enabled=true;
				this.gbTH.ForeColor=System.Drawing.SystemColors.MenuHighlight;
				for(int i=0;i<this.dgvTH.Rows.Count;i++){
					string xz=this.dgvTH.Rows[i].Cells[1].Value.ToString();
					if(xz.Equals("主观题")){
						this.dgvTH.Rows[i].Visible=true;
					}else{
						this.dgvTH.Rows[i].Visible=false;
					}
				}
			}
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.DataGridView dgvTH;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.DataGridView dgvType;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox gbType;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.GroupBox gbOperation;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
		private System.Windows.Forms.GroupBox gbTH;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTH;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;

		protected override void Dispose(bool disposing)
		{
			if(disposing&&components!=null){
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// dgvType allows only one selected row, while dgvTH keeps multi-select so that several THS
		/// entries can be chosen.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgvTH = new System.Windows.Forms.DataGridView();
			this.dgvType = new System.Windows.Forms.DataGridView();
			this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.gbType = new System.Windows.Forms.GroupBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.gbOperation = new System.Windows.Forms.GroupBox();
			this.gbTH = new System.Windows.Forms.GroupBox();
			this.ColumnTH = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgvTH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvType)).BeginInit();
			this.gbType.SuspendLayout();
			this.gbOperation.SuspendLayout();
			this.gbTH.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgvTH
			// 
			this.dgvTH.AllowUserToAddRows = false;
			this.dgvTH.AllowUserToDeleteRows = false;
			this.dgvTH.AllowUserToResizeColumns = false;
			this.dgvTH.AllowUserToResizeRows = false;
			this.dgvTH.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvTH.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dgvTH.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvTH.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnTH,
			this.Column1});
			this.dgvTH.Location = new System.Drawing.Point(8, 16);
			this.dgvTH.Name = "dgvTH";
			this.dgvTH.RowHeadersVisible = false;
			this.dgvTH.RowTemplate.Height = 23;
			this.dgvTH.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgvTH.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvTH.ShowEditingIcon = false;
			this.dgvTH.Size = new System.Drawing.Size(156, 249);
			this.dgvTH.TabIndex = 0;
			// 
			// dgvType
			// 
			this.dgvType.AllowUserToAddRows = false;
			this.dgvType.AllowUserToDeleteRows = false;
			this.dgvType.AllowUserToResizeColumns = false;
			this.dgvType.AllowUserToResizeRows = false;
			this.dgvType.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dgvType.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.dgvType.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnType});
			this.dgvType.Location = new System.Drawing.Point(9, 16);
			this.dgvType.MultiSelect = false;
			this.dgvType.Name = "dgvType";
			this.dgvType.RowHeadersVisible = false;
			this.dgvType.RowTemplate.Height = 23;
			this.dgvType.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.dgvType.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvType.ShowEditingIcon = false;
			this.dgvType.Size = new System.Drawing.Size(125, 249);
			this.dgvType.TabIndex = 3;
			this.dgvType.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvType_CellClick);
			// 
			// ColumnType
			// 
			this.ColumnType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColumnType.HeaderText = "类型";
			this.ColumnType.Name = "ColumnType";
			this.ColumnType.ReadOnly = true;
			this.ColumnType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColumnType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(5, 101);
			this.btnNext.Margin = new System.Windows.Forms.Padding(4);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 35);
			this.btnNext.TabIndex = 15;
			this.btnNext.Text = ">>";
			this.toolTip1.SetToolTip(this.btnNext, "下一个切块");
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Location = new System.Drawing.Point(5, 58);
			this.btnPrevious.Margin = new System.Windows.Forms.Padding(4);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(75, 35);
			this.btnPrevious.TabIndex = 14;
			this.btnPrevious.Text = "<<";
			this.toolTip1.SetToolTip(this.btnPrevious, "上一个切块");
			this.btnPrevious.UseVisualStyleBackColor = true;
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(5, 186);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 35);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "撤销";
			this.toolTip1.SetToolTip(this.btnCancel, "确定按钮的逆操作，即先返回到上一个切块，取消该切块类型的设置，恢复之前的设置");
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(5, 143);
			this.btnOK.Margin = new System.Windows.Forms.Padding(4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 35);
			this.btnOK.TabIndex = 12;
			this.btnOK.Text = "确定";
			this.toolTip1.SetToolTip(this.btnOK, "保存当前切块类型的设置，并自动进入下一个切块");
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(5, 230);
			this.btnClose.Margin = new System.Windows.Forms.Padding(4);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 35);
			this.btnClose.TabIndex = 20;
			this.btnClose.Text = "关闭";
			this.toolTip1.SetToolTip(this.btnClose, "所有切块的类型设置完毕后关闭窗口");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// gbType
			// 
			this.gbType.Controls.Add(this.dgvType);
			this.gbType.ForeColor = System.Drawing.SystemColors.MenuHighlight;
			this.gbType.Location = new System.Drawing.Point(8, 0);
			this.gbType.Name = "gbType";
			this.gbType.Size = new System.Drawing.Size(142, 273);
			this.gbType.TabIndex = 22;
			this.gbType.TabStop = false;
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(5, 16);
			this.btnHelp.Margin = new System.Windows.Forms.Padding(4);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 35);
			this.btnHelp.TabIndex = 19;
			this.btnHelp.Text = "帮助";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// gbOperation
			// 
			this.gbOperation.Controls.Add(this.btnClose);
			this.gbOperation.Controls.Add(this.btnNext);
			this.gbOperation.Controls.Add(this.btnHelp);
			this.gbOperation.Controls.Add(this.btnOK);
			this.gbOperation.Controls.Add(this.btnPrevious);
			this.gbOperation.Controls.Add(this.btnCancel);
			this.gbOperation.Location = new System.Drawing.Point(335, 0);
			this.gbOperation.Name = "gbOperation";
			this.gbOperation.Size = new System.Drawing.Size(85, 273);
			this.gbOperation.TabIndex = 23;
			this.gbOperation.TabStop = false;
			// 
			// gbTH
			// 
			this.gbTH.Controls.Add(this.dgvTH);
			this.gbTH.ForeColor = System.Drawing.SystemColors.MenuHighlight;
			this.gbTH.Location = new System.Drawing.Point(156, 0);
			this.gbTH.Name = "gbTH";
			this.gbTH.Size = new System.Drawing.Size(173, 273);
			this.gbTH.TabIndex = 24;
			this.gbTH.TabStop = false;
			// 
			// ColumnTH
			// 
			this.ColumnTH.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColumnTH.HeaderText = "题号";
			this.ColumnTH.Name = "ColumnTH";
			this.ColumnTH.ReadOnly = true;
			this.ColumnTH.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ColumnTH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Column1.HeaderText = "题型";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Column1.Width = 60;
			// 
			// StoneImageTypeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(427, 280);
			this.Controls.Add(this.gbTH);
			this.Controls.Add(this.gbOperation);
			this.Controls.Add(this.gbType);
			this.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImageTypeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "设置切块类型和题号";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImageTypeForm_FormClosed);
			this.Load += new System.EventHandler(this.ImageTypeForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgvTH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvType)).EndInit();
			this.gbType.ResumeLayout(false);
			this.gbOperation.ResumeLayout(false);
			this.gbTH.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
