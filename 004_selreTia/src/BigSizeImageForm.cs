/*
 * Shows a crop of a larger image so the user can split a question region into strips, each under
 * 4096 pixels. The caller sets ImageContent, QItem and ParentRectangle before showing the form,
 * because Load crops the buffer to ParentRectangle and moves the item region into the crop's
 * coordinates. The picture, the region and the split lines are all scaled by the chosen zoom, so
 * mouse positions can be used directly. Save undoes the zoom, cuts the region, validates the
 * strips, moves them back into parent-image coordinates in QItems, and sets DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace selreTia
{
	public partial class BigSizeImageForm : Form
	{
		/// <summary>
		/// Paired by index with scalerValues; Load selects index 3, so the form opens at 50%.
		/// </summary>
		private string[] scalerTexts = { "10%", "20%", "40%", "50%", "80%", "100%" };
		private string[] scalerValues = { "0.1", "0.2", "0.4", "0.5", "0.8", "1.0" };
		/// <summary>
		/// Current zoom. The split lines and qItem.Region are always stored multiplied by it.
		/// </summary>
		private float scaler = 1.0f;
		/// <summary>
		/// (-1,-1) means the pointer is outside the picture, so Paint draws the crosshair off the
		/// image.
		/// </summary>
		private Point cursorLocation = new Point(-1, -1);

		/// <summary>
		/// Index of the line being dragged, set on MouseDown and reset to -1 on MouseUp.
		/// </summary>
		private int selectedVLineIndex = -1;
		private int selectedHLineIndex = -1;
		/// <summary>
		/// Positions in displayed pixels at the current zoom: x for vertical lines, y for
		/// horizontal ones.
		/// </summary>
		private List<float> vSplitLines = new List<float>();
		private List<float> hSplitLines = new List<float>();

		/// <summary>
		/// Replaced in Load by the cropped JPEG, which then serves as the base for every zoom
		/// level.
		/// </summary>
		private byte[] imageContent = new byte[0];
		/// <summary>
		/// Its region starts in parent-image coordinates, moves to crop coordinates in Load, and is
		/// scaled by scaler while shown.
		/// </summary>
		private QuestionItem qItem = new QuestionItem();
		/// <summary>
		/// Read this only after DialogResult.OK; at that point it holds the strips in parent-image
		/// coordinates.
		/// </summary>
		private List<QuestionItem> qItems = new List<QuestionItem>();
		private RectangleF parentRectangle = RectangleF.Empty;

		public byte[] ImageContent 
		{ 
			set
			{
				imageContent = value;
			}
		}

		public QuestionItem QItem
		{
			set { qItem = value; }
		}

		public List<QuestionItem> QItems
		{
			get { return qItems; }
		}

		public RectangleF ParentRectangle 
		{
			set { parentRectangle = value; }
		}

		public BigSizeImageForm()
		{
			InitializeComponent();
		}

		private void BigSizeImageForm_Load(object sender, EventArgs e)
		{
			Image peroidImage = OMRUtils.BufferToImage(imageContent);
			// Adding 0.5 before truncating rounds the size, so a width of 1000.6 becomes 1001.
			Bitmap bmp = new Bitmap((int)(parentRectangle.Width + 0.5), (int)(parentRectangle.Height + 0.5));
			Graphics tg = Graphics.FromImage(bmp);
			// White fill covers any part of the rectangle that lies outside the source image.
			tg.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
			tg.DrawImage(peroidImage,
				new RectangleF(0, 0, bmp.Width, bmp.Height),
				parentRectangle, 
				GraphicsUnit.Pixel);

			using (MemoryStream outStream = new MemoryStream())
			{
				bmp.Save(outStream, ImageFormat.Jpeg);
				imageContent = outStream.ToArray();
			}
			tg.Dispose();
			bmp.Dispose();

			// Moves the region into crop coordinates, e.g. a region X of 1200 with a parent X of
			// 1000 becomes 200.
			float px = qItem.Region.X - parentRectangle.X;
			float py = qItem.Region.Y - parentRectangle.Y;
			float pwidth = qItem.Region.Width;
			float pheight = qItem.Region.Height;
			qItem.Region = new RectangleF(px, py, pwidth, pheight);

			labelTH.Text = "题号: " + qItem.Number;

			//初始化缩放比例截取框
			for (int i = 0; i < scalerTexts.Length; i++)
			{
				ComboxItem item = new ComboxItem(scalerTexts[i], scalerValues[i]);
				cbScale.Items.Add(item);
			}
			// Setting the index raises cbScale_SelectedIndexChanged, which first loads the picture
			// and scales the region and lines to 0.5; until then Image is null.
			cbScale.SelectedIndex = 3;//默认为0.5
		}

		private void pictureBoxImage_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)//对于右键双击来说，需要显示水平分割线
			{
				// Only one kind of line may exist, matching the check in Save, so adding a
				// horizontal line discards the vertical ones.
				vSplitLines.Clear();//清空垂直分割线
				//需要判断右键双击的点是否属于已经标识的水平分割线
				int selectedHLineIndex = hSplitLines.FindIndex(delegate(float line)
				{
					// A click within 5 displayed pixels of an existing line toggles that line off.
					// This local shadows the field, so drag state is unaffected.
					return Math.Abs(line - (float)e.Location.Y) < 5f;
				});

				if (selectedHLineIndex < 0)
				{
					//如果不属于则新建一个水平分割线
					hSplitLines.Add(e.Location.Y);
				}
				else
				{
					//否则直接删除该分割线
					hSplitLines.RemoveAt(selectedHLineIndex);
				}
				hSplitLines.Sort((line1, line2) => { return line1.CompareTo(line2); });
			}
			if (e.Button == MouseButtons.Left)//对于做按下的双击来说，说明需要显示垂直分割线
			{
				hSplitLines.Clear();//清空水平分割线
				int selectedVLineIndex = vSplitLines.FindIndex(delegate(float line)
				{
					return Math.Abs(line - (float)e.Location.X) < 5f;
				});
				if (selectedVLineIndex < 0)
				{
					vSplitLines.Add(e.Location.X);
				}
				else
				{
					vSplitLines.RemoveAt(selectedVLineIndex);
				}
				vSplitLines.Sort((line1, line2) => { return line1.CompareTo(line2); });
			}

			pictureBoxImage.Refresh();
		}

		private void pictureBoxImage_MouseDown(object sender, MouseEventArgs e)
		{
			// The other list is always empty, so at most one of these indices can become
			// non-negative.
			selectedHLineIndex = hSplitLines.FindIndex(delegate(float line)
				{
					return Math.Abs(line - (float)e.Location.Y) < 5f;
				});
			selectedVLineIndex = vSplitLines.FindIndex(delegate(float line)
					{
						return Math.Abs(line - (float)e.Location.X) < 5f;
					});
		}

		private void pictureBoxImage_MouseMove(object sender, MouseEventArgs e)
		{
			tbMousePosition.Text = string.Format("鼠标位置：{0},{1}", e.X, e.Y);
			if (selectedHLineIndex >= 0)
			{
				// The list is not re-sorted while dragging, so a line dragged past a neighbour
				// stays out of order until the next double click or Save sorts it.
				hSplitLines[selectedHLineIndex] = e.Location.Y;
			}
			else
			{
				// The cursor shape is updated only when lines exist; with no lines it stays Cross.
				if (hSplitLines.Count > 0)
				{
					int index = hSplitLines.FindIndex(delegate(float line)
					{
						return Math.Abs(line - (float)e.Location.Y) < 5f;
					});
					if (index >= 0)
					{
						pictureBoxImage.Cursor = Cursors.SizeNS;
					}
					else
					{
						pictureBoxImage.Cursor = Cursors.Cross;
					}
				}

			}

			if (selectedVLineIndex >= 0)
			{
				vSplitLines[selectedVLineIndex] = e.Location.X;
			}
			else
			{
				if (vSplitLines.Count > 0)
				{
					int index = vSplitLines.FindIndex(delegate(float line)
					{
						return Math.Abs(line - (float)e.Location.X) < 5f;
					});
					if (index >= 0)
					{
						pictureBoxImage.Cursor = Cursors.SizeWE;
					}
					else
					{
						pictureBoxImage.Cursor = Cursors.Cross;
					}
				}
			}
			cursorLocation = e.Location;
			pictureBoxImage.Refresh();
		}

		private void pictureBoxImage_MouseUp(object sender, MouseEventArgs e)
		{
			selectedVLineIndex = -1;
			selectedHLineIndex = -1;
			pictureBoxImage.Refresh();
		}

		private void pictureBoxImage_MouseEnter(object sender, System.EventArgs e)
		{
			// Hides the system pointer because Paint draws a full-size crosshair in its place.
			Cursor.Hide();
		}

		private void pictureBoxImage_MouseLeave(object sender, System.EventArgs e)
		{
			Cursor.Show();
			this.cursorLocation = new Point(-1, -1);
			pictureBoxImage.Refresh();
		}

		private void pictureBoxImage_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn until cbScale has loaded the picture.
			if (pictureBoxImage.Image != null)
			{
				#region 绘制排版切割线
				Pen redPen = new Pen(Brushes.Red, 2);
				foreach (float x in vSplitLines)
				{
					// Split lines span only the question region, not the whole image.
					e.Graphics.DrawLine(redPen,
						x,
						qItem.Region.Top,
						x,
						qItem.Region.Bottom);
				}

				foreach (float y in hSplitLines)
				{
					e.Graphics.DrawLine(redPen,
						qItem.Region.Left,
						y,
						qItem.Region.Right,
						y);
				}
				redPen.Dispose();
				#endregion

				//绘制当前鼠标位置的线
				Pen pen = new Pen(Color.Black, 1);
				//水平方向的线
				e.Graphics.DrawLine(pen, pictureBoxImage.ClientRectangle.Left, cursorLocation.Y, pictureBoxImage.ClientRectangle.Right, cursorLocation.Y);
				//垂直方向的线
				e.Graphics.DrawLine(pen, cursorLocation.X, pictureBoxImage.ClientRectangle.Top, cursorLocation.X, pictureBoxImage.ClientRectangle.Bottom);

				pen.Dispose();
			}

		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			if (pictureBoxImage.Image == null) return;

			hSplitLines.Clear();
			vSplitLines.Clear();
			selectedVLineIndex = -1;
			selectedHLineIndex = -1;
			pictureBoxImage.Refresh();
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{
			if (pictureBoxImage.Image == null) return;

			PreviewForm previewForm = new PreviewForm();
			previewForm.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
			previewForm.InitialImage = drawPreviewImage();
			previewForm.ShowDialog();
		}

		private Image drawPreviewImage()
		{
			// Copies the picture at its current zoom so the red lines fall where they appear on
			// screen.
			Bitmap bmp = new Bitmap(pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
			Graphics tg = Graphics.FromImage(bmp);

			Pen redPen = new Pen(Color.Red, 2);
			try
			{
				tg.DrawImage(pictureBoxImage.Image, new Rectangle(0, 0, bmp.Width, bmp.Height), new Rectangle(0, 0, pictureBoxImage.Image.Width, pictureBoxImage.Image.Height), GraphicsUnit.Pixel);

				foreach (float x in vSplitLines)
				{
					tg.DrawLine(redPen, x, qItem.Region.Top, x, qItem.Region.Bottom);
				}

				foreach (float y in hSplitLines)
				{
					tg.DrawLine(redPen, qItem.Region.Left, y, qItem.Region.Right, y);
				}

				using (MemoryStream outStream = new MemoryStream())
				{
					bmp.Save(outStream, ImageFormat.Jpeg);
					// The result is built from the encoded bytes, not from bmp, which the finally
					// block disposes.
					Image img = OMRUtils.BufferToImage(outStream.ToArray());
					return img;
				}

			}
			finally
			{
				redPen.Dispose();
				bmp.Dispose();
				tg.Dispose();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (pictureBoxImage.Image == null) return;

			if (vSplitLines.Count == 0 && hSplitLines.Count == 0)
			{
				Utils.ShowMessage("裁切线未设置！");
				return;
			}

			if (vSplitLines.Count > 0 && hSplitLines.Count > 0)
			{
				Utils.ShowMessage("只能设置一种裁切线（垂直或水平）！");
				return;
			}

			qItems.Clear();

			// Drags can leave the lists unsorted, and the strip boundaries below must be in
			// ascending order.
			vSplitLines.Sort();
			hSplitLines.Sort();

			// Returns to crop coordinates; at 50% a line at 300 becomes 600.
			scalingRegions(1.0f / scaler);//需要将切块图像，切割线，区域等缩放到原始比例

			if (vSplitLines.Count > 0)
			{
				// Boundaries are the region edges plus the lines. With left 100, a line at 400 and
				// right 900, this gives strips 100–400 and 400–900.
				List<float> vx = new List<float>();
				vx.Add(qItem.Region.Left);
				vx.AddRange(vSplitLines);
				vx.Add(qItem.Region.Right);
				for (int i = 0; i < vx.Count - 1; i++)
				{
					QuestionItem item = new QuestionItem();
					item.Category = qItem.Category;
					item.Number = qItem.Number;
					item.Subject = qItem.Subject;
					item.Type = qItem.Type;
					float x1 = vx[i];
					float y1 = qItem.Region.Top;
					float x2 = vx[i + 1];
					float y2 = qItem.Region.Bottom;
					item.Region = new RectangleF(x1, y1, x2 - x1, y2 - y1);
					qItems.Add(item);
				}
			}

			if (hSplitLines.Count > 0)
			{
				List<float> hy = new List<float>();
				hy.Add(qItem.Region.Top);
				hy.AddRange(hSplitLines);
				hy.Add(qItem.Region.Bottom);
				for (int i = 0; i < hy.Count - 1; i++)
				{
					QuestionItem item = new QuestionItem();
					item.Category = qItem.Category;
					item.Number = qItem.Number;
					item.Subject = qItem.Subject;
					item.Type = qItem.Type;
					float x1 = qItem.Region.Left;
					float y1 = hy[i];
					float x2 = qItem.Region.Right;
					float y2 = hy[i + 1];
					item.Region = new RectangleF(x1, y1, x2 - x1, y2 - y1);
					qItems.Add(item);
				}
			}

			// The first strip whose width or height is 4096 or more blocks the save.
			QuestionItem toobigPics = qItems.Find(delegate(QuestionItem q)
			{
				return (q.Region.Width >= 4096 || q.Region.Height >= 4096);
			});
			if (toobigPics != null)
			{
				Utils.ShowMessage(string.Format("题号为 {0} 切块尺寸不能超过4096像素，请重新裁切！", toobigPics.Number));
				// Restores the display scale so the user can keep editing the lines.
				scalingRegions(scaler);//如果检查不通过，为了便于继续修改裁切线，需要将切块图像，切割线，区域等变换为对应缩放比例的尺寸
				return;
			}

			// A Number such as "a;b;c" means three questions, so exactly three strips are
			// required. A semicolon at index 0 is not counted here. Every strip keeps the full
			// Number string.
			if (this.qItem.Number.IndexOf(';') > 0)
			{
				int snum = qItems.Count;//拆分后的试题的数量
				int nums = qItem.Number.Split(';').Length;
				if (snum != nums)
				{
					Utils.ShowMessage(string.Format("题号数量为{0}，拆分后的试题数量为{1}，二者不相等！", nums, snum));
					scalingRegions(scaler);//如果检查不通过，为了便于继续修改裁切线，需要将切块图像，切割线，区域等变换为对应缩放比例的尺寸
					return;
				}
			}

			//将水平方向和垂直方向的切割后的图区域的左上坐标还原到父图的坐标系统
			List<QuestionItem> items = qItems.ConvertAll(delegate(QuestionItem qitem)
				{
					QuestionItem newQItem = new QuestionItem();
					newQItem.Category = qitem.Category;
					newQItem.Number = qitem.Number;
					newQItem.Region = new RectangleF(
						qitem.Region.X + parentRectangle.X,
						qitem.Region.Y + parentRectangle.Y,
						qitem.Region.Width,
						qitem.Region.Height);
					newQItem.Subject = qitem.Subject;
					newQItem.Type = qitem.Type;
					return newQItem;
				});
			qItems.Clear();
			qItems.AddRange(items);

			// Setting DialogResult closes a form shown with ShowDialog.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// 缩放区域（包括切块，切块区域和切割线）
		/// </summary>
		/// <param name="ratio"></param>
		private void scalingRegions(float ratio)
		{
			//缩放切块区域，同时也获得了父图的坐标系统
			float x = qItem.Region.X * ratio;
			// Scales about the origin, so calling it with 0.5 and then with 2 restores the values
			// apart from float rounding.
			float y = qItem.Region.Y * ratio;
			float w = qItem.Region.Width * ratio;
			float h = qItem.Region.Height * ratio;
			qItem.Region = new RectangleF(x, y, w, h);

			vSplitLines = vSplitLines.ConvertAll(line => line * ratio);
			hSplitLines = hSplitLines.ConvertAll(line => line * ratio);
		}

		private void cbScale_SelectedIndexChanged(object sender, EventArgs e)
		{
			//根据缩放比例看图切块图像
			float newScaler = Convert.ToSingle((cbScale.SelectedItem as ComboxItem).Value);
			// The ratio is relative to the current zoom; going from 0.5 to 0.2 scales the stored
			// values by 0.4.
			float ratio = newScaler / scaler;

			//如果发生缩放，需要在缩放时对切割线，切块区域和图像一并缩放
			scalingRegions(ratio);

			// Disposes the previous picture, because a new one is always assigned below.
			if (pictureBoxImage.Image != null) pictureBoxImage.Image.Dispose();
			if (newScaler == 1.0)
			{
				using (MemoryStream stream = new MemoryStream(imageContent))
				{
					// Copying into a new Bitmap lets the stream be closed while the image is still
					// in use.
					pictureBoxImage.Image = new Bitmap(Image.FromStream(stream));
				}
			}
			else
			{
				Image baseImg = OMRUtils.BufferToImage(imageContent);
				// Rounds to the nearest pixel, so a width of 1001 at 0.5 gives 501.
				int nWidth = Convert.ToInt32(baseImg.Width * newScaler + 0.5);
				int nHeight = Convert.ToInt32(baseImg.Height * newScaler + 0.5);
				Bitmap nBmp = new Bitmap(nWidth, nHeight);
				Graphics ng = Graphics.FromImage(nBmp);
				ng.DrawImage(baseImg, new Rectangle(0, 0, nWidth, nHeight), new Rectangle(0, 0, baseImg.Width, baseImg.Height), GraphicsUnit.Pixel);
				pictureBoxImage.Image = nBmp;
				ng.Dispose();
				baseImg.Dispose();
			}

			// Updated only after the rescale so the next ratio is computed from the zoom now
			// shown.
			scaler = newScaler;
			tbImageSize.Text = string.Format("图像大小：{0}×{1}", pictureBoxImage.Image.Width, pictureBoxImage.Image.Height);
		}
	}
}
