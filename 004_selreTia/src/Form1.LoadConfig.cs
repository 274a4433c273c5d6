/*
 * Loads a downloaded exam-and-subject configuration into the form's cutting state, lets the user
 * switch to another subject, and turns the current cut regions back into grouped Region records. A
 * subject switch asks the server for the new subject's config, downloads its JSON, writes it to
 * config.txt and hands it to LoadConfig. LoadConfig resets every shared list, crops the sheet
 * image, and then either parses the saved lines and rectangle settings or starts automatic
 * cutting. getAllRegions reads splittedRegions and rectangleSettings by matching index, so the two
 * lists must stay aligned. LoadConfig marks rejected settings with Type -2, and getAllRegions
 * drops them.
 */
using MyOA.URIResource;
using velmeVik;
using telteTra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace selreTia
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Groups the rectangle settings by Type and TH and emits one Region per group, holding the
        /// matching rectangles and an Args string with a serialized AutoRegionSetting. Settings at
        /// index 0 and 3 with Type 2 and TH "5" end up in one Region whose Rects are the rectangles
        /// at those indices. Groups whose Type is 4, 0, -1 or -2 are built and then removed before
        /// returning.
        /// </summary>
        private List<Region> getAllRegions()
        {
            List<Region> ls = new List<Region>();

            // Rectangle i belongs to rectangleSettings[i], so lsrect must be at least as long as
            // the settings list or the lookups below throw.
            List<Rectangle> lsrect = Utils.TransferRegions(splittedRegions);
            List<RectangleSetting> lsrectsetting = rectangleSettings;
            Dictionary<string, List<int>> dictionary = new Dictionary<string, List<int>>();
            for (int i = 0; i < lsrectsetting.Count; i++)
            {
                RectangleSetting rectangleSetting = lsrectsetting[i];
                // The key joins Type and TH with '&' and is split on '&' below, recovering Type
                // from ss[0] and TH from ss[1].
                string key = string.Format("{0}&{1}", rectangleSetting.Type, rectangleSetting.TH);
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, new List<int>());
                }
                dictionary[key].Add(i);
            }

            foreach (KeyValuePair<string, List<int>> kv in dictionary)
            {
                // ConvertAll builds new lists, so replacing rects[i] for a Type 6 group changes
                // only this group's Region, not lsrect. Here i is the position within the group,
                // not within rectangleSettings.
                List<Rectangle> rects = kv.Value.ConvertAll(i => lsrect[i]);
                List<RectangleSetting> settings = kv.Value.ConvertAll(i => lsrectsetting[i]);
                string[] ss = kv.Key.Split('&');
                string th = ss[1];
                int type = int.Parse(ss[0]);
                AutoRegionSetting autosetting = new AutoRegionSetting();
                if (type == 6)
                {
                    // Engine comes from the first setting in the group with non-empty Args; if
                    // there is none, 1 is used.
                    RectangleSetting setting = settings.Find(o => o.Type == 6 && o.Args.Length > 0);
                    int engine = setting == null ? 1 : setting.extractScoreSetting.Engine;
                    List<int> indice = new List<int>();
                    List<RectangleF> rectFS = new List<RectangleF>();
                    List<ExtractScoreSettingF> scoreSettings = settings.ConvertAll(s => s.extractScoreSetting);
                    for (int i = 0; i < scoreSettings.Count; i++)
                    {
                        ExtractScoreSettingF setting1 = scoreSettings[i];
                        // A Parent with positive width and height replaces the group's rectangle,
                        // so the sub-rectangles are measured from the Parent's corner instead of
                        // the split cell.
                        if (setting1.Parent.Width > 0 && setting1.Parent.Height > 0)
                        {
                            rects[i] = Utils.TransferRegion(setting1.Parent);
                        }
                        foreach (RectangleF rectangleF in setting1.Rects)
                        {
                            // Sub-rectangles are stored relative to their rectangle's top-left
                            // corner: one at X 350 inside a rectangle at X 300 is stored at X 50,
                            // with its size unchanged.
                            rectFS.Add(new RectangleF
                            {
                                X = rectangleF.X - rects[i].X,
                                Y = rectangleF.Y - rects[i].Y,
                                Width = rectangleF.Width,
                                Height = rectangleF.Height
                            });
                            // Indice runs parallel to rectFS and records which of the group's
                            // rectangles each sub-rectangle came from; two sub-rectangles of the
                            // first and one of the second give 0, 0, 1.
                            indice.Add(i);
                        }
                    }
                    autosetting.Engine = engine;
                    autosetting.Index = -1;
                    autosetting.Rects = Utils.TransferRegions(rectFS);
                    autosetting.Indice = indice;
                }
                // Every group gets Args, and groups other than Type 6 get a default
                // AutoRegionSetting serialized as JSON.
                Region rt = new Region
                {
                    TH = th,
                    Type = type,
                    Rects = rects,
                    Args = JsonMapper.ConvertToJsonData(autosetting).ToJson()
                };
                ls.Add(rt);
            }
            // Type -2 is what LoadConfig assigns to settings whose question numbers fail its
            // checks, so those groups never reach the result.
            ls.RemoveAll(r => r.Type == 4 || r.Type == 0 || r.Type == -1 || r.Type == -2);

            return ls;
        }

        /// <summary>
        /// Averages the widths and heights with integer division and returns 1 when the average
        /// width is larger, else 0. Widths 400 and 600 with heights 100 and 300 give 500 against
        /// 200, so 1. Equal averages return 0. An empty list makes the division throw
        /// DivideByZeroException.
        /// </summary>
        private int GetLayoutDirection(System.Collections.Generic.List<System.Drawing.Rectangle> regions)
        {
            int y = 0;
            int x = 0;
            foreach (System.Drawing.Rectangle region in regions)
            {
                y += region.Height;
                x += region.Width;
            }
            y = y / regions.Count;
            x = x / regions.Count;

            if (x > y)
            {
                return 1;
            }
            return 0;
        }

        //退出程序
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            string exitpath = Path.Combine(syviviaPath, "selretia.txt");

            // Overwrites selretia.txt with "1" on every close.
            File.WriteAllText(exitpath, "1");
        }

        /// <summary>
        /// Switches the form to another exam or subject chosen in FormSwitchKM, first offering to
        /// save pending cut changes. On success the new config replaces config.txt and is loaded
        /// into the form.
        /// </summary>
        private void btnSwitchKM_Click(object sender, EventArgs e)
        {
            // The image type window is closed before anything else happens.
            if (imageTypeForm != null)
            {
                imageTypeForm.Close();
                imageTypeForm = null;
            }

            if (isModified)
            {
                DialogResult dok = Utils.ShowQuestion("切割参数已发生更改，在切换新科目之前是否保存？");
                if (dok == DialogResult.OK)
                {
                    string result = Save();
                    // A non-empty result from Save is an error message: the view is redrawn and
                    // the switch is abandoned, keeping the unsaved state. Declining the question
                    // goes straight to the switch, and if the switch completes, LoadConfig resets
                    // isModified and all lists.
                    if (result.Length > 0)
                    {
                        Utils.ShowMessage(result);
                        Scaling(scalerValues[currentScalerIndex]);
                        RepairLines(pictureBoxImage.Width, pictureBoxImage.Height);
                        UpdateRectangleSettings();
                        return;
                    }
                    isModified = false;
                    Scaling(scalerValues[currentScalerIndex]);
                    RepairLines(pictureBoxImage.Width, pictureBoxImage.Height);
                    UpdateRectangleSettings();
                }
            }

            FormSwitchKM f = new FormSwitchKM(host, ru, ticket, examplanGuid, km);
            // Cancelling, or picking the same exam and subject, leaves the form unchanged.
            if (f.ShowDialog() == DialogResult.Cancel) return;
            if (f.ExamGuid == examplanGuid && f.Km == km) return;

            string url = string.Format("{0}/api/PaperCut/PaperCutConfig?examguid={1}&km={2}", host, f.ExamGuid, f.Km);
            System.Collections.Specialized.NameValueCollection pms = new System.Collections.Specialized.NameValueCollection();
            var jsonObj = JsonMapper.ToObject(Utils.SendRequest(url, ticket, pms, "get"));

            // Any status other than "200" reports the exam name, subject and server message as one
            // JSON string and stops.
            if (jsonObj["status"].ToString() != "200")
            {
                var lnexc = new JsonData { ["考试名称"] = f.ExamName, ["科目名称"] = f.Km, ["错误信息"] = jsonObj["message"].ToString() };

                Utils.ShowMessage("切换科目获取切割参数出错=>" + lnexc.ToJson());
                return;
            }
            string configUrl = jsonObj["data"]["configUrl"].ToString();
            // The config type is the text after the last '=' in the part of configUrl before the
            // first '&'. For "a?t=1&b=2" that part is "a?t=1" and the type is 1. int.Parse throws
            // if that text is not a number.
            string config = configUrl.Split('&')[0];
            int ind = config.LastIndexOf('=');
            int tp = int.Parse(config.Substring(ind + 1));

            // Only type 1 configs are loaded here; any other type asks the user to reopen the
            // program from the page.
            if (tp != 1)
            {
                Utils.ShowMessage(string.Format("切换到科目 {0} 获取切割参数出错，请关闭窗口，从页面上直接打开程序！", f.Km));
                return;
            }

            // The object path combines the current ru with the chosen exam GUID and subject.
            string filename = "syvivia/appletconfig/selreTia_1_" + ru + "_" + f.ExamGuid + "_" + f.Km + ".json";
            List<string> downloadlinks = OSSOperation.GetDownloadAddress(new List<string> { filename }, ossserver, ticket);
            // A missing download address or an empty downloaded text stops the switch before
            // config.txt is touched.
            if (downloadlinks.Count == 0)
            {
                Utils.ShowMessage("切换科目下载数据失败");
                return;
            }
            byte[] data = OSSOperation.Download(downloadlinks[0]);
            string str = Encoding.UTF8.GetString(data);
            if (str.Length == 0)
            {
                Utils.ShowMessage("切换科目下载数据失败");
                return;
            }

            //保存config配置到Config文件夹中
            string cfgp = Path.Combine(syviviaPath, "config.txt");
            // config.txt is written before loading, so it holds the new subject's config even if
            // LoadConfig then stops on a failed image download.
            File.WriteAllText(cfgp, str, Encoding.UTF8);
            LoadConfig(str);
        }

        /// <summary>
        /// Loads the exam and subject of a config (config.txt's JSON): downloads its sheet image and
        /// builds lines, settings and labels from it. The form's Load and the subject switch both run it.
        /// </summary>
        private void LoadConfig(string str)
        {
            // A failed image download returns before anything is cleared, so the previous
            // subject's state stays on screen.
            JsonData json = JsonMapper.ToObject(str);
            byte[] data = OSSOperation.Download(json["imageUrl"].ToString());
            if (data.Length == 0)
            {
                Utils.ShowMessage("无法加载图像，可能图像URL凭据已经过期，请重新登录网站！");
                return;
            }

            // Every shared list is cleared and the view state reset, so nothing from the previous
            // subject remains.
            paperItems.Clear();
            verticalLines.Clear();
            horizontalLines.Clear();
            splittedRegions.Clear();
            rectangleSettings.Clear();
            regionSettings.Clear();
            imageTypeRegions.Clear();
            imageTypeLinkRegions.Clear();
            modifiedRegions.Clear();
            objectiveRegions.Clear();
            objectiveSettings.Clear();
            classfySettings.Clear();
            splitLines.Clear();
            thflcounts.Clear();
            focusedIndex = -1;
            pictureBoxImage.Image?.Dispose();
            pictureBoxImage.Image = null;
            isModified = false;
            currentScalerIndex = 5;

            ru = json["RU"].ToString();
            examplanGuid = json["ExamplanGuid"].ToString();
            examplanName = json["ExamplanName"].ToString();
            km = json["KM"].ToString();
            userCode = json["UserCode"].ToString();
            userName = json["UserName"].ToString();
            ticket = json["ticket"].ToString();
            if (json.inst_object.ContainsKey("ossserver"))
            {
                ossserver = json["ossserver"].ToString();
                ossserver = ossserver.Trim('/');
                if (!ossserver.StartsWith("https://") && !ossserver.StartsWith("http://")) ossserver = string.Concat("https://", ossserver);
            }
            if (json.inst_object.ContainsKey("Host"))
            {
                host = json["Host"].ToString();
                host = host.Trim('/');
                if (!host.StartsWith("https://") && !host.StartsWith("http://")) host = string.Concat("https://", host);
            }
            splitLines = JsonMapper.ParseFromJsonData<List<int>>(json["splitLines"]);

            labelKmInfo.Text = km;
            labelExamInfo.Text = examplanName;
            labelProgramInfo.Text = "答卷图像切割";
            labelUserInfo.Text = string.Format("{0}（{1}）", userName, userCode);
            btnSwitchKM.Location = new Point(
              labelKmInfo.Location.X + labelKmInfo.Width + 10,
              labelKmInfo.Location.Y + (labelKmInfo.Height - btnSwitchKM.Height) / 2
            );
            data = OMRUtils.IgnoreDPI(data);
            using (MemoryStream ms = new MemoryStream(data))
            using (Image img = Image.FromStream(ms))
            {
                //这里不是真实大小，只是为了避免图像矩阵发生变化
                Bitmap bitmap = new Bitmap(img.Width - 100, img.Height - 50);
                bitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                Graphics gs = Graphics.FromImage(bitmap);
                // The sheet is cropped, not resized: the source rectangle starts at (100, 50). A
                // 2000 by 1500 image becomes 1900 by 1450, without its first 100 columns and 50
                // rows.
                gs.DrawImage(img, new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                  new Rectangle(100, 50, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                using (MemoryStream mt = new MemoryStream())
                {
                    bitmap.Save(mt, ImageFormat.Jpeg);
                    backupImage = OMRUtils.ImageToBuffer(bitmap);  // JPEG with its DPI: under Mono a new Bitmap has none and Save writes none, and a 0-DPI sheet is not drawn
                    pictureBoxImage.Image = Image.FromStream(new MemoryStream(backupImage));
                }
                gs.Dispose();
                bitmap.Dispose();
            }

            //这些代码用于兼容从网络获取的裁剪参数
            List<string> lsth = JsonMapper.ParseFromJsonData<List<string>>(json["lsth"]);
            List<string> lstx = JsonMapper.ParseFromJsonData<List<string>>(json["lstx"]);
            List<float> lsdf = JsonMapper.ParseFromJsonData<List<float>>(json["lsdf"]);

            // lsth, lstx and lsdf are parallel lists read by the same index, so lstx and lsdf need
            // at least as many entries as lsth. An item counts as objective when its lstx is "S"
            // or "M".
            for (int i = 0; i < lsth.Count; i++)
            {
                paperItems.Add(new StonePaperItem
                {
                    TH = lsth[i],
                    Lx = lstx[i],
                    Score = lsdf[i],
                    IsObjective = lstx[i].Equals("S") || lstx[i].Equals("M") ? 1 : 0
                });
            }
            classfySettings = JsonMapper.ParseFromJsonData<List<ClassfyRegionSettingF>>(json["classfySettings"]);
            // A classify setting is dropped when any of its ';'-separated question numbers is
            // missing from lsth. With lsth 1, 2, 3, a TH of "3;4" is removed and "1;2" is kept.
            classfySettings.RemoveAll(a =>
            {
                string[] ss = a.TH.Split(';');
                foreach (string s in ss)
                {
                    if (lsth.IndexOf(s) < 0) return true;
                }
                return false;
            });
            if (classfySettings.Count > 1)
            {
                MergeClassfySettings(classfySettings);
            }

            regionSettings = JsonMapper.ParseFromJsonData<List<Region>>(json["regionSetting"]);
            List<THFLScore> thflscore = JsonMapper.ParseFromJsonData<List<THFLScore>>(json["thflscore"]);
            // For each question, thflcounts keeps only how many entries each fl group lists, not
            // the entries themselves.
            thflcounts = thflscore.ConvertAll(o =>
            {
                THFLCount count = new THFLCount();
                count.th = o.th;
                for (int i = 0; i < o.fl.Count; i++)
                {
                    FLCount thc = new FLCount()
                    {
                        fl = o.fl[i].fl,
                        count = o.fl[i].list.Count
                    };
                    count.cc.Add(thc);
                }
                return count;
            });
            // ObjectiveRegions is parsed first because the settings below are offset by the region
            // at their IDX. Without it, the loop runs zero times and no setting is adjusted.
            if (json.inst_object.ContainsKey("ObjectiveRegions"))
            {
                objectiveRegions = JsonMapper.ParseFromJsonData<List<RectangleF>>(json["ObjectiveRegions"].ToString());
            }

            if (json.inst_object.ContainsKey("ObjectiveSettings"))
            {
                objectiveSettings = JsonMapper.ParseFromJsonData<List<ObjectiveItemSettingF>>(json["ObjectiveSettings"].ToString());
                //进行兼容处理
                for (int idx = 0; idx < objectiveRegions.Count; idx++)
                {
                    string th = string.Empty;
                    // Settings are processed per region index in list order. An empty TH inherits
                    // the last non-empty TH seen for the same region, so TH values "7", "", "" all
                    // become "7".
                    List<ObjectiveItemSettingF> st = objectiveSettings.FindAll(setting => setting.IDX == idx);
                    foreach (ObjectiveItemSettingF setting in st)
                    {
                        if (setting.TH.Length > 0) th = setting.TH;
                        if (setting.Line_Width > 0)
                        {
                            // Line positions are made absolute only for lines with positive width
                            // or height; a Line_Left of 20 in a region at X 300 becomes 320.
                            setting.Line_Left += objectiveRegions[idx].X;
                        }
                        if (setting.Line_Height > 0)
                        {
                            setting.Line_Top += objectiveRegions[idx].Y;
                        }
                        setting.TH = th;
                        // A Type 1 setting whose ItemCount disagrees with its HWABCDBlocks count
                        // is emptied. The RemoveAll after the loop deletes it, along with any
                        // setting already at ItemCount 0.
                        if (setting.Type == 1 && setting.ItemCount != setting.HWABCDBlocks.Count)
                        {
                            setting.ItemCount = 0;
                            setting.HWABCDBlocks.Clear();
                        }
                    }
                }
                objectiveSettings.RemoveAll(setting => setting.ItemCount == 0);
            }

            string col = json["col"].ToString();
            string row = json["row"].ToString();

            // Saved lines are used only when col contains both "X1" and "X2". Otherwise
            // AutoCuttingPaper runs in the background and the view is built in the callback.
            if (col.IndexOf("X1") < 0 || col.IndexOf("X2") < 0)
            {
                AsyncTask.InvokeAsync<int>(() =>
                {
                    return AutoCuttingPaper();
                }, this, state =>
                {
                    // A negative result from AutoCuttingPaper falls back to the initial lines with
                    // a single default RectangleSetting.
                    if (state < 0)
                    {
                        CreateInitialLines();
                        rectangleSettings.Clear();
                        rectangleSettings.Add(new RectangleSetting());
                        UpdateRectangleSettings();
                    }
                    currentScalerIndex = 3;
                    ShowRegionTip();
                    Scaling(scalerValues[currentScalerIndex]);
                    ShowImage();
                });
            }
            else
            {
                verticalLines = JsonMapper.ParseFromJsonData<List<LineF>>(col);
                horizontalLines = JsonMapper.ParseFromJsonData<List<LineF>>(row);
                // The lines are repaired against the picture box size, which is known now that the
                // image is assigned, before the saved rectangle settings are applied.
                RepairLines(pictureBoxImage.Width, pictureBoxImage.Height);
                rectangleSettings = JsonMapper.ParseFromJsonData<List<RectangleSetting>>(json["rectSetting"]);
                // An empty saved list still gets one default setting.
                if (rectangleSettings.Count == 0)
                {
                    rectangleSettings.Add(new RectangleSetting());
                }
                UpdateRectangleSettings();
                // When the number of settings differs from the number of split regions,
                // CreateInitialLines rebuilds the lines and the settings are updated again.
                if (rectangleSettings.Count != splittedRegions.Count)
                {
                    CreateInitialLines();
                    UpdateRectangleSettings();
                }

                // Each question goes into exactly one list by its lstx: "S" and "M" are objective,
                // everything else is subjective.
                List<string> objths = new List<string>();
                List<string> subjths = new List<string>();
                for (int i = 0; i < lsth.Count; i++)
                {
                    if (lstx[i] == "S" || lstx[i] == "M") objths.Add(lsth[i]);
                    if (lstx[i] != "S" && lstx[i] != "M") subjths.Add(lsth[i]);
                }
                foreach (RectangleSetting setting in rectangleSettings)
                {
                    if (setting.Type == 1)
                    {
                        List<string> iths = setting.TH.Split(';').ToList();
                        // Intersect yields distinct values, so a TH naming a question twice, or
                        // naming one that is not objective, makes its1 shorter than iths. For
                        // example, "1;2" with only 1 objective gives 1 against 2, and the setting
                        // is cleared to Type -2.
                        List<string> its1 = objths.Intersect(iths).ToList();

                        //填空题模板可能配置在主观选择题中
                        //有两种情况(删除模板设置)
                        //（1）主观选择题模板中肯定不会存在主观选择题
                        //（2）任何一个客观题模板肯定已经在填空题模板或改卷备注中存在
                        if (its1.Count != iths.Count)
                        {
                            setting.TH = string.Empty;
                            setting.Args = string.Empty;
                            setting.Type = -2;
                        }
                        else
                        {
                            // A Type 1 setting whose numbers are all objective is still cleared if
                            // any of them also appears as a subjective item in lsth.
                            List<string> its2 = iths.Intersect(subjths).ToList();
                            if (its2.Count > 0)
                            {
                                setting.TH = string.Empty;
                                setting.Args = string.Empty;
                                setting.Type = -2;
                            }
                        }
                    }
                    else if (setting.TH.Length > 0)
                    {
                        // Other settings with a TH follow the mirrored rule: every number must be
                        // subjective and none objective, or else TH and Args are emptied and Type
                        // becomes -2.
                        List<string> iths = setting.TH.Split(';').ToList();
                        List<string> its1 = subjths.Intersect(iths).ToList();
                        if (its1.Count != iths.Count)
                        {
                            setting.TH = string.Empty;
                            setting.Args = string.Empty;
                            setting.Type = -2;
                        }
                        else
                        {
                            List<string> its2 = objths.Intersect(iths).ToList();
                            if (its2.Count > 0)
                            {
                                setting.TH = string.Empty;
                                setting.Args = string.Empty;
                                setting.Type = -2;
                            }
                        }
                    }
                }

                // The loaded path and the background path finish the same way, switching to scaler
                // index 3 and redrawing.
                currentScalerIndex = 3;
                ShowRegionTip();
                Scaling(scalerValues[currentScalerIndex]);
                ShowImage();
            }
        }

        /// <summary>
        /// The designer's components container is disposed only on an explicit Dispose call, and
        /// then the base Form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
