/*
 * Handles the context-menu commands for the rectangle selected on the scanned page. These commands
 * set its type, preview it, reorder its pieces, edit score-recognition and objective-answer
 * parameters, and clear those parameters. `focusedIndex` indexes `rectangleSettings` and
 * `splittedRegions` in parallel, and both lists are at display scale
 * (`scalerValues[currentScalerIndex]`). Most handlers first close the modeless `imageTypeForm`,
 * then open a full-screen dialog on a cut of `backupImage`. After the dialog they map the results
 * back to display scale. They finish by resetting `focusedIndex` to -1 and repainting. Sort orders
 * saved in `modifiedRegions` are reused by the preview.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyOA.URIResource;
using syvivia;

namespace selreTia
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Only one type form is kept. Later clicks push the new selection into the open form
		/// instead of creating another one, and the cursor turns to a hand while it is in use.
		/// </summary>
		private void menuSetImageType_Click(object sender, EventArgs e)
		{
			pictureBoxImage.Cursor = Cursors.Hand;
			pictureBoxImage.Refresh();
			if (imageTypeForm != null)
			{
				imageTypeForm.SelectIndex = focusedIndex;
				imageTypeForm.RectangleSettings = rectangleSettings;
				// An already open form gets the new index and settings, then a custom window
				// message sent to its handle, so it does not have to be recreated.
				WinAPI.SendMessage(imageTypeForm.Handle, 28675u, IntPtr.Zero, IntPtr.Zero);
			}
			else
			{
				imageTypeForm = new ImageTypeForm();
				imageTypeForm.ParentHandle = Handle;
				imageTypeForm.SelectIndex = focusedIndex;
				// `THS` and `TXS` are projected from `paperItems` with one entry per item, in the
				// same order.
				imageTypeForm.THS = paperItems.ConvertAll(it => it.TH);
				imageTypeForm.TXS = paperItems.ConvertAll(it => it.Lx);
				imageTypeForm.RectangleSettings = rectangleSettings;
				imageTypeForm.Show();
			}
		}

		private void menuPreviewImage_Click(object sender, EventArgs e)
		{
			// Closing the modeless form and clearing the field means the next
			// `menuSetImageType_Click` builds a new one. The other handlers repeat this pattern.
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			PreviewForm form = new PreviewForm();
			form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
			RectangleSetting setting = rectangleSettings[focusedIndex];
			// A rectangle with no TH has no group, so only that one rectangle is cut from the
			// displayed image and previewed.
			if (setting.TH.Length == 0)
			{
				RectangleF partitionRect = splittedRegions[focusedIndex];
				byte[] bytes = OMRUtils.cutImage(pictureBoxImage.Image, partitionRect);
				form.InitialImage = OMRUtils.BufferToImage(bytes);
				form.Show();
				// Setting `focusedIndex` to -1 drops the selection, and `Refresh` repaints the
				// picture box without the highlight.
				focusedIndex = -1;
				pictureBoxImage.Refresh();
			}
			else
			{
				List<Region> regions = CalculateRegions();
				// The first region whose TH equals this setting's TH, or lists it as one part, is taken.
				// A compound region such as "3;4" also matches "3".
				Region region = regions.Find(r => r.TH == setting.TH || r.TH.Split(';').Contains(setting.TH));
				if (region == null) return;
				// A saved sort order is applied only when its length equals the current rectangle
				// count. For example, orders [2,0,1] over three rects yields Rects[2], Rects[0],
				// Rects[1]. If the counts differ, the saved order is ignored and the natural order
				// is shown.
				if (modifiedRegions.ContainsKey(region.TH) && modifiedRegions[region.TH].Count == region.Rects.Count)
				{
					List<Rectangle> rects = new List<Rectangle>();
					foreach (var index in modifiedRegions[region.TH])
					{
						rects.Add(region.Rects[index]);
					}
					region.Rects = rects;
				}
				// The whole displayed image is encoded once, and `cutAndMergeImage` then cuts
				// every rectangle of the region from it and joins them into one image.
				byte[] imageContent = OMRUtils.ImageToBuffer(pictureBoxImage.Image);
				byte[] bytes = OMRUtils.cutAndMergeImage(imageContent, region.Rects, -1, 1);
				using (MemoryStream ms = new MemoryStream(bytes))
				{
					Image image = Image.FromStream(ms);
					// The decoded image is redrawn onto a 24bpp bitmap before any text is drawn.
					// `Graphics.FromImage` throws for indexed pixel formats, and this copy avoids
					// that.
					Bitmap bitmap = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					Graphics g = Graphics.FromImage(bitmap);
					g.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
					// The label sits 10px from the left at the vertical middle, for example y=300
					// for a 600px-high image, using integer division.
					PointF tip = new PointF(10, bitmap.Height / 2);
					g.DrawString(string.Format("题号：{0}", Utils.HandleTH(region.TH)), new Font("Times New Roman", 30F, FontStyle.Bold), Brushes.Red, tip);
					form.InitialImage = bitmap;
					g.Dispose();
					// The source image can be disposed here because the bitmap now holds its own
					// drawn copy. The stream is closed by the `using` block.
					image.Dispose();
				}
				form.Show();
				focusedIndex = -1;
				pictureBoxImage.Refresh();
			}
		}

		private void menuSortRegion_Click(object sender, EventArgs e)
		{
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			RectangleSetting setting = rectangleSettings[focusedIndex];
			// Sorting is allowed only for types 2 and 6; every other type just gets the message.
			if (setting.Type != 2 && setting.Type != 6)
			{
				Utils.ShowMessage("该功能只适用于主观题评阅区域！");
			}
			else
			{
				List<Region> regions = CalculateRegions();
				Region region = regions.Find(r => r.TH == setting.TH || r.TH.Split(';').Contains(setting.TH));
				if (region == null)
				{
					return;
				}
				else if (region.Rects.Count <= 1)
				{
					Utils.ShowMessage("该功能只适用于同类型同题号切块数大于1的情况！");
				}
				else
				{
					List<Image> images = new List<Image>();
					foreach (var rect in region.Rects)
					{
						byte[] bytes = OMRUtils.cutImage(pictureBoxImage.Image, rect);
						images.Add(OMRUtils.BufferToImage(bytes));
					}
					// The images are cut in the same order as `region.Rects`, so each entry in
					// `form.Orders` is an index into `Rects`, which is how the preview applies it.
					int direction = GetLayoutDirection(region.Rects);
					SortImageForm form = new SortImageForm();
					form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
					form.Direction = direction;
					form.Images = images;
					DialogResult dr = form.ShowDialog();
					if (dr == DialogResult.OK)
					{
						// Orders are keyed by the region's TH, the same key the preview looks
						// them up by.
						if (modifiedRegions.ContainsKey(region.TH))
						{
							// A new sort replaces any earlier order for the same TH instead of
							// merging with it.
							modifiedRegions[region.TH] = form.Orders;
						}
						else
						{
							modifiedRegions.Add(region.TH, form.Orders);
						}
						isModified = true;
					}
				}
			}
			// Every path reaches this point except the early return when no region matches, which
			// leaves the selection in place.
			focusedIndex = -1;
			pictureBoxImage.Refresh();
		}

		/// <summary>
		/// Collects every rectangle sharing the given TH and Type and converts it to `backupImage`
		/// scale. Each one is cut out, and the pieces are stacked top to bottom into one image,
		/// whose bytes are returned. The three out lists run in parallel by index.
		/// `outGlobalRegions` holds the source rects on the page, `outLocalRegions` holds each
		/// piece's place in the stacked image, and `outRectangleSettings` holds the extract-score
		/// settings moved into the local coordinates. `menuSetScoreRegion_Click` reverses this
		/// mapping.
		/// </summary>
		private byte[] ReorganizeRegions(RectangleSetting rectangleSetting, out List<RectangleF> outGlobalRegions, out List<RectangleF> outLocalRegions, out List<RectangleSetting> outRectangleSettings)
		{
			// Display coordinates are divided by the current scale. For example, a scale of 0.5
			// gives a ratio of 2, so a 100px display rect becomes 200px on `backupImage`.
			float ratio = (1.0F / scalerValues[currentScalerIndex]);

			List<RectangleSetting> localRectangleSettings = new List<RectangleSetting>();
			List<RectangleF> localSplittedRegions = new List<RectangleF>();
			// `rectangleSettings` and `splittedRegions` share indices, so a match at i picks up
			// both entries.
			for (int i = 0; i < rectangleSettings.Count; i++)
			{
				if (rectangleSettings[i].TH == rectangleSetting.TH && rectangleSettings[i].Type == rectangleSetting.Type)
				{
					localRectangleSettings.Add(rectangleSettings[i]);
					localSplittedRegions.Add(splittedRegions[i]);
				}
			}
			localRectangleSettings = localRectangleSettings.ConvertAll(setting => setting.Scaling(ratio));
			localSplittedRegions = Utils.ScalingRegions(localSplittedRegions, ratio);

			float offsetTop = 0;
			List<byte[]> contents = new List<byte[]>();
			List<RectangleF> localRegions = new List<RectangleF>();
			List<ExtractScoreSettingF> localExtractScoreSettings = new List<ExtractScoreSettingF>();
			for (int i = 0; i < localRectangleSettings.Count; i++)
			{
				RectangleF splitRegionScaler = localSplittedRegions[i];
				RectangleSetting setting = localRectangleSettings[i];
				// Each piece starts at x=0 just below the previous one. For example, heights 120
				// and 80 put the second piece at y=120 and make the stack 200px high.
				RectangleF localRegionScaler = new RectangleF
				{
					X = 0,
					Y = offsetTop,
					Width = splitRegionScaler.Width,
					Height = splitRegionScaler.Height
				};
				// The shift subtracts the source origin and adds the local origin. For example, a
				// source at (50,300) placed at (0,120) shifts every score rect by (-50,-180).
				ExtractScoreSettingF localExtractScoreSetting = setting.extractScoreSetting.Offset(-splitRegionScaler.X + localRegionScaler.X, -splitRegionScaler.Y + localRegionScaler.Y);
				for (int j = 0; j < localExtractScoreSetting.Rects.Count; j++)
				{
					RectangleF rect = localExtractScoreSetting.Rects[j];
					// Score rects are clipped to their own piece so they cannot reach into a
					// neighbouring piece. A rect wholly outside the piece becomes empty.
					rect.Intersect(localRegionScaler);
					localExtractScoreSetting.Rects[j] = rect;
				}
				byte[] content = OMRUtils.cutImage(backupImage, splitRegionScaler);
				contents.Add(content);
				localRegions.Add(localRegionScaler);
				localExtractScoreSettings.Add(localExtractScoreSetting);
				offsetTop += splitRegionScaler.Height;
			}

			// Each output setting keeps the caller's TH and Type, and its `Args` holds the JSON of
			// the shifted extract-score setting.
			outRectangleSettings = localExtractScoreSettings.ConvertAll(s => new RectangleSetting
			{
				TH = rectangleSetting.TH,
				Type = rectangleSetting.Type,
				Args = JsonMapper.ConvertToJsonData(s).ToJson()
			});
			outGlobalRegions = new List<RectangleF>();
			outGlobalRegions.AddRange(localSplittedRegions);
			outLocalRegions = new List<RectangleF>();
			outLocalRegions.AddRange(localRegions);

			return OMRUtils.mergeImage(contents, 1, out _, out _);
		}

		private void menuSetScoreRegion_Click(object sender, EventArgs e)
		{
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			RectangleSetting setting = rectangleSettings[focusedIndex];
			// Score parameters belong to a question number, so a rectangle without one is refused
			// and deselected.
			if (setting.TH.Length == 0)
			{
				Utils.ShowMessage("请先设置题号");
				focusedIndex = -1;
				pictureBoxImage.Refresh();
			}
			else
			{
				byte[] bytes = ReorganizeRegions(setting, out List<RectangleF> localGlobalRegions, out List<RectangleF> localLocalRegions, out List<RectangleSetting> localRectangleSettings);
				// If any piece of the group already has `Args`, the engine is read from the first
				// such piece. Otherwise the user picks one in a dialog that starts at 1.
				// Cancelling that dialog returns with the selection still set.
				RectangleSetting rectangleSettingTmp = localRectangleSettings.Find(s => s.Args.Length > 0);
				int ScoreEngine = rectangleSettingTmp == null ? 1 : rectangleSettingTmp.extractScoreSetting.Engine;
				if (rectangleSettingTmp == null)
				{
					ScoreEngineForm scoreEngineForm = new ScoreEngineForm();
					scoreEngineForm.ScoreEngine = ScoreEngine;
					if (scoreEngineForm.ShowDialog() == DialogResult.Cancel) return;
					ScoreEngine = scoreEngineForm.ScoreEngine;
				}
				if (ScoreEngine == 5)
				{
					// `IndexOf` greater than 0 rejects compound THs such as "3;4". A TH that only
					// begins with ';' has index 0 and is not rejected.
					if (setting.TH.IndexOf(';') > 0)
					{
						Utils.ShowMessage("设置划线分数识别参数，题号必须为单个题号，不能为分号分隔的复合题号，如果有多个题号，请分别进行设置！");
					}
					else
					{
						StrikeScoreImageForm form = new StrikeScoreImageForm();
						form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
						form.RegionString = JsonMapper.ConvertToJsonData(localRectangleSettings).ToJson();
						form.ParentRegions = localLocalRegions;
						form.Thstring = setting.TH;
						form.Score = paperItems.Find(r => r.TH == setting.TH).Score;
						form.ImageContent = bytes;
						if (form.ShowDialog() == DialogResult.Cancel)
						{
							focusedIndex = -1;
							pictureBoxImage.Refresh();
							return;
						}
						else
						{
							// The parsed settings are paired with the local and global regions by
							// index, so the form has to return them in the order it received them.
							// Each offset undoes the shift made in `ReorganizeRegions`, moving the
							// rects from stacked-image coordinates back to page coordinates.
							List<RectangleSetting> lastLocalRectangleSettings = JsonMapper.ParseFromJsonData<List<RectangleSetting>>(form.RegionString);
							for (int i = 0; i < lastLocalRectangleSettings.Count; i++)
							{
								RectangleF localLocalRegion = localLocalRegions[i];
								RectangleF localGlobalRegion = localGlobalRegions[i];
								RectangleSetting lastLocalRectangleSetting = lastLocalRectangleSettings[i];
								ExtractScoreSettingF lastLocalExtractScoreSetting = lastLocalRectangleSetting.extractScoreSetting.Offset(-localLocalRegion.X + localGlobalRegion.X, -localLocalRegion.Y + localGlobalRegion.Y);
								lastLocalRectangleSetting.Args = JsonMapper.ConvertToJsonData(lastLocalExtractScoreSetting).ToJson();
							}
							// Multiplying by the current scale brings both settings and regions
							// back to display coordinates. For example, at scale 0.5 a 200px rect
							// returns to 100px.
							lastLocalRectangleSettings = lastLocalRectangleSettings.ConvertAll(s => s.Scaling(scalerValues[currentScalerIndex]));
							List<RectangleF> lastGlobalRegions = Utils.ScalingRegions(localGlobalRegions, scalerValues[currentScalerIndex]);
							for (int i = 0; i < splittedRegions.Count; i++)
							{
								// Each display rect is matched to the first returned region whose
								// centre it contains. For example, a region (0,0,100,50) has
								// centre (50,25). Display rects that contain no such centre keep
								// their old settings.
								int index = lastGlobalRegions.FindIndex(r => splittedRegions[i].Contains((r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2));
								if (index < 0) continue;
								rectangleSettings[i] = lastLocalRectangleSettings[index];
							}
							isModified = true;
							ShowRegionTip();
							focusedIndex = -1;
							pictureBoxImage.Refresh();
						}
					}
				}
				else
				{
					ScoreRegionImageForm form = new ScoreRegionImageForm();
					form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
					form.RegionString = JsonMapper.ConvertToJsonData(localRectangleSettings).ToJson();
					form.ParentRegions = localLocalRegions;
					form.Engine = ScoreEngine;
					form.Thstring = setting.TH;
					form.ImageContent = bytes;
					// If no count record exists for this TH, a fresh one is created only to supply
					// `cc` to the form. It is not added to `thflcounts`.
					THFLCount count = thflcounts.Find(o => o.th == setting.TH); if (count == null) count = new THFLCount() { th = setting.TH };
					form.FLcounts = count.cc;
					if (form.ShowDialog() == DialogResult.Cancel)
					{
						focusedIndex = -1;
						pictureBoxImage.Refresh();
						return;
					}
					else
					{
						// This applies the same mapping back from the stacked image as the
						// strike-score branch above.
						List<RectangleSetting> lastLocalRectangleSettings = JsonMapper.ParseFromJsonData<List<RectangleSetting>>(form.RegionString);
						for (int i = 0; i < lastLocalRectangleSettings.Count; i++)
						{
							RectangleF localLocalRegion = localLocalRegions[i];
							RectangleF localGlobalRegion = localGlobalRegions[i];
							RectangleSetting lastLocalRectangleSetting = lastLocalRectangleSettings[i];
							ExtractScoreSettingF lastLocalExtractScoreSetting = lastLocalRectangleSetting.extractScoreSetting.Offset(-localLocalRegion.X + localGlobalRegion.X, -localLocalRegion.Y + localGlobalRegion.Y);
							lastLocalRectangleSetting.Args = JsonMapper.ConvertToJsonData(lastLocalExtractScoreSetting).ToJson();
						}
						lastLocalRectangleSettings = lastLocalRectangleSettings.ConvertAll(s => s.Scaling(scalerValues[currentScalerIndex]));
						List<RectangleF> lastGlobalRegions = Utils.ScalingRegions(localGlobalRegions, scalerValues[currentScalerIndex]);
						for (int i = 0; i < splittedRegions.Count; i++)
						{
							int index = lastGlobalRegions.FindIndex(r => splittedRegions[i].Contains((r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2));
							if (index < 0) continue;
							rectangleSettings[i] = lastLocalRectangleSettings[index];
						}
						isModified = true;
						ShowRegionTip();
						focusedIndex = -1;
						pictureBoxImage.Refresh();
					}
				}
			}
		}

		private void menuClearScoreRegion_Click(object sender, EventArgs e)
		{
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			RectangleSetting setting = rectangleSettings[focusedIndex];
			// This empties the score-recognition arguments of the focused entry only. Other
			// entries with the same TH are not touched here.
			setting.Args = string.Empty;
			isModified = true;
			focusedIndex = -1;
			ShowRegionTip();
			pictureBoxImage.Refresh();
		}

		private void menuSetObjectiveParam_Click(object sender, EventArgs e)
		{
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			RectangleSetting rs = rectangleSettings[focusedIndex];
			if (rs.TH.Length == 0)
			{
				Utils.ShowMessage("请先设置题号");
				focusedIndex = -1;
				pictureBoxImage.Refresh();
			}
			else
			{
				float ratio = scalerValues[currentScalerIndex];
				RectangleF parentRect = splittedRegions[focusedIndex];
				// Existing objective settings are matched through `SortObjectiveThstring(TH)`, so
				// each stored TH is normalised before it is compared with the rectangle's TH. Both
				// the parent rect and these settings are then converted to `backupImage` scale.
				List<ObjectiveItemSettingF> setting_list = objectiveSettings.FindAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
				parentRect = Utils.ScalingRegion(parentRect, 1.0F / ratio);
				setting_list = setting_list.ConvertAll(setting => setting.Scaling(1.0F / ratio));
				// The kind of objective layout comes from the last matching setting. When there is
				// none, the user picks one with 0 preselected. Cancelling returns with the
				// selection still set.
				int type = (setting_list.Count > 0)?setting_list[setting_list.Count - 1].Type:-1;
				if (type < 0)
				{
					ObjectiveTypeForm objectiveTypeForm = new ObjectiveTypeForm();
					objectiveTypeForm.ObjectiveType = 0;
					if (objectiveTypeForm.ShowDialog() == DialogResult.Cancel) return;
					type = objectiveTypeForm.ObjectiveType;
				}
				if (type == 0)
				{
					byte[] bytes = OMRUtils.cutImage(backupImage, parentRect);
					ObjectiveImageForm form = new ObjectiveImageForm();
					form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
					form.ParentRectangle = parentRect;
					form.ImageContent = bytes;
					form.Thstring = rs.TH;
					form.ObjectiveItemSettingString = JsonMapper.ConvertToJsonData<List<ObjectiveItemSettingF>>(setting_list).ToJson();
					if (form.ShowDialog() == DialogResult.OK)
					{
						RectangleF rect = Utils.ScalingRegion(form.ParentRectangle, ratio);
						Rectangle imageRect = new Rectangle(0, 0, pictureBoxImage.Image.Width - 2, pictureBoxImage.Image.Height - 2);
						rect.Intersect(imageRect);
						// Saving replaces, not merges: all settings for this TH are removed and
						// the form's list is added instead. Each item gets the branch's type and
						// the form's TH, and is scaled back to display coordinates.
						objectiveSettings.RemoveAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
						List<ObjectiveItemSettingF> formSettings = JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(form.ObjectiveItemSettingString);
						formSettings = formSettings.ConvertAll(setting =>
						{
							setting.Type = 0;
							// A line offset only makes sense with a size. For example, Line_Width
							// 0 with Line_Left 15 stores Line_Left 0, and the same rule applies to
							// Line_Height and Line_Top.
							setting.Line_Left = setting.Line_Width == 0 ? 0 : setting.Line_Left;
							setting.Line_Top = setting.Line_Height == 0 ? 0 : setting.Line_Top;
							setting.TH = form.Thstring;
							return setting.Scaling(ratio);
						});
						objectiveSettings.AddRange(formSettings);
						isModified = true;
					}
				}
				else
				{
					// Any type other than 0 opens this form, and its results are stored with type
					// 1.
					ObjectiveABCDImageForm form = new ObjectiveABCDImageForm();
					form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
					form.ParentRectangle = parentRect;
					form.ImageContent = OMRUtils.cutImage(backupImage, parentRect);
					form.Thstring = rs.TH;
					form.ObjectiveItemSettingString = JsonMapper.ConvertToJsonData<List<ObjectiveItemSettingF>>(setting_list).ToJson();
					if (form.ShowDialog() == DialogResult.OK)
					{
						RectangleF rect = Utils.ScalingRegion(form.ParentRectangle, ratio);
						Rectangle imageRect = new Rectangle(0, 0, pictureBoxImage.Image.Width - 2, pictureBoxImage.Image.Height - 2);
						rect.Intersect(imageRect);
						objectiveSettings.RemoveAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
						List<ObjectiveItemSettingF> formSettings = JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(form.ObjectiveItemSettingString);
						formSettings = formSettings.ConvertAll(setting =>
						{
							setting.Type = 1;
							setting.Line_Left = setting.Line_Width == 0 ? 0 : setting.Line_Left;
							setting.Line_Top = setting.Line_Height == 0 ? 0 : setting.Line_Top;
							setting.TH = form.Thstring;
							return setting.Scaling(ratio);
						});
						objectiveSettings.AddRange(formSettings);
						isModified = true;
					}
				}
				focusedIndex = -1;
				ShowRegionTip();
				pictureBoxImage.Refresh();
			}
		}

		private void menuAutoRecognizeParam_Click(object sender, EventArgs e)
		{
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			RectangleSetting rs = rectangleSettings[focusedIndex];
			if (rs.TH.Length == 0)
			{
				Utils.ShowMessage("请先设置题号");
				focusedIndex = -1;
				pictureBoxImage.Refresh();
			}
			else
			{
				float ratio = scalerValues[currentScalerIndex];
				RectangleF parentRect = splittedRegions[focusedIndex];
				List<ObjectiveItemSettingF> setting_list = objectiveSettings.FindAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
				// Automatic recognition works only for groups without type-1 settings. Any
				// existing type-1 entry for this TH stops it.
				if (setting_list.Count > 0)
				{
					int count = setting_list.Count(s => s.Type == 1);
					if (count > 0)
					{
						Utils.ShowMessage("此项功能只针对涂点参数！");
						return;
					}
				}
				parentRect = Utils.ScalingRegion(parentRect, 1.0F / ratio);
				setting_list = setting_list.ConvertAll(setting => setting.Scaling(1.0F / ratio));
				byte[] bytes = OMRUtils.cutImage(backupImage, parentRect);
				ObjectiveCellImageForm form = new ObjectiveCellImageForm();
				form.Size = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
				form.ParentRectangle = parentRect;
				form.ImageContent = bytes;
				// The host and ticket are passed to the form along with the cut image and the
				// current settings.
				form.Host = host;
				form.Ticket = ticket;
				form.Thstring = rs.TH;
				form.ObjectiveItemSettingString = JsonMapper.ConvertToJsonData<List<ObjectiveItemSettingF>>(setting_list).ToJson();
				if (form.ShowDialog() == DialogResult.OK)
				{
					RectangleF rect = Utils.ScalingRegion(form.ParentRectangle, ratio);
					Rectangle imageRect = new Rectangle(0, 0, pictureBoxImage.Image.Width - 2, pictureBoxImage.Image.Height - 2);
					rect.Intersect(imageRect);
					objectiveSettings.RemoveAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
					List<ObjectiveItemSettingF> formSettings = JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(form.ObjectiveItemSettingString);
					formSettings = formSettings.ConvertAll(setting =>
					{
						setting.Type = 0;
						setting.Line_Left = setting.Line_Width == 0 ? 0 : setting.Line_Left;
						setting.Line_Top = setting.Line_Height == 0 ? 0 : setting.Line_Top;
						setting.TH = form.Thstring;
						return setting.Scaling(ratio);
					});
					objectiveSettings.AddRange(formSettings);
				}
				// `isModified` is set here whether the dialog was confirmed or cancelled.
				isModified = true;
				focusedIndex = -1;
				ShowRegionTip();
				pictureBoxImage.Refresh();
			}
		}

		private void menuClearObjectiveParam_Click(object sender, EventArgs e)
		{
			if (imageTypeForm != null)
			{
				imageTypeForm.Close();
				imageTypeForm = null;
			}
			RectangleSetting rs = rectangleSettings[focusedIndex];
			// All objective settings whose normalised TH equals this rectangle's TH are removed,
			// which covers every piece of that question.
			objectiveSettings.RemoveAll(setting => SortObjectiveThstring(setting.TH) == rs.TH);
			isModified = true;
			focusedIndex = -1;
			ShowRegionTip();
			pictureBoxImage.Refresh();
		}

		/// <summary>
		/// Builds fresh regions from `getAllRegions` and copies the grading options from the stored
		/// `regionSettings` entry with the same TH and Type. A region with no stored entry keeps
		/// whatever `getAllRegions` gave it. Both the preview and the sort command look regions up
		/// in this result.
		/// </summary>
		private List<Region> CalculateRegions()
		{
			List<Region> newRegions = getAllRegions();
			foreach (var newRegion in newRegions)
			{
				var srcRegion = regionSettings.Find(v => v.TH.Equals(newRegion.TH) && v.Type == newRegion.Type);
				if (srcRegion != null)
				{
					newRegion.YJMode = srcRegion.YJMode;
					newRegion.YJTeacher = srcRegion.YJTeacher;
					newRegion.YJLeader = srcRegion.YJLeader;
					newRegion.Difference = srcRegion.Difference;
					newRegion.Percent = srcRegion.Percent;
					newRegion.CPTeacher = srcRegion.CPTeacher;
					newRegion.DispatchMode = srcRegion.DispatchMode;
					newRegion.MoreMode = srcRegion.MoreMode;
					newRegion.RangeExtend = srcRegion.RangeExtend;
					newRegion.SelfMode = srcRegion.SelfMode;
					newRegion.SelfPercent = srcRegion.SelfPercent;
					newRegion.YJGroup = srcRegion.YJGroup;
					newRegion.ZcMode = srcRegion.ZcMode;
					newRegion.ScoreType = srcRegion.ScoreType;
					newRegion.TeacherPercentMode = srcRegion.TeacherPercentMode;
				}
			}
			return newRegions;
		}
	}
}
