/*
 * Lets the user step through QuestionItem blocks one at a time, giving each block a set of
 * question numbers picked from a grid, a content-or-answer type and an optional subject. The
 * caller fills the write-only properties before the form loads. Load builds the grid and combo box
 * from thInfos and subjects, then RenderControls shows qItems[currentItemIndex]. Each
 * Previous/Next click writes the on-screen choices into the current item through
 * VerifyModifications, moves the index, redraws and tells the parent window the new index by
 * message. Stepping past either end sets DialogResult to OK instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using syvivia;

namespace selreTia
{
    public partial class AssessmentTypeForm : Form
    {
        /// <summary>
        /// Message number sent to parentHandle, with the current item index as wParam, whenever the
        /// shown item changes or the form closes.
        /// </summary>
        private const uint WM_QUIZ_SHOWCURRENTITEM = 28675;

        private IntPtr parentHandle = IntPtr.Zero;
        private List<QuestionTHInfo> thInfos = new List<QuestionTHInfo>();
        private List<QuestionItem> qItems = new List<QuestionItem>();
        private List<String> subjects = new List<String>();
        /// <summary>
        /// Index into qItems of the item being edited. It is -1 until the caller sets it, and Load
        /// does nothing unless it lies within qItems.
        /// </summary>
        private int currentItemIndex = -1;

        public IntPtr ParentHandle
        {
            set
            {
                this.parentHandle = value;
            }
        }

        public List<QuestionTHInfo> THInfos
        {
            set
            {
                this.thInfos = value;
            }
        }

        /// <summary>
        /// This is the only property with a getter, so it is how the caller reads back the list the
        /// form edits.
        /// </summary>
        public List<QuestionItem> QItems
        {
            get
            {
                return this.qItems;
            }
            set
            {
                this.qItems = value;
            }
        }

        public List<String> Subjects
        {
            set
            {
                subjects = value;
            }
        }

        public int CurrentItemIndex
        {
            set
            {
                this.currentItemIndex = value;

            }
        }

        public AssessmentTypeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取在表格中选择的题号
        /// </summary>
        /// <returns></returns>
        private String GetSelectedTHFromDataGridView()
        {
            // Row i of the grid was filled from thInfos[i], so a selected row index maps straight
            // to that entry's TH. Indexes are sorted so the result follows table order rather than
            // click order. For example, with THs 1, 2, 3 and rows 2 and 0 selected, the result is
            // "1;3". No selection gives an empty string.
            List<String> simpleTHs = this.thInfos.ConvertAll<String>(delegate (QuestionTHInfo t) { return t.TH; });
            List<int> rowIndexes = new List<int>();
            foreach (DataGridViewRow row in this.dgvTHDADF.SelectedRows)
            {
                rowIndexes.Add(row.Index); 
            }
            rowIndexes.Sort();

            String THs = String.Empty;
            foreach (int index in rowIndexes)
            {
                if (THs.Length > 0) THs += ";";
                THs += simpleTHs[index];
            }

            return THs;
        }

        /// <summary>
        /// 生成简单的题号
        /// </summary>
        private String GetSimpleTH(String TH)
        {
            //简化起见不进行数字转换操作
            return TH;
        }

        private void AssessmentTypeForm_Load(object sender, EventArgs e)
        {
            if (currentItemIndex < 0) return;
            if (currentItemIndex >= qItems.Count) return;

            //绑定DataGridView
            foreach (String subject in subjects)
            {
                // Subjects are added in list order, so a combo box index equals the matching index
                // in subjects, which RenderControls and VerifyModifications rely on.
                cbSubject.Items.Add(subject);
            }

            int index = 0;
            // Rows are added in one call and then filled in thInfos order, keeping each row index
            // equal to its list index for the selection code.
            dgvTHDADF.Rows.Add(thInfos.Count);
            foreach (QuestionTHInfo info in thInfos)
            {
                dgvTHDADF.Rows[index].Cells[0].Value = GetSimpleTH(info.TH);

                int TX = info.TX;
                String TXName = String.Empty;
                // TX codes 0 to 3 map to single-choice, multiple-choice, fill-in and free-answer.
                // Any other code leaves the type cell empty.
                switch (TX)
                {
                    case 0:
                        TXName = "单选题";
                        break;

                    case 1:
                        TXName = "多选题";
                        break;

                    case 2:
                        TXName = "填空题";
                        break;

                    case 3:
                        TXName = "解答题";
                        break;
                }
                dgvTHDADF.Rows[index].Cells[1].Value = TXName;
                index++;
            }

            String helpInfo1 = "如何在题号列表框中选择题号？";
            String helpInfo2 = "1、选择单个题号：直接点击表格中的某一行；";
            String helpInfo3 = "2、选择连续题号：直接在表格中拖拽鼠标左键；";
            String helpInfo4 = "3、选择不连续题号：选择某一行或连续选择若干行，\r\n按下Ctrl键，再选择某一行或连续选择若干行。";
            String helpInfo = String.Format("{0}\r\n{1}\r\n{2}\r\n{3}", helpInfo1, helpInfo2, helpInfo3, helpInfo4);
            helpProvider.SetHelpString(this.dgvTHDADF, helpInfo);

            String helpInfo5 = "如果当前科目可以拆分为其他科目，从科目下拉列表中选择当前题号对应的拆分后的科目名称；反之如果当前科目无拆分，可以不选择。";
            helpProvider.SetHelpString(this.cbSubject, helpInfo5);

            RenderControls();
        }

        /// <summary>
        /// 根据currentItemIndex和qItems渲染dgvTHDADF和rbContent、rbAnswer
        /// </summary>
        private void RenderControls()
        {
            // Clears the old selection first, since Previous/Next reuse the same grid for each
            // item. Number is a ';'-separated list of THs. For example, "3;5" selects the rows
            // whose TH is "3" and "5" and scrolls to "3". Numbers not found in thInfos are
            // skipped.
            dgvTHDADF.ClearSelection();
            List<String> simpleTHs = thInfos.ConvertAll<String>(delegate (QuestionTHInfo info) { return info.TH; });
            QuestionItem qItem = qItems[currentItemIndex];
            String[] THList = qItem.Number.Split(';');
            foreach(String TH in THList)
            {
                int index = simpleTHs.IndexOf(TH);
                if (index < 0) continue;
                dgvTHDADF.Rows[index].Selected = true;
            }
            if (THList.Length > 0)
            {
                int firstTHIndex = simpleTHs.IndexOf(THList[0]);
                if (firstTHIndex >= 0)
                {
                    dgvTHDADF.FirstDisplayedScrollingRowIndex = firstTHIndex;
                }
            }
            // Type 0 checks the content button and 1 the answer button. Any other value unchecks
            // both, so the user must pick one before moving on.
            switch(qItem.Type)
            {
                case 0: //试题
                    rbContent.Checked = true;
                    rbAnswer.Checked = false;
                    break;

                case 1: //答案
                    rbContent.Checked = false;
                    rbAnswer.Checked = true;
                    break;

                default:
                    rbContent.Checked = false;
                    rbAnswer.Checked = false;
                    break;
            }
            int index2 = subjects.IndexOf(qItem.Subject);
            cbSubject.SelectedIndex = index2; //如果index2 == -1, 则SelectedIndex自动会赋值为-1
        }

        private void VerifyModifications()
        {
            // With no row or no type chosen, this shows a message and returns, leaving the item
            // unchanged. The click handlers repeat the same checks to decide whether to move on.
            DataGridViewSelectedRowCollection selectedRows = dgvTHDADF.SelectedRows;
            if (selectedRows.Count == 0)
            {
                Utils.ShowMessage("请选择题号。点击鼠标左键选择单个题号；按Ctrl键同时点击鼠标左键选择多个不连续的题号；拖拽鼠标左键选择连续的题号！");
                return;
            }
            if (rbContent.Checked == false && rbAnswer.Checked == false)
            {
                Utils.ShowMessage("请选择切块类型！");
                return;
            }

            // One of the two buttons is known to be checked here, so unchecked content means
            // answer (1). No chosen subject is stored as an empty string.
            int Type = rbContent.Checked ? 0 : 1;
            string TH = GetSelectedTHFromDataGridView();
            string Subject = cbSubject.SelectedIndex >= 0 ? subjects[cbSubject.SelectedIndex] : String.Empty;

            QuestionItem qItem = qItems[currentItemIndex];
            qItem.Number = TH;
            qItem.Type = Type;
            qItem.Subject = Subject;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            VerifyModifications();
            

            // Stays on the current item when validation failed in VerifyModifications.
            if (dgvTHDADF.SelectedRows.Count == 0 || (rbContent.Checked == false && rbAnswer.Checked == false)) return;
            currentItemIndex--;
            // Moving back from the first item keeps index 0 and sets DialogResult to OK instead of
            // rendering.
            if (currentItemIndex < 0)
            {
                currentItemIndex = 0;
                DialogResult = DialogResult.OK;
                return;
            }
            else
            {
                RenderControls();
                // Tells the parent window which item is now shown.
                WinAPI.SendMessage(parentHandle, WM_QUIZ_SHOWCURRENTITEM, (IntPtr)currentItemIndex, IntPtr.Zero);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            VerifyModifications();

            if (dgvTHDADF.SelectedRows.Count == 0 || (rbContent.Checked == false && rbAnswer.Checked == false)) return;
            currentItemIndex++;
            // Moving past the last item keeps the last index and sets DialogResult to OK.
            if (currentItemIndex >= qItems.Count)
            {
                currentItemIndex = qItems.Count - 1;
                DialogResult = DialogResult.OK;
                return;
            }
            else
            {
                RenderControls();
                WinAPI.SendMessage(parentHandle, WM_QUIZ_SHOWCURRENTITEM, (IntPtr)currentItemIndex, IntPtr.Zero);
            }
        }

        private void AssessmentTypeForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Sends the final index on close, including the clamped index after stepping past
            // either end.
            WinAPI.SendMessage(parentHandle, WM_QUIZ_SHOWCURRENTITEM, (IntPtr)currentItemIndex, IntPtr.Zero);
        }
    }
}
