/*
 * A dialog for picking a numeric engine code: set ScoreEngine before showing it, Load checks the
 * radio button whose Tag matches, and OK copies the checked button's Tag back into ScoreEngine.
 */
using System;
using System.Windows.Forms;

namespace selreTia
{
    public partial class ScoreEngineForm : Form
    {
        private int scoreEngine = 0;
        public int ScoreEngine
        {
            get
            {
                return scoreEngine;
            }
            set
            {
                scoreEngine = value;
            }
        }

        public ScoreEngineForm()
        {
            InitializeComponent();
        }

        private void ScoreEngineForm_Load(object sender, EventArgs e)
        {
            foreach (Control control in panelEngine.Controls)
            {
                RadioButton radio = control as RadioButton;
                // The Tags hold the codes 1, 2, 3 and 5, so the default value 0 leaves every
                // button unchecked.
                int engine = int.Parse(radio.Tag.ToString());
                if (engine == scoreEngine)
                    radio.Checked = true;
                else
                    radio.Checked = false;
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (Control control in panelEngine.Controls)
            {
                RadioButton radio = control as RadioButton;
                if (radio.Checked)
                {
                    // If no button is checked, the previous value is kept.
                    scoreEngine = int.Parse(radio.Tag.ToString());
                    break;
                }
            }
            // When the form is shown with ShowDialog, setting this closes it and returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
