using System;
using System.Windows.Forms;

namespace selreTia
{
    /// <summary>
    /// 选择客观题的识别方式：0 涂点，1 手写ABCD
    /// </summary>
    public partial class ObjectiveTypeForm : Form
    {
        private int objectiveType = 0;
        public int ObjectiveType
        {
            get
            {
                return objectiveType;
            }
            set
            {
                objectiveType = value;
            }
        }

        public ObjectiveTypeForm()
        {
            InitializeComponent();
        }

        private void ObjectiveTypeForm_Load(object sender, EventArgs e)
        {
            // Every control in panelType must be a RadioButton whose Tag is its type number, or
            // the cast or parse fails.
            foreach (Control control in panelType.Controls)
            {
                RadioButton radio = control as RadioButton;
                radio.Checked = int.Parse(radio.Tag.ToString()) == objectiveType;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (Control control in panelType.Controls)
            {
                RadioButton radio = control as RadioButton;
                // If no radio is checked, ObjectiveType keeps its previous value.
                if (radio.Checked)
                {
                    objectiveType = int.Parse(radio.Tag.ToString());
                    break;
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
