using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using raldaTec;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>003 raldaTec: Form1 (Program case 1) starts the two correction dialogs, R1 ModifyHWABCDForm and
    /// R2 ModifyHWABCD2Form (beside the answer-region image), and shows the corrected answer back.</summary>
    public class RaldaTecTests : IDisposable
    {
        private readonly string picture = Path.Combine(Path.GetTempPath(), "raldatec-" + Guid.NewGuid().ToString("N") + ".png");
        private readonly Form1 form = new Form1();

        public RaldaTecTests()
        {
            using (var bmp = new Bitmap(360, 70))
            {
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, 20, 15, 60, 40);
                }
                bmp.Save(picture, ImageFormat.Png);
            }
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(picture);
        }

        private T Get<T>(Control c, string name) where T : Control
        {
            return (T)c.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks Form1's button while a timer does act on the modal dialog that the click opens; act must
        /// close it (else the dialog is closed and the test fails rather than hangs).</summary>
        private static void Answering(Button button, Action<Form> act)
        {
            Exception error = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (o, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
                if (f == null)
                    return;
                timer.Stop();
                try
                {
                    act(f);
                    if (f.DialogResult == DialogResult.None)
                        throw new Exception("the dialog was not answered");
                }
                catch (Exception ex)
                {
                    error = ex;
                    f.Close();
                }
            };
            timer.Start();
            try { button.PerformClick(); } finally { timer.Dispose(); }
            if (error != null)
                throw error;
        }

        /// <summary>Ticks the named boxes, then clicks the button with the given text.</summary>
        private Action<Form> Ticking(string button, params string[] boxes)
        {
            return f =>
            {
                foreach (string box in boxes)
                    Get<CheckBox>(f, box).Checked = true;
                f.Controls.Find("btnOK", true).Concat(f.Controls.Find("btnCancel", true)).Cast<Button>().Single(b => b.Text == button).PerformClick();
            };
        }

        /// <summary>Picks the picture in Form1's file dialog, as the user does.</summary>
        private void PickPicture()
        {
            // Mono's dialog opens in the folder of its last use, else in $HOME/Desktop; when that folder is gone, Open stops at a message box
            ((OpenFileDialog)typeof(Form1).GetField("openFileDialog", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Answering(Get<Button>(form, "btnImage"), f =>
            {
                Controls(f).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = picture;
                Controls(f).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Open").PerformClick();
            });
        }

        private static IEnumerable<Control> Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        [Fact]
        public void R1_TickingCAndA_CorrectsCaToAC_ShownBackInForm1()
        {
            TextBox answer = Get<TextBox>(form, "tbAnswer");
            answer.Text = "ca";
            string shown = null;
            Answering(Get<Button>(form, "btnModify"), f =>
            {
                Assert.IsType<ModifyHWABCDForm>(f);
                shown = Get<TextBox>(f, "tbTD").Text;
                Ticking("确定", "cbC", "cbA")(f);
            });
            Assert.Equal("ca", shown);
            Assert.Equal("AC", answer.Text);
        }

        [Fact]
        public void R2_BesideThePickedPicture_TickingCAndA_CorrectsCaToAC()
        {
            TextBox answer = Get<TextBox>(form, "tbAnswer");
            answer.Text = "ca";
            Assert.False(Get<Button>(form, "btnModify2").Enabled);
            PickPicture();
            Assert.Equal(picture, Get<TextBox>(form, "tbImage").Text);
            Size shown = Size.Empty;
            Answering(Get<Button>(form, "btnModify2"), f =>
            {
                Assert.IsType<ModifyHWABCD2Form>(f);
                shown = Get<PictureBox>(f, "pictureBoxImage").Image.Size;
                Ticking("确定", "cbC", "cbA")(f);
            });
            Assert.Equal(new Size(360, 70), shown);
            Assert.Equal("AC", answer.Text);
        }

        /// <summary>Ticking "-" (未填) after letters clears them and gives "-"; Cancel keeps Form1's answer.</summary>
        [Theory]
        [InlineData("btnModify")]
        [InlineData("btnModify2")]
        public void NoFillingGivesDash_CancelKeepsTheAnswer(string dialog)
        {
            TextBox answer = Get<TextBox>(form, "tbAnswer");
            answer.Text = "ca";
            if (dialog == "btnModify2")
                PickPicture();
            Answering(Get<Button>(form, dialog), Ticking("确定", "cbB", "cbNoFilling"));
            Assert.Equal("-", answer.Text);
            Answering(Get<Button>(form, dialog), Ticking("取消", "cbD"));
            Assert.Equal("-", answer.Text);
        }

        /// <summary>HandleText, as OK applies it to the text: "-" wins, then "*" wins over letters, letters are
        /// upper-cased, de-duplicated and sorted, other characters dropped, and an empty answer becomes "-".</summary>
        [Theory]
        [InlineData("btnModify", "b-A", "-")]
        [InlineData("btnModify", "a*b", "*")]
        [InlineData("btnModify", "cAb a,", "ABC")]
        [InlineData("btnModify", " ", "-")]
        [InlineData("btnModify2", "b-A", "-")]
        [InlineData("btnModify2", "a*b", "*")]
        [InlineData("btnModify2", "cAb a,", "ABC")]
        [InlineData("btnModify2", " ", "-")]
        public void HandleTextRules(string dialog, string text, string expected)
        {
            TextBox answer = Get<TextBox>(form, "tbAnswer");
            if (dialog == "btnModify2")
                PickPicture();
            Answering(Get<Button>(form, dialog), f =>
            {
                Get<TextBox>(f, "tbTD").Text = text;
                Ticking("确定")(f);
            });
            Assert.Equal(expected, answer.Text);
        }
    }
}
