/*
 * Works as a modal dialog for scan imaging settings. The caller sets the properties before showing
 * it. Load copies the private fields into the radio buttons and checkboxes. OK copies the controls
 * back into the fields and closes with DialogResult.OK. Cancel closes without touching the fields,
 * so the old values survive. Corner is a six-bit mask, and the bits behind the four corner
 * checkboxes depend on Side.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace selreTia
{
    public partial class ImageSettingForm : Form
    {
        /// <summary>
        /// Picks the bit layout for the corner checkboxes: 1 maps the right corners to bits 3 and
        /// 2, any other value maps them to bits 1 and 0. The property is write-only and is read
        /// only in Load and OK, so set it before showing the dialog.
        /// </summary>
        private int side = 1;
        public int Side
        {
            set
            {
                this.side = value;
            }
        }
        /// <summary>
        /// Values 1 to 4 match the four radio buttons in Load and btnOK_Click, and 4 selects
        /// rbLandscape1.
        /// </summary>
        private int direction = 3;  //3-auto; 1-vertical; 2-landscape
        public int Direction
        {
            get
            {
                return this.direction;
            }

            set
            {
                this.direction = value;
            }
        }
        /// <summary>
        /// Bits 0 to 5 are used, and 63 sets all six, so every corner checkbox starts checked
        /// whatever Side is.
        /// </summary>
        private int corner = 63; // use bit map, default is 63
        public int Corner
        {
            get
            {
                return this.corner;
            }

            set
            {
                this.corner = value;
            }
        }
        private bool deskew = true; //use deskew or not
        public bool Deskew
        {
            get
            {
                return this.deskew;
            }

            set
            {
                this.deskew = value;
            }
        }
        private bool scratch = true; //if remove scratch 
        public bool Scratch
        {
            get
            {
                return this.scratch;
            }

            set
            {
                this.scratch = value;
            }
        }
        private bool removeBlackFrame = false; //if remove black frame
        public bool RemoveBlackFrame
        {
            get
            {
                return this.removeBlackFrame;
            }

            set
            {
                this.removeBlackFrame = value;
            }
        }
        public ImageSettingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A direction outside 1 to 4 leaves every radio button unchecked. Example: with side 1 and
        /// corner 44 (32+8+4), LT, RT and RB are checked and LB is not.
        /// </summary>
        private void ImageSettingForm_Load(object sender, EventArgs e)
        {
            switch (direction)
            {
                case 1:
                    rbPortrait.Checked = true;
                    break;
                case 2:
                    rbLandscape.Checked = true;
                    break;
                case 3:
                    rbAuto.Checked = true;
                    break;
                case 4:
                    rbLandscape1.Checked = true;
                    break;
                default:
                    break;
            }

            if (side == 1)
            {
                cbLT.Checked = ((corner & (1 << 5)) == (1 << 5));
                cbLB.Checked = ((corner & (1 << 4)) == (1 << 4));
                cbRT.Checked = ((corner & (1 << 3)) == (1 << 3));
                cbRB.Checked = ((corner & (1 << 2)) == (1 << 2));
            }
            else
            {
                cbLT.Checked = ((corner & (1 << 5)) == (1 << 5));
                cbLB.Checked = ((corner & (1 << 4)) == (1 << 4));
                cbRT.Checked = ((corner & (1 << 1)) == (1 << 1));
                cbRB.Checked = ((corner & (1 << 0)) == (1 << 0));
            }

            cbDeskew.Checked = this.deskew;
            cbScratch.Checked = this.scratch;
            cbRemoveBlack.Checked = this.removeBlackFrame;
        }

        private void pbLandscape_Click(object sender, EventArgs e)
        {
            rbLandscape.Checked = true;
        }

        private void pbPortrait_Click(object sender, EventArgs e)
        {
            rbPortrait.Checked=true;
        }

        private void pbLandscape1_Click(object sender, EventArgs e)
        {
            rbLandscape1.Checked = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If no radio button is checked, none of these checks fires and direction keeps its
            // earlier value.
            if (rbAuto.Checked)
            {
                direction = 3;
            }
            if (rbLandscape.Checked)
            {
                direction = 2;
            }
            if (rbPortrait.Checked)
            {
                direction = 1;
            }
            if (rbLandscape1.Checked)
            {
                direction = 4;
            }
            // Corner is rebuilt from zero, so with side 1, bits 1 and 0 always come out cleared.
            if (side == 1)
            {
                corner = 0;
                if (cbLT.Checked)
                    corner |= 1 << 5;
                if (cbLB.Checked)
                    corner |= 1 << 4;
                if (cbRT.Checked)
                    corner |= 1 << 3;
                if (cbRB.Checked)
                    corner |= 1 << 2;
            }
            else
            {
                // Here each left checkbox sets two bits, also setting bit 3 or bit 2. Example: LT
                // and RB checked gives 32+8+1 = 41.
                corner = 0;
                if (cbLT.Checked)
                {
                    corner |= 1 << 5;
                    corner |= 1 << 3;
                }
                if (cbLB.Checked)
                {
                    corner |= 1 << 4;
                    corner |= 1 << 2;
                }
                if (cbRT.Checked)
                {
                    corner |= 1 << 1;
                }
                if (cbRB.Checked)
                {
                    corner |= 1 << 0;
                }
            }

            this.deskew = cbDeskew.Checked;
            this.scratch = cbScratch.Checked;
            this.removeBlackFrame = cbRemoveBlack.Checked;

            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Halves the picture's width and height into four quadrants and toggles the checkbox for
        /// the clicked one. Rectangle.Contains excludes the right and bottom edges, so with an odd
        /// width such as 283, a click at x = 282 toggles nothing.
        /// </summary>
        private void pbCorner_MouseClick(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;

            Rectangle rect1 = new Rectangle(0, 0, pb.Width / 2, pb.Height / 2);
            Rectangle rect3 = new Rectangle(0, pb.Height / 2, pb.Width / 2, pb.Height / 2);
            Rectangle rect2 = new Rectangle(pb.Width / 2, 0, pb.Width / 2, pb.Height / 2);
            Rectangle rect4 = new Rectangle(pb.Width / 2, pb.Height / 2, pb.Width / 2, pb.Height / 2);

            if (rect1.Contains(e.Location))
            {
                cbLT.Checked = !cbLT.Checked;
            }
            if (rect3.Contains(e.Location))
            {
                cbLB.Checked = !cbLB.Checked;
            }
            if (rect2.Contains(e.Location))
            {
                cbRT.Checked = !cbRT.Checked;
            }
            if (rect4.Contains(e.Location))
            {
                cbRB.Checked = !cbRB.Checked;
            }
        }
    }
}
