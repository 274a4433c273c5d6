/*
 * Edits a letter code held in TD. The caller sets TD before showing the dialog, and the load
 * handler copies it into the text box. The check boxes rebuild the text box from the labels of all
 * checked boxes. OK or Enter normalizes the text through HandleText and stores it back in TD. The
 * check box handlers use a local td that shadows the field, so only confirmation changes TD.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace raldaTec {
    public partial class ModifyHWABCDForm : Form {
        private string td = String.Empty;
        public string TD {
            get { return td; }
            set { td = value; }
        }

        public ModifyHWABCDForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Selecting all the text means the first keystroke replaces the preset value instead of
        /// appending to it.
        /// </summary>
        private void ModifyHWABCDForm_Load(object sender, EventArgs e) {
            tbTD.Text = td;
            tbTD.Focus();
            tbTD.SelectAll();
        }

        /// <summary>
        /// Keeps letters, '*' and '-', and drops everything else; Char.IsLetter also accepts
        /// non-Latin letters. A '-' wins over everything, then '*'. Otherwise the letters are
        /// upper-cased, de-duplicated and sorted, so "b,a;B" becomes "AB".
        /// </summary>
        private string HandleText( string text) {
            char[] chars = text.ToCharArray();
            text = String.Empty;
            foreach (char c in chars) {
                if (Char.IsLetter(c) || c == '*' || c == '-')
                    text += c.ToString();
            }
            if (text.IndexOf('-') >= 0)
                return "-";
            else if (text.IndexOf('*') >= 0)
                return "*";
            else {
                // Upper-casing before de-duplication merges 'a' and 'A' into a single entry.
                text = text.ToUpper();
                List<char> sortChars = new List<char>();
                for (int i = 0; i < text.Length; i++){
                    if(!sortChars.Contains(text[i]))
                        sortChars.Add(text[i]);
                }
                sortChars.Sort();
                text = String.Empty;
                foreach (char c in sortChars) {
                    text += c.ToString();
                }
                return text;
            }
        }

        /// <summary>
        /// btnOK has no designer DialogResult, so setting it here is what closes the modal dialog.
        /// An input that HandleText reduces to nothing is stored as "-".
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            td = HandleText( tbTD.Text );
            if (td.Length == 0)
                td = "-";
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Unchecking the other boxes fires cb_CheckedChanged, which writes "-" into the text box.
        /// Clearing it afterwards leaves the text empty, which OK then turns into "-".
        /// </summary>
        private void cbNoFilling_CheckedChanged(object sender, EventArgs e) {
            if (cbNoFilling.Checked) {
                foreach (Control c in this.Controls) {
                    if (c is CheckBox) {
                        CheckBox cb = c as CheckBox;
                        if (!cb.Name.Equals("cbNoFilling")) {
                            cb.Checked = false;
                        }
                    }
                }
                tbTD.Text = "";
            }
            tbTD.Focus();
            tbTD.SelectAll();
        }

        private void cbMultiFilling_CheckedChanged(object sender, EventArgs e) {
            if (cbMultiFilling.Checked) {
                foreach (Control c in this.Controls) {
                    if (c is CheckBox) {
                        CheckBox cb = c as CheckBox;
                        if (!cb.Name.Equals("cbMultiFilling")) {
                            cb.Checked = false;
                        }
                    }
                }
            }
            // The result here is "*", because cbMultiFilling is the only box still checked and
            // HandleText prefers '*' over letters.
            string td = String.Empty;
            foreach (Control c in this.Controls) {
                if (c is CheckBox) {
                    CheckBox cb = c as CheckBox;
                    if (cb.Checked) {
                        td += cb.Text;
                    }
                }
            }
            tbTD.Text = HandleText(td);
            tbTD.Focus();
            tbTD.SelectAll();
        }

        private void tbTD_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Return) {
                td = HandleText(tbTD.Text);
                if (td.Length == 0)
                    td = "-";
                DialogResult = DialogResult.OK;
            }
            else if (e.KeyCode == Keys.Escape) {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// The Controls order does not matter, because HandleText sorts the letters.
        /// </summary>
        private void cb_CheckedChanged(object sender, EventArgs e) {
            string td = String.Empty;
            foreach (Control c in this.Controls) {
                if (c is CheckBox) {
                    CheckBox cb = c as CheckBox;
                    if (cb.Checked) {
                        td += cb.Text;
                    }
                }
            }
            tbTD.Text = HandleText(td);
            tbTD.Focus();
            tbTD.SelectAll();
        }
    }
}
