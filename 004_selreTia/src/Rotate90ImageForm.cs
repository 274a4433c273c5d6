/*
 * Lets the user apply quarter-turn rotations to an image held as bytes, either to the whole image
 * or to its left or right part, then preview the result and hand the edited bytes back. A caller
 * sets ImageContent and RotateType before the form loads. Load then displays the bytes and reveals
 * the matching panel of radio buttons, whose Tag strings carry the angles. Each operation rebuilds
 * its result from imageContent rather than from the displayed picture, so operations never stack.
 * Save is the only handler that writes the displayed picture back into imageContent, and it then
 * returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace selreTia {
	public partial class Rotate90ImageForm : Form {
		/// <summary>
		/// Write-only and read once in Load. A value of 1 shows the whole-image panel, 2 the left
		/// panel and 3 the right panel. Any other value leaves all three panels hidden as laid out,
		/// so the operation button changes nothing.
		/// </summary>
		public int RotateType {
			set {
				rotateType = value;
			}
		}

		/// <summary>
		/// Source bytes for every operation and for Restore, and the result after Save. It starts
		/// empty, so ImageContent must be set before the form loads.
		/// </summary>
		private byte[] imageContent = new byte[0];
		private int rotateType = 0;

		public byte[] ImageContent {
			get {
				return imageContent;
			}
			set {
				imageContent = value;
			}
		}

		public Rotate90ImageForm() {
			InitializeComponent();
		}

		private void Rotate90ImageForm_Load(object sender, EventArgs e) {
			byte[] r = OMRUtils.IgnoreDPI(imageContent);
			// new Bitmap: a 32-bit copy, since Mono leaves a 24-bit image shown at its own size in a panel unpainted
			pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(r));
			// At most one panel is made visible here, and that decides which single branch of
			// btnOperation_Click runs.
			switch (rotateType) {
			case 1:
				panelTotal90.Visible = true;
				panelRight90.Visible = false;
				panelLeft90.Visible = false;
				Text = "整图90度旋转";
				break;
			case 2:
				panelTotal90.Visible = false;
				panelRight90.Visible = false;
				panelLeft90.Visible = true;
				Text = "左图90度旋转";
				break;
			case 3:
				panelTotal90.Visible = false;
				panelRight90.Visible = true;
				panelLeft90.Visible = false;
				Text = "右图90度旋转";
				break;
			}
		}

		/// <summary>
		/// Reloads from imageContent. After a Save, this is the saved picture, not the bytes the
		/// form first received.
		/// </summary>
		private void btnRestorOriginalImage_Click(object sender, EventArgs e) {
			byte[] r = OMRUtils.IgnoreDPI(imageContent);
			pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(r));
		}

		private void btnSave_Click(object sender, EventArgs e) {
			if (pictureBoxImage.Image == null)
				return;
			imageContent = OMRUtils.ImageToBuffer(pictureBoxImage.Image);
			// Setting DialogResult closes a modal form. With no image, the form stays open and
			// imageContent is left unchanged.
			DialogResult = DialogResult.OK;
		}

		private void btnOperation_Click(object sender, EventArgs e) {
			// A Tag of "90" turns the image clockwise, and any other value, such as "270", turns
			// it counter-clockwise. Each click starts again from imageContent, so two clicks on 90
			// still give a single 90-degree turn.
			if (panelTotal90.Visible) {
				Image image = new Bitmap(OMRUtils.BufferToImage(imageContent));
				foreach (Control radioButton in panelTotal90.Controls) {
					RadioButton rb = radioButton as RadioButton;
					if (rb.Checked) {
						int angle = int.Parse(radioButton.Tag.ToString());
						if (angle == 90) {
							image.RotateFlip(RotateFlipType.Rotate90FlipNone);
						} else {
							image.RotateFlip(RotateFlipType.Rotate270FlipNone);
						}
						pictureBoxImage.Image = image;
						break;
					}
				}
			}
			// The Tag holds "left,right" angles. Dividing by 90 maps 0, 90, 180 and 270 to 0, 1, 2
			// and 3. An odd quotient means a quarter turn, which swaps that part's width and
			// height and so picks the layout routine. For example, "180,90" gives 2 and 1, which
			// goes to RightRotate90. If both quotients are even, content stays null and the
			// picture is unchanged.
			if (panelRight90.Visible) {
				foreach (Control radioButton in panelRight90.Controls) {
					RadioButton rb = radioButton as RadioButton;
					if (rb.Checked) {
						byte[] content = null;
						string[] strAngles = radioButton.Tag.ToString().Split(',');
						int leftangle = int.Parse(strAngles[0]);
						int rightangle = int.Parse(strAngles[1]);
						int leftRemainder = leftangle / 90;
						int rightRemainder = rightangle / 90;
						if (leftRemainder % 2 == 1 && rightRemainder % 2 == 1) content = AllRotate90(leftangle, rightangle);
						if (leftRemainder % 2 == 1 && rightRemainder % 2 == 0) content = LeftRotate90(leftangle, rightangle);
						if (leftRemainder % 2 == 0 && rightRemainder % 2 == 1) content = RightRotate90(leftangle, rightangle);
						if (content != null) {
							if (pictureBoxImage.Image != null)
								pictureBoxImage.Image.Dispose();
							pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(content));
						}
						break;
					}
				}
			}
			// Uses the same dispatch as the right panel. Every Tag in this panel has a quarter
			// turn on the left, so "90,270" goes to AllRotate90 and "90,180" goes to LeftRotate90.
			if (panelLeft90.Visible) {
				foreach (Control radioButton in panelLeft90.Controls) {
					RadioButton rb = radioButton as RadioButton;
					if (rb.Checked) {
						byte[] content = null;
						string[] strAngles = radioButton.Tag.ToString().Split(',');
						int leftangle = int.Parse(strAngles[0]);
						int rightangle = int.Parse(strAngles[1]);
						int leftRemainder = leftangle / 90;
						int rightRemainder = rightangle / 90;
						if (leftRemainder % 2 == 1 && rightRemainder % 2 == 1) content = AllRotate90(leftangle, rightangle);
						if (leftRemainder % 2 == 1 && rightRemainder % 2 == 0) content = LeftRotate90(leftangle, rightangle);
						if (leftRemainder % 2 == 0 && rightRemainder % 2 == 1) content = RightRotate90(leftangle, rightangle);
						if (content != null) {
							if (pictureBoxImage.Image != null)
								pictureBoxImage.Image.Dispose();
							pictureBoxImage.Image = new Bitmap(OMRUtils.BufferToImage(content));
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// 左图和右图各自做90度旋转
		/// </summary>
		/// <param name="leftangle">左图旋转的角度</param>
		/// <param name="rightangle">右图旋转的角度</param>
		/// <returns>图像字节流</returns>
		byte[] AllRotate90(int leftangle, int rightangle) {
			// Splits the image at half its integer width. An odd width drops the last column: a
			// width of 2001 gives two 1000-pixel halves, and column 2000 is not used.
			Image image = OMRUtils.BufferToImage(imageContent);
			Rectangle srcRect = new Rectangle(0, 0, image.Width, image.Height);     //源图位置大小
			//分割原图
			Rectangle leftRect90 = new Rectangle(0, 0, srcRect.Width / 2, srcRect.Height);
			Rectangle rightRect90 = new Rectangle(srcRect.Width / 2, 0, srcRect.Width / 2, srcRect.Height);
			//裁剪原图
			byte[] leftSrcBytes = OMRUtils.cutImage(image, leftRect90);
			byte[] rightSrcBytes = OMRUtils.cutImage(image, rightRect90);

			Image leftImg = OMRUtils.BufferToImage(leftSrcBytes);
			Image rightImg = OMRUtils.BufferToImage(rightSrcBytes);
			// An angle of 90 turns clockwise, and any other angle, such as 270, turns
			// counter-clockwise. Each half has its width and height swapped before mergeImage
			// joins the re-encoded halves.
			if (leftangle == 90) {
				leftImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
			} else {
				leftImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
			}
			if (rightangle == 90) {
				rightImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
			} else {
				rightImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
			}
			leftSrcBytes = OMRUtils.ImageToBuffer(leftImg);
			rightSrcBytes = OMRUtils.ImageToBuffer(rightImg);
			//合并图像
			byte[] dstBytes;
			int mh, mv;
			dstBytes = OMRUtils.mergeImage(new List<byte[]>() { leftSrcBytes, rightSrcBytes }, 0, out mh, out mv);
			leftImg.Dispose();
			rightImg.Dispose();
			return dstBytes;
		}

		/// <summary>
		/// 左图90度旋转，右图不旋转或旋转180度
		/// </summary>
		/// <param name="leftangle">左图旋转角度</param>
		/// <param name="rightangle">右图旋转角度</param>
		/// <returns>图像字节流</returns>
		byte[] LeftRotate90(int leftangle, int rightangle) {
			// Treats the left part as lying on its side: H wide and W-H tall, where W and H are
			// the full image size, with the right part W-H wide. For W=2600 and H=1400, the left
			// crop is 1400x1200 and is turned to 1200x1400. The right crop starts at x=1400 and is
			// 1200x1400.
			Image image = OMRUtils.BufferToImage(imageContent);
			Size size = image.Size;
			int leftImageWidth = size.Height; //左图的宽度
			int rightImageWidth = size.Width - leftImageWidth; //右图的宽度
			Rectangle leftRect = new Rectangle(0, 0, size.Height, rightImageWidth);
			Rectangle rightRect = new Rectangle(leftImageWidth, 0, rightImageWidth, size.Height);
			//裁剪原图
			byte[] leftSrcBytes = OMRUtils.cutImage(image, leftRect);
			Image leftImg = OMRUtils.BufferToImage(leftSrcBytes);
			if (leftangle == 90)
				leftImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
			else
				leftImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
			byte[] rightSrcBytes = OMRUtils.cutImage(image, rightRect);
			Image rightImg = OMRUtils.BufferToImage(rightSrcBytes);
			if (rightangle == 180)
				rightImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
			// The canvas holds two parts, each W-H wide; for example, it is 2400x1400. The right
			// part is drawn at x=W-H, which is the rotated left part's width. White fills any area
			// that is not drawn, and the result is re-encoded as JPEG.
			int defaultWidth = 2 * (size.Width - size.Height);
			int defaultHeight = size.Height;
			Bitmap bitmap = new Bitmap(defaultWidth, defaultHeight);
			Graphics padImg = Graphics.FromImage(bitmap);//从bitmap创建一个Graphics
			padImg.Clear(System.Drawing.Color.White);//清除画布,背景设置为白色
			padImg.DrawImage(leftImg, new Rectangle(0, 0, leftImg.Width, leftImg.Height), new Rectangle(0, 0, leftImg.Width, leftImg.Height), GraphicsUnit.Pixel);
			padImg.DrawImage(rightImg, new Rectangle(rightImageWidth, 0, rightImg.Width, rightImg.Height), new Rectangle(0, 0, rightImg.Width, rightImg.Height), GraphicsUnit.Pixel);
			byte[] content = null;
			using (MemoryStream stream = new MemoryStream()) {
				bitmap.Save(stream, ImageFormat.Jpeg);
				content = stream.ToArray();
			}
			padImg.Dispose();
			bitmap.Dispose();
			rightImg.Dispose();
			leftImg.Dispose();
			return content;
		}

		/// <summary>
		/// 右图90度旋转，左图不旋转或旋转180度
		/// </summary>
		/// <param name="leftangle">左图旋转角度</param>
		/// <param name="rightangle">右图旋转角度</param>
		/// <returns>图像字节流</returns>
		byte[] RightRotate90(int leftangle, int rightangle) {
			// Mirrors LeftRotate90. The left part, W-H wide, stays upright or is turned 180
			// degrees. The right part, from x=W-H, is H wide and W-H tall and gets the quarter
			// turn. For W=2600 and H=1400, the right crop of 1400x1200 becomes 1200x1400 and is
			// drawn at x=1200.
			Image image = OMRUtils.BufferToImage(imageContent);
			Size size = image.Size;
			int leftImageWidth = size.Width - size.Height;
			int defaultWidth = 2 * leftImageWidth;
			int defaultHeight = size.Height;
			Rectangle leftRect = new Rectangle(0, 0, leftImageWidth, size.Height);
			Rectangle rightRect = new Rectangle(leftImageWidth, 0, size.Height, leftImageWidth);
			//裁剪原图
			byte[] leftSrcBytes = OMRUtils.cutImage(image, leftRect);
			Image leftImg = OMRUtils.BufferToImage(leftSrcBytes);
			if (leftangle == 180)
				leftImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
			byte[] rightSrcBytes = OMRUtils.cutImage(image, rightRect);
			Image rightImg = OMRUtils.BufferToImage(rightSrcBytes);
			if (rightangle == 90)
				rightImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
			else
				rightImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
			Bitmap bitmap = new Bitmap(defaultWidth, defaultHeight);
			Graphics padImg = Graphics.FromImage(bitmap);//从bitmap创建一个Graphics
			padImg.Clear(System.Drawing.Color.White);//清除画布,背景设置为白色
			padImg.DrawImage(leftImg, new Rectangle(0, 0, leftImg.Width, leftImg.Height), new Rectangle(0, 0, leftImg.Width, leftImg.Height), GraphicsUnit.Pixel);
			padImg.DrawImage(rightImg, new Rectangle(leftImageWidth, 0, rightImg.Width, rightImg.Height), new Rectangle(0, 0, rightImg.Width, rightImg.Height), GraphicsUnit.Pixel);
			byte[] content = null;
			using (MemoryStream stream = new MemoryStream()) {
				bitmap.Save(stream, ImageFormat.Jpeg);
				content = stream.ToArray();
			}
			padImg.Dispose();
			bitmap.Dispose();
			rightImg.Dispose();
			leftImg.Dispose();
			return content;
		}

		/// <summary>
		/// Converts the shown picture to bytes and back so the preview gets its own Image. The
		/// local imageContent shadows the field, so the field stays unchanged.
		/// </summary>
		private void btnPreview_Click(object sender, EventArgs e) {
			byte[] imageContent = OMRUtils.ImageToBuffer(pictureBoxImage.Image);
			PreviewForm form = new PreviewForm();
			form.Size = new Size(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height);
			form.InitialImage = OMRUtils.BufferToImage(imageContent);
			form.ShowDialog();
		}
	}
}
