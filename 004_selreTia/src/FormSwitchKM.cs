/*
 * Lets the user pick an exam and a subject from lists fetched over HTTP, and hands the choice back
 * to the caller through dialog results. On load, the exam list is requested, the exam matching the
 * previous exam guid is preselected, and that exam's subjects are requested in turn. Choosing
 * another exam later refetches subjects through the selection handler. Typing in the exam box
 * filters the cached exam list. The caller reads the public properties once the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;

namespace selreTia
{
    public partial class FormSwitchKM : Form
    {
        private string _rucode, _token, _host, _examName, _examGuid, _gradeName, _km;
        private string _apiGetLatestExam, _apiGetLatestExamKm;
        private string _lastExamplanGuid, _lastKM;

        /// <summary>
        /// Makes cbExam_SelectedIndexChanged ignore the first selection change, which is the one
        /// load causes when it preselects the previous exam before fetching subjects itself.
        /// </summary>
        private bool _isFirstLoad = true;
        
        /// <summary>
        /// Full, unfiltered exam list. cbExam_TextUpdate rebuilds the combo box items from it, so
        /// the box may show only a subset.
        /// </summary>
        List<ExamInfo> _exams = new List<ExamInfo>();
        
        public FormSwitchKM(string host, string rucode, string token, string lastExamplanGuid, string lastKM)
        {
            InitializeComponent();
            _rucode = rucode;
            _token = token;
            _host = host;
            _lastExamplanGuid = lastExamplanGuid;
            _lastKM = lastKM;
            // Both endpoints carry rucode as the first query parameter, and GetLatestExamKm
            // appends examguid after it with an ampersand.
            _apiGetLatestExam = host + "/api/PaperScan/GetLatestExam?rucode=" + rucode;
            _apiGetLatestExamKm = host + "/api/PaperScan/GetLatestExamKm?rucode=" + rucode;
        }

        /// <summary>
        /// These are assigned only in btnOK_Click, so read them after the dialog returns OK.
        /// </summary>
        public string ExamName { get { return _examName; } }
        public string ExamGuid { get { return _examGuid; } }
        public string Km { get { return _km; } }
        public string GradeName { get { return _gradeName; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var exam = cbExam.SelectedItem as ExamInfo;
            _examName = exam?.examName;
            _examGuid = exam?.examGuid;
            _gradeName = exam?.gradeName;
            _km = cmKM.SelectedItem as string;

            // A failed check leaves DialogResult unset, so the dialog stays open for another try.
            // Setting DialogResult to OK below is what closes the modal dialog.
            if (string.IsNullOrEmpty(_examName) || string.IsNullOrEmpty(_examGuid))
            {
                Utils.ShowMessage("请选择考试");
                return;
            }
            if (string.IsNullOrEmpty(_km))
            {
                Utils.ShowMessage("请选择科目");
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void FormSwitchKM_Load(object sender, EventArgs e)
        {
            cbExam.ValueMember = "examGuid";
            cbExam.DisplayMember = "text";
            labelTip.Text = "考试信息获取中...";
            try
            {
                _exams = GetLatestExam();
                // Null means GetLatestExam threw, so the dialog is cancelled. An empty list, from
                // a non-200 status, leaves the form open with empty boxes.
                if (_exams == null) { this.DialogResult = DialogResult.Cancel; return; }
                if (_exams == null || _exams.Count == 0)
                {
                    return;
                }
                cbExam.Items.AddRange(_exams.ToArray());
                // Setting the index raises SelectedIndexChanged, which the flag turns into a
                // no-op. Clearing the flag afterwards covers the case where no event fired, so
                // later user changes reach the handler.
                cbExam.SelectedIndex = _exams.FindIndex(f => f.examGuid == _lastExamplanGuid);
                _isFirstLoad = false;
                var kms = GetLatestExamKm(_exams[cbExam.SelectedIndex].examGuid);
                if (kms == null || kms.Count == 0)
                {
                    return;
                }
                cmKM.Items.AddRange(kms.ToArray());
                cmKM.SelectedIndex = kms.FindIndex(f => f == _lastKM);
            }
            catch
            {
            }
            finally { labelTip.Text = string.Empty; }
        }

        private List<string> GetLatestExamKm(string examGuid)
        {
            var resultList = new List<string>();
            try
            {
                
                string url = _apiGetLatestExamKm + "&examguid=" + examGuid;

                var nameValueCollection = new NameValueCollection();
                string result = Utils.SendRequest(url, _token, nameValueCollection, "get");
                JsonData jsonKMMethodReturn = JsonMapper.ToObject(result);
                // On a non-200 status, the server's message is shown if present, otherwise a fixed
                // text, and an empty list is returned.
                if (jsonKMMethodReturn["status"].ToString() != "200")
                {
                    Utils.ShowMessage(jsonKMMethodReturn.inst_object.ContainsKey("message") ? jsonKMMethodReturn["message"].ToString() : "科目信息获取失败，请重试！");
                    return resultList;
                }
                resultList = JsonMapper.ParseFromJsonData<List<string>>(jsonKMMethodReturn["data"]["kms"]);
            }
            catch (Exception e)
            {
                // An exception also yields an empty, non-null list, unlike GetLatestExam, which
                // returns null.
                Utils.ShowMessage("获取考试信息失败，请重试！");
            }
            return resultList;
        }

        private List<ExamInfo> GetLatestExam()
        {
            var resultList = new List<ExamInfo>();
            try
            {
                var nameValueCollection = new NameValueCollection();
                string result = Utils.SendRequest(_apiGetLatestExam, _token, nameValueCollection, "get");
                JsonData jsonExamMethodReturn = JsonMapper.ToObject(result);
                if (jsonExamMethodReturn["status"].ToString() != "200")
                {
                    Utils.ShowMessage(jsonExamMethodReturn.inst_object.ContainsKey("message") ? jsonExamMethodReturn["message"].ToString() : "考试信息获取失败，请重试！");
                    return resultList;
                }
                // On a 200 reply, the data array maps directly to ExamInfo objects.
                return JsonMapper.ParseFromJsonData<List<ExamInfo>>(jsonExamMethodReturn["data"]);
            }
            catch (Exception e)
            {
                Utils.ShowMessage("获取考试信息失败，请重试！");
                return null;
            }
        }

        private void cbExam_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isFirstLoad) { _isFirstLoad = false; return; }
            labelTip.Text = "科目信息获取中...";
            try
            {
                cmKM.Items.Clear();
                var examGuid = (cbExam.SelectedItem as ExamInfo)?.examGuid;
                var kms = GetLatestExamKm(examGuid);
                if (kms == null || kms.Count == 0)
                {
                    return;
                }
                cmKM.Items.AddRange(kms.ToArray());
                // After the user picks an exam, the first subject is selected rather than the
                // previous one.
                cmKM.SelectedIndex = 0;
            }
            finally { labelTip.Text = string.Empty; }
        }

        private void cbExam_TextUpdate(object sender, EventArgs e)
        {
            var text = cbExam.Text;
            // Clearing the items disturbs the edit text's caret, so it is put back at the end of
            // the typed text below. Contains is case-sensitive, and empty text matches every exam,
            // restoring the full list.
            cbExam.Items.Clear();
            var searchResults = _exams.Where(w => w.text.Contains(text))?.ToList();
            if (searchResults != null && searchResults.Count > 0)
            {
                cbExam.Items.AddRange(searchResults.ToArray());
            }
            cbExam.SelectionStart = text.Length;
            this.Cursor = Cursors.Default;
            cbExam.DroppedDown = true;
        }
    }
}
