/*
 * Runs a fixed dialog that steps through a list of rectangle settings one block at a time. For
 * each block the user picks a type and, for some types, one or more question numbers. The caller
 * must set the question-number and question-kind lists, the settings, the start index and the
 * parent window handle before the form loads. Loading saves the settings as JSON, fills both grids
 * and shows the current block. Previous, Next and OK move selectIndex, OK first writes the choice
 * into the current setting, and Cancel restores one block from the saved JSON; every move and the
 * close report to the parent through message 0x7003.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Timers;
using syvivia;
using MyOA.URIResource;

namespace selreTia
{
    public class ImageTypeForm : Form
    {
        /// <summary>
        /// One message id serves both directions: this form sends it to the parent with the block
        /// index and a modified flag, and redraws when it receives it.
        /// </summary>
        private const int WM_RESHOWIMAGETYPE = 0x7003;

        /// <summary>
        /// Window that receives the notifications; it stays zero unless the caller sets it.
        /// </summary>
        private IntPtr parentHandle = IntPtr.Zero;
        public IntPtr ParentHandle { set { parentHandle= value; } }

        /// <summary>
        /// True only after Next or OK tried to pass the last block, so that Cancel restores the
        /// last block instead of stepping back from it.
        /// </summary>
        private bool externRange = false;
        /// <summary>
        /// Index of the block being edited; while it is out of range of rectangleSettings, ReShow
        /// does nothing.
        /// </summary>
        private int selectIndex = -1;
        /// <summary>
        /// Parallel to lstx: Load reads lstx[i] for every lsth index, so lstx must be at least as
        /// long as lsth.
        /// </summary>
        private List<string> lsth = new List<string>();
        public List<string> THS { set { lsth = value; } }
        private List<string> lstx = new List<string>();
        public List<string> TXS { set { lstx = value; } }
        private List<string> lsObjectTH = new List<string>();   //客观题号
        private List<string> lsSubjectTH = new List<string>();  //主观题号

        public int SelectIndex { set { selectIndex = value; } }
        /// <summary>
        /// JSON of the settings as they were at load, which Cancel reads each time it restores a
        /// block.
        /// </summary>
        private string backupSettingString = string.Empty;
        private List<RectangleSetting> rectangleSettings = new List<RectangleSetting>();
        public List<RectangleSetting> RectangleSettings
        { 
            get { return rectangleSettings; }
            set { rectangleSettings = value; }
        }
        /// <summary>
        /// Once set it stays true, and it goes to the parent as lParam 1 with every notification.
        /// </summary>
        private bool isModified = false;

        public List<ImageTypeInfo> ImageTypes { get { return ImageTypeInfo.GetList(); } }

        /// <summary>
        /// Type-grid rows 0 to 2 take no question numbers, row 3 lists only objective questions,
        /// and later rows list only subjective ones.
        /// </summary>
        private int maxTHRowIndex = 2;

        private IContainer components = null;
        private DataGridView dgvTH;
        private Button btnNext;
        private Button btnPrevious;
        private DataGridView dgvType;
        private ToolTip toolTip1;
        private GroupBox gbType;
        private Button btnCancel;
        private Button btnOK;
        private Button btnHelp;
        private GroupBox gbOperation;
        private Button btnClose;
        private DataGridViewTextBoxColumn ColumnType;
        private GroupBox gbTH;
        private DataGridViewTextBoxColumn ColumnTH;
        private DataGridViewTextBoxColumn ColumnTX;

        public ImageTypeForm()
        {
            InitializeComponent();
        }

        private void ImageTypeForm_Load(object sender, EventArgs e)
        {
            this.backupSettingString = JsonMapper.ConvertToJsonData<List<RectangleSetting>>(rectangleSettings).ToJson();

            //初始化题号列表
            this.dgvTH.Rows.Add(lsth.Count);
            for (int i = 0; i < lsth.Count; i++)
            {
                //初始化题号
                this.dgvTH.Rows[i].Cells[0].Value = lsth[i].Replace('（', '(').Replace('）', ')');
                //初始化题型
                this.dgvTH.Rows[i].Cells[1].Value = (lstx[i].Equals("S") || lstx[i].Equals("M")) ? "客观题" : "主观题";
                // S and M count as objective and any other code counts as subjective; the raw
                // number is kept so that it matches the entries of lsth.
                if (lstx[i].Equals("S") || lstx[i].Equals("M"))
                {
                    this.lsObjectTH.Add(lsth[i]);
                }
                else
                {
                    this.lsSubjectTH.Add(lsth[i]);
                }
            }
            //初始化类型列表
            foreach (ImageTypeInfo cType in this.ImageTypes)
            {
                // Rows are added in ImageTypes order, so a grid row index is also an index into
                // ImageTypes, which btnOK_Click and ReShow rely on.
                this.dgvType.Rows.Add(new object[] { cType.Name });
            }
            //初始化时，不需要刷新原界面中的切块的颜色显示，所以调用时概设置reshowParent == false
            ReShow(false);
        }

        /// <summary>
        /// Stops at 0 with a message and clears externRange, so a later Cancel steps back again.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            selectIndex--;
            if (selectIndex < 0)
            {
                selectIndex = 0;
                Utils.ShowMessage("已经到第一个切块了！");
            }
            externRange = false;
            ReShow(true);
        }

        /// <summary>
        /// Going past the end keeps the last index and sets externRange, so the following Cancel
        /// restores that same last block.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            selectIndex++;
            if (selectIndex >= rectangleSettings.Count)
            {
                selectIndex = rectangleSettings.Count - 1;
                externRange = true;
                Utils.ShowMessage("已经到最后一个切块了！");
            }
            else
            {
                externRange = false;
            }
            ReShow(true);
        }

        /// <summary>
        /// Writes the chosen type and question numbers into the current block, clearing Args
        /// whenever either changes, then advances exactly as Next does.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // dgvType is single-select, so at most one row is selected; with none selected, row 0
            // is chosen, which needs at least one type row.
            if (this.dgvType.SelectedRows.Count == 0)
            {
                this.dgvType.Rows[0].Selected = true;
            }
            int iSelectRowIndex = this.dgvType.SelectedRows[0].Index;
            int cType = this.ImageTypes[iSelectRowIndex].Type;
            string th = getSelectedTHFromDataGridView();
            
            // Example: with lsSubjectTH = {"5"}, a selection "2;5" becomes "2" when type row 3
            // with Type 1 is chosen.
            if (iSelectRowIndex == maxTHRowIndex + 1 && cType == 1 && th.Length > 0) //客观题规则：选择主观题，则去除不属于主观题的选项
            {
                List<string> ls = new List<string>();
                string[] ths = th.Split(new char[] { ';' });
                foreach (string item in ths)
                {
                    if (!this.lsSubjectTH.Contains(item))
                    {
                        ls.Add(item);
                    }
                }
                th = string.Join(";", ls.ToArray());
            }
            // The mirror rule for rows after row 3 with Type 2 or 6: objective numbers are
            // removed, so "2;5" becomes "5" when lsObjectTH holds "2".
            if (iSelectRowIndex > maxTHRowIndex + 1 && (cType == 2 || cType == 6) && th.Length > 0)  //主观题规则：选择客观题，则去除不属于客观题的选项
            {
                List<string> ls = new List<string>();
                string[] ths = th.Split(new char[] { ';' });
                foreach (string item in ths)
                {
                    if (!this.lsObjectTH.Contains(item))
                    {
                        ls.Add(item);
                    }
                }
                th = string.Join(";", ls.ToArray());
            }
            // Types that need question numbers refuse an empty list and neither save nor advance.
            if (iSelectRowIndex > maxTHRowIndex && th.Length == 0)
            {
                Utils.ShowMessage("请选择题号！");
                return;
            }
            // The first three types never store question numbers, even if some rows are still
            // selected.
            if (iSelectRowIndex <= maxTHRowIndex)
            {
                th = string.Empty;
            }
            if (rectangleSettings[selectIndex].Type != cType)
            {
                rectangleSettings[selectIndex].Type = cType;
                rectangleSettings[selectIndex].Args = string.Empty;
                isModified = true;
            }
            if (rectangleSettings[selectIndex].TH != th)
            {
                rectangleSettings[selectIndex].TH = th;
                rectangleSettings[selectIndex].Args = string.Empty;
                isModified = true;
            }
            //跳到下一块
            selectIndex++;
            if (selectIndex >= rectangleSettings.Count)
            {
                selectIndex = rectangleSettings.Count - 1;
                externRange = true;
                Utils.ShowMessage("已经到最后一个切块了！");
            }
            else
            {
                externRange = false;
            }
            ReShow(true);
        }

        /// <summary>
        /// Reverses OK: steps back one block, or stays on the last one after an overrun, and puts
        /// that block's saved copy back. isModified is left as it is.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            List<RectangleSetting> lggObj =
                JsonMapper.ParseFromJsonData<List<RectangleSetting>>(backupSettingString);
            if (externRange)
            {
                externRange = false;
            }
            else
            {
                selectIndex--;
                if (selectIndex < 0)
                {
                    selectIndex = 0;
                    Utils.ShowMessage("已经到第一个切块了！");
                }
            }
            // Relies on the saved list being index-aligned with rectangleSettings; only this one
            // entry is replaced.
            this.rectangleSettings[selectIndex] = lggObj[selectIndex];
            ReShow(true);
        }

        /// <summary>
        /// Reads numbers from lsth by row index, not from the cells, so the full-width parentheses
        /// replaced for display stay in the stored value. Example: rows 4 and 1 selected, lsth =
        /// 1..6, gives "2;5".
        /// </summary>
        private string getSelectedTHFromDataGridView()
        {
            List<int> lsiSelectRowIndex = new List<int>();
            foreach (DataGridViewRow cRow in this.dgvTH.SelectedRows)
            {
                lsiSelectRowIndex.Add(cRow.Index);
            }
            lsiSelectRowIndex.Sort();
            string th = string.Empty;
            foreach (int i in lsiSelectRowIndex)
            {
                if (th.Length > 0) th += ";";
                th += this.lsth[i];
            }
            return th;
        }

        /// <summary>
        /// Syncs both grids to the current block, then notifies the parent when asked. Passing
        /// false means handling the received message never sends one back.
        /// </summary>
        private void ReShow(bool reshowParent)
        {
            if (selectIndex < 0) return;
            if (selectIndex >= rectangleSettings.Count) return;
            RectangleSetting crs = rectangleSettings[selectIndex];

            dgvType.ClearSelection();
            // A type that is not in the list gives -1; only -2 then selects row 0, and other
            // unknown types leave no row selected.
            int si = this.ImageTypes.FindIndex(it => it.Type.Equals(crs.Type));
            if (si >= 0)
            {
                this.dgvType.Rows[si].Selected = true;
            }
            else if (crs.Type == -2)
            {
                //将类型重置为异常切块
                this.dgvType.Rows[0].Selected = true;
            }

            // An index of -1 also lands here, so an unknown type disables the question grid.
            if (si <= maxTHRowIndex)
            {
                this.dgvTH.ClearSelection();
                this.dgvTH.Enabled = false;
                this.gbTH.Enabled = false;
                this.gbTH.ForeColor = SystemColors.ControlLight;
            }
            else if (si == maxTHRowIndex + 1) //只显示客观题
            {
                this.dgvTH.Enabled = true;
                this.gbTH.Enabled = true;
                this.gbTH.ForeColor = SystemColors.MenuHighlight;
                for (int i = 0; i < this.dgvTH.Rows.Count; i++)
                {
                    string tx = this.dgvTH.Rows[i].Cells[1].Value.ToString() as string;
                    if (tx.Equals("客观题"))
                    {
                        this.dgvTH.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.dgvTH.Rows[i].Visible = false;
                    }
                }
            }
            else  //只显示主观题 
            {
                this.dgvTH.Enabled = true;
                this.gbTH.Enabled = true;
                this.gbTH.ForeColor = SystemColors.MenuHighlight;
                for (int i = 0; i < this.dgvTH.Rows.Count; i++)
                {
                    string tx = this.dgvTH.Rows[i].Cells[1].Value.ToString() as string;
                    if (tx.Equals("主观题"))
                    {
                        this.dgvTH.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.dgvTH.Rows[i].Visible = false;
                    }
                }
            }

            // Rows are selected by position in lsth, which matches the grid order filled at load;
            // numbers not found in lsth are skipped.
            this.dgvTH.ClearSelection();
            if (crs.TH.Length > 0)
            {
                string[] ths = crs.TH.Split(new char[] { ';' });
                foreach (string th in ths)
                {
                    int index = lsth.IndexOf(th);
                    if (index >= 0)
                    {
                        this.dgvTH.Rows[index].Selected = true;
                    }
                }
                int firstIndex = lsth.IndexOf(ths[0]);
                if (firstIndex >= 0)
                {
                    this.dgvTH.FirstDisplayedScrollingRowIndex = firstIndex;
                }
            }
            if (reshowParent)
            {
                // wParam carries the block index and lParam carries 1 once anything was modified,
                // 0 otherwise.
                WinAPI.SendMessage(parentHandle, (uint)WM_RESHOWIMAGETYPE, (IntPtr)selectIndex, isModified ? (IntPtr)1 : IntPtr.Zero);
            }
        }

        /// <summary>
        /// Index -1 tells the parent that no block is current any more.
        /// </summary>
        private void ImageTypeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            WinAPI.SendMessage(parentHandle, (uint)WM_RESHOWIMAGETYPE, (IntPtr)(-1), isModified ? (IntPtr)1 : IntPtr.Zero);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpForm cForm = new HelpForm();
            cForm.TopMost = true;
            cForm.HelpName = "CutAnswerpaper";
            cForm.ShowDialog();
        }

        /// <summary>
        /// Uses the same row ranges as ReShow for the clicked type row; a header click gives row -1
        /// and disables the question grid. Unlike ReShow, the enabled branches keep the current
        /// selection.
        /// </summary>
        private void dgvType_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex <= maxTHRowIndex)
            {
                this.dgvTH.ClearSelection();
                this.dgvTH.Enabled = false;
                this.gbTH.Enabled = false;
                this.gbTH.ForeColor = SystemColors.ControlLight;
            }
            else if (e.RowIndex == maxTHRowIndex + 1)//只显示客观题
            {
                this.dgvTH.Enabled = true;
                this.gbTH.Enabled = true;
                this.gbTH.ForeColor = SystemColors.MenuHighlight;
                for (int i = 0; i < this.dgvTH.Rows.Count; i++)
                {
                    string tx = this.dgvTH.Rows[i].Cells[1].Value.ToString() as string;
                    if (tx.Equals("客观题"))
                    {
                        this.dgvTH.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.dgvTH.Rows[i].Visible = false;
                    }
                }
            }
            else  //只显示主观题 
            {
                this.dgvTH.Enabled = true;
                this.gbTH.Enabled = true;
                this.gbTH.ForeColor = SystemColors.MenuHighlight;
                for (int i = 0; i < this.dgvTH.Rows.Count; i++)
                {
                    string tx = this.dgvTH.Rows[i].Cells[1].Value.ToString() as string;
                    if (tx.Equals("主观题"))
                    {
                        this.dgvTH.Rows[i].Visible = true;
                    }
                    else
                    {
                        this.dgvTH.Rows[i].Visible = false;
                    }
                }
            }            
        }

        /// <summary>
        /// The custom message is unknown to the base processing and reaches here, where it redraws
        /// without notifying the parent.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_RESHOWIMAGETYPE:
                    ReShow(false);
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires Load, FormClosed, the type-grid click and the button clicks.
        /// The type grid allows one row only, while the question grid keeps the default multi-row
        /// selection, so one block can hold several numbers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dgvTH = new System.Windows.Forms.DataGridView();
            this.ColumnTH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTX = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.ColumnTX});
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
            // ColumnTH
            // 
            this.ColumnTH.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTH.HeaderText = "题号";
            this.ColumnTH.Name = "ColumnTH";
            this.ColumnTH.ReadOnly = true;
            this.ColumnTH.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnTH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnTX
            // 
            this.ColumnTX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnTX.HeaderText = "题型";
            this.ColumnTX.Name = "Column1";
            this.ColumnTX.ReadOnly = true;
            this.ColumnTX.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnTX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnTX.Width = 60;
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
            // ImageTypeForm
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
