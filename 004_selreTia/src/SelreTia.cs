using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System.ComponentModel;
using MyOA.URIResource;
using System.Collections.Specialized;
using System.Web;

namespace selreTia
{
    /// <summary>
    /// One question's answer area, which may span several rectangles on the page given by
    /// itemPageNumber.
    /// </summary>
    public class ItemRegionF
    {
        public string itemNumber { get; set; } = string.Empty;
        public int itemPageNumber { get; set; } = 1;
        public List<EMRegionF> position { get; set; } = new List<EMRegionF>();

        /// <summary>
        /// Returns a new instance with every rectangle scaled; the original is left unchanged.
        /// </summary>
        public ItemRegionF Scaling(float ratio)
        {
            return new ItemRegionF
            {
                itemNumber = itemNumber,
                itemPageNumber = itemPageNumber,
                position = position.ConvertAll(r=>r.Scaling(ratio))
            };
        }

        /// <summary>
        /// Shifts every rectangle by (x, y); page and number are copied unchanged.
        /// </summary>
        public ItemRegionF Offset(float x, float y)
        {
            return new ItemRegionF
            {
                itemNumber = itemNumber,
                itemPageNumber = itemPageNumber,
                position = position.ConvertAll(r => r.Offset(x, y))
            };
        }

        public JsonData ToJsonData()
        {
            JsonData posJD = new JsonData(JsonType.Array);
            foreach (var pos in position)
            {
                posJD.Add(pos.ToJsonData());
            }
            return new JsonData
            {
                ["itemNumber"] = itemNumber,
                ["itemPageNumber"] = itemPageNumber,
                ["position"] = posJD
            };
        }
    }

    /// <summary>
    /// Layout of one answer-sheet template. All regions are in the same coordinate space as width
    /// and height.
    /// </summary>
    public class EduMaterialF
    {
        public string asPath { get; set; } = string.Empty;
        public string km { get; set; } = string.Empty;
        public int dpi { get; set; } = 150;
        public float width { get; set; } = 0;
        public float height { get; set; } = 0;

        public EMRegionF characterRegion { get; set; } = new EMRegionF();               //文字区域
        public StudentRegionF className { get; set; } = new StudentRegionF();          //班级区域
        public StudentRegionF studentName { get; set; } = new StudentRegionF();         //姓名区域
        public StudentRegionF studentCode { get; set; } = new StudentRegionF();         //学号区域
        public EMRegionF barCode { get; set; } = new EMRegionF();                                    //条形码区域
        public List<EMRegionF> locatorPoint { get; set; } = new List<EMRegionF>();
        public TextRegionF textCode { get; set; } = new TextRegionF();
        public List<ChoiceFillingAreaF> objectiveChoiceFilling { get; set; } = new List<ChoiceFillingAreaF>();
        public List<ChoiceHWABCDF> choiceFillingABCD { get; set; } = new List<ChoiceHWABCDF>();
        public List<ScoreRegionF> scoreRecog { get; set; } = new List<ScoreRegionF>();
        public List<ItemRegionF> items { get; set; } = new List<ItemRegionF>();
        public int side { get; set; } = 2;
        public int scanSide { get; set; } = 2;
        public int pageType { get; set; } = 1;
        public int totalPageNumber { get; set; } = 0;

        public byte[] imageContent { get; set; } = new byte[0];

        /// <summary>
        /// Scales size and all regions together. dpi is copied, not multiplied, so after scaling by
        /// 0.5 a 150-dpi sheet still reports 150. imageContent is the same array, not a copy.
        /// </summary>
        public EduMaterialF Scaling(float ratio)
        {
            return new EduMaterialF
            {
                asPath = asPath,
                km = km,
                dpi = dpi,
                width = width * ratio,
                height = height * ratio,
                characterRegion = characterRegion.Scaling(ratio),
                className = className.Scaling(ratio),
                studentCode = studentCode.Scaling(ratio),
                studentName = studentName.Scaling(ratio),
                barCode = barCode.Scaling(ratio),
                textCode = textCode.Scaling(ratio),
                locatorPoint = locatorPoint.ConvertAll(r=>r.Scaling(ratio)),
                objectiveChoiceFilling = objectiveChoiceFilling.ConvertAll(r=>r.Scaling(ratio)),
                choiceFillingABCD = choiceFillingABCD.ConvertAll(r=>r.Scaling(ratio)),
                scoreRecog = scoreRecog.ConvertAll(r => r.Scaling(ratio)),
                items= items.ConvertAll(r => r.Scaling(ratio)),
                side= side,
                scanSide= scanSide,
                pageType = pageType,
                totalPageNumber = totalPageNumber,
                imageContent = imageContent
            };
        }

        /// <summary>
        /// Shifts regions only; width and height stay the same because an offset does not change
        /// the page size.
        /// </summary>
        public EduMaterialF Offset(float x, float y)
        {
            return new EduMaterialF
            {
                asPath = asPath,
                km = km,
                dpi = dpi,
                width = width,
                height = height,
                characterRegion = characterRegion.Offset(x, y),
                className = className.Offset(x, y),
                studentCode = studentCode.Offset(x, y),
                studentName = studentName.Offset(x, y),
                barCode = barCode.Offset(x, y),
                textCode = textCode.Offset(x, y),
                locatorPoint = locatorPoint.ConvertAll(r => r.Offset(x, y)),
                objectiveChoiceFilling = objectiveChoiceFilling.ConvertAll(r => r.Offset(x, y)),
                choiceFillingABCD = choiceFillingABCD.ConvertAll(r => r.Offset(x, y)),
                scoreRecog = scoreRecog.ConvertAll(r => r.Offset(x, y)),
                items = items.ConvertAll(r => r.Offset(x, y)),
                side = side,
                scanSide = scanSide,
                pageType = pageType,
                totalPageNumber = totalPageNumber,
                imageContent = imageContent
            };
        }

        /// <summary>
        /// imageContent is not written, so the image bytes do not survive a ToJsonData/FromJsonData
        /// round trip.
        /// </summary>
        public JsonData ToJsonData()
        {
            JsonData locatorPointJD = new JsonData(JsonType.Array);
            foreach (var pos in locatorPoint)
            {
                locatorPointJD.Add(pos.ToJsonData());
            }

            JsonData objectiveChoiceFillingJD = new JsonData(JsonType.Array);
            foreach (var subObjective in objectiveChoiceFilling)
            {
                objectiveChoiceFillingJD.Add(subObjective.ToJsonData());
            }

            JsonData choiceFillingABCDJD = new JsonData(JsonType.Array);
            foreach (var subChoice in choiceFillingABCD)
            {
                choiceFillingABCDJD.Add(subChoice.ToJsonData());
            }

            JsonData scoreRecogJD = new JsonData(JsonType.Array);
            foreach (var subScore in scoreRecog)
            {
                scoreRecogJD.Add(subScore.ToJsonData());
            }
            JsonData itemsJD = new JsonData(JsonType.Array);
            foreach (var subScore in items)
            {
                itemsJD.Add(subScore.ToJsonData());
            }

            return new JsonData
            {
                ["asPath"] = asPath,
                ["km"] = km,
                ["dpi"] = dpi,
                ["width"] = width,
                ["height"] = height,
                ["characterRegion"] = characterRegion.ToJsonData(),
                ["className"] = className.ToJsonData(),
                ["studentName"] = studentName.ToJsonData(),
                ["studentCode"] = studentCode.ToJsonData(),
                ["barCode"] = barCode.ToJsonData(),
                ["locatorPoint"] = locatorPointJD,
                ["textCode"] = textCode.ToJsonData(),
                ["objectiveChoiceFilling"] = objectiveChoiceFillingJD,
                ["choiceFillingABCD"] = choiceFillingABCDJD,
                ["scoreRecog"] = scoreRecogJD,
                ["items"] = itemsJD,
                ["side"] = side,
                ["scanSide"] = scanSide,
                ["pageType"] = pageType,
                ["totalPageNumber"] = totalPageNumber
            };
        }

        /// <summary>
        /// Every listed key must be present; a missing key or a non-numeric value makes int.Parse
        /// or float.Parse throw. imageContent is left at its empty default.
        /// </summary>
        public static EduMaterialF FromJsonData(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);
            TextRegionF textCode = new TextRegionF
            {
                content = jd["textCode"]["content"].ToString(),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["textCode"]["position"])
            };

            StudentRegionF className = new StudentRegionF
            {
                direction = int.Parse(jd["className"]["direction"].ToString()),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["className"]["position"])
            };
            StudentRegionF studentName = new StudentRegionF
            {
                direction = int.Parse(jd["studentName"]["direction"].ToString()),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["studentName"]["position"])
            };
            StudentRegionF studentCode = new StudentRegionF
            {
                direction = int.Parse(jd["studentCode"]["direction"].ToString()),
                position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["studentCode"]["position"])
            };

            // Choice areas are rebuilt by hand, item by item, because each nests a list of items
            // with their own regions.
            List<ChoiceFillingAreaF> objectiveChoiceFilling = new List<ChoiceFillingAreaF>();
            for (int j = 0; j < jd["objectiveChoiceFilling"].Count; j++)
            {
                List<ChoiceFillingF> items = new List<ChoiceFillingF>();
                for (int k = 0; k < jd["objectiveChoiceFilling"][j]["items"].Count; k++)
                {
                    items.Add(new ChoiceFillingF
                    {
                        itemNumber = jd["objectiveChoiceFilling"][j]["items"][k]["itemNumber"].ToString(),
                        choiceOptionNum = int.Parse(jd["objectiveChoiceFilling"][j]["items"][k]["choiceOptionNum"].ToString()),
                        mode = jd["objectiveChoiceFilling"][j]["items"][k]["mode"].ToString(),
                        fillingArea = JsonMapper.ParseFromJsonData<EMRegionF>(jd["objectiveChoiceFilling"][j]["items"][k]["fillingArea"]),
                        choiceOptionRegions = JsonMapper.ParseFromJsonData<List<EMRegionF>>(jd["objectiveChoiceFilling"][j]["items"][k]["choiceOptionRegions"])
                    });
                }
                objectiveChoiceFilling.Add(new ChoiceFillingAreaF
                {
                    position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["objectiveChoiceFilling"][j]["position"]),
                    items = items
                });
            }

            List<ChoiceHWABCDF> choiceFillingABCD = new List<ChoiceHWABCDF>();
            for (int j = 0; j < jd["choiceFillingABCD"].Count; j++)
            {
                choiceFillingABCD.Add(new ChoiceHWABCDF
                {
                    itemNumber = jd["choiceFillingABCD"][j]["itemNumber"].ToString(),
                    mode = jd["choiceFillingABCD"][j]["mode"].ToString(),
                    position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["choiceFillingABCD"][j]["position"]),
                });
            }

            List<ScoreRegionF> scoreRecog = new List<ScoreRegionF>();
            for (int j = 0; j < jd["scoreRecog"].Count; j++)
            {
                scoreRecog.Add(new ScoreRegionF
                {
                    itemNumber = jd["scoreRecog"][j]["itemNumber"].ToString(),
                    type = int.Parse(jd["scoreRecog"][j]["type"].ToString()),
                    position = JsonMapper.ParseFromJsonData<EMRegionF>(jd["scoreRecog"][j]["position"])
                });
            }

            return new EduMaterialF
            {
                asPath = jd["asPath"].ToString(),
                km = jd["km"].ToString(),
                dpi = int.Parse(jd["dpi"].ToString()),
                width = float.Parse(jd["width"].ToString()),
                height = float.Parse(jd["height"].ToString()),
                side = int.Parse(jd["side"].ToString()),
                scanSide = int.Parse(jd["scanSide"].ToString()),
                pageType = int.Parse(jd["pageType"].ToString()),
                totalPageNumber = int.Parse(jd["totalPageNumber"].ToString()),
                characterRegion = JsonMapper.ParseFromJsonData<EMRegionF>(jd["characterRegion"]),
                barCode = JsonMapper.ParseFromJsonData<EMRegionF>(jd["barCode"]),
                locatorPoint = JsonMapper.ParseFromJsonData<List<EMRegionF>>(jd["locatorPoint"]),
                items = JsonMapper.ParseFromJsonData<List<ItemRegionF>>(jd["items"]),
                className = className,
                studentName = studentName,
                studentCode = studentCode,
                textCode = textCode,
                objectiveChoiceFilling = objectiveChoiceFilling,
                choiceFillingABCD = choiceFillingABCD,
                scoreRecog = scoreRecog
            };
        }
    }

    /// <summary>
    /// Attribute carrying display text and an optional tooltip, which defaults to empty.
    /// </summary>
    public class EnumDescription : Attribute
    {
        public EnumDescription(String strDescription, String strTooltip = "")
        {
            m_strDescription = strDescription;
            m_strTooltip = strTooltip;
        }

        private String m_strDescription;
        private String m_strTooltip;

        public String Description
        {
            get { return m_strDescription; }
        }

        public String Tooltip
        {
            get { return m_strTooltip; }
        }
    }

    public class EnumAttachment
    {
        public int Code { get; set; } = 0;
        public string EN { get; set; } = string.Empty;
        public string CN { get; set; } = string.Empty;
        public string Tip { get; set; } = string.Empty;
    }

    public class MergeRegion
    {
        public int i { get; set; } = 0;
        public int j { get; set; } = 0;
        public bool s { get; set; } = false;
    }
    public class OSSOperation
    {
        /// <summary>
        /// 上传
        /// </summary>
        public static bool Upload(byte[] fileBytes, string url, string md5, string type)
        {
            // Any exception during the PUT becomes false; the cause is discarded.
            bool result = true;
            try
            {
                UD.Instance().BPReturnValueParser(false)
                    .Setmethod("put").SetHttpWebRequest(req =>
                    {
                        // ContentLength must be set before GetRequestStream; after the stream is
                        // opened it can no longer be changed.
                        req.ContentLength = fileBytes.Length;
                        req.ContentType = type;
                        req.Headers.Add("Content-MD5", md5);
                        req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                    })
                    .P(url);
            }
            catch
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 上传
        /// </summary>
        public static string Upload(string filePath, string url, string md5, string type)
        {
            // Empty string means success; otherwise it holds the exception message or the
            // read-failure text.
            string result = string.Empty;
            byte[] fileBytes = null;
            using (var fs = File.Open(filePath, FileMode.Open))
            {
                fileBytes = new byte[fs.Length];
                // A single Read may return fewer bytes than requested; the unread tail would stay
                // zero and still be uploaded. File.Open throws if the file is missing, outside the
                // try.
                fs.Read(fileBytes, 0, (int)fs.Length);
            }
            // A zero-length file is reported as a read failure instead of being uploaded.
            if (fileBytes.Length != 0)
            {
                try
                {
                    UD.Instance().BPReturnValueParser(false)
                        .Setmethod("put")
                        .SetHttpWebRequest(req =>
                        {
                            req.ContentLength = fileBytes.Length;
                            req.ContentType = type;
                            req.Headers.Add("Content-MD5", md5);
                            req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                        })
                        .P(url);
                }
                catch (Exception ex)
                {
                    result = ex.Message;
                }
            }
            else
            {
                result = "读取图像文件失败";
            }
            return result;
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        public static bool Upload(string filePath, string url, string md5, string type, JsonData meta)
        {
            bool result = true;
            byte[] fileBytes = null;
            using (var fs = File.Open(filePath, FileMode.Open))
            {
                fileBytes = new byte[fs.Length];
                fs.Read(fileBytes, 0, (int)fs.Length);
            }
            NameValueCollection nc = ConventToNC(meta);
            if (fileBytes.Length != 0)
            {
                try
                {
                    UD.Instance().BPReturnValueParser(false)
                        .Setmethod("put").SetHttpWebRequest(req =>
                        {
                            foreach (string key in nc.AllKeys)
                            {
                                // Metadata headers are added first, in the byte order from
                                // ConventToNC, with values re-encoded so non-Latin text can be
                                // carried.
                                req.Headers.Add(key, GetHeadSafeString(nc[key]));
                            }
                            req.ContentLength = fileBytes.Length;
                            req.ContentType = type;
                            req.Headers.Add("Content-MD5", md5);
                            req.GetRequestStream().Write(fileBytes, 0, fileBytes.Length);
                        })
                        .P(url);
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                // An empty file returns false without any request.
                result = false;
            }
            return result;
        }
        
        /// <summary>
        /// 上传图片
        /// </summary>
        public static string UploadBinaryData(string ossserver, string ticket, string osskey, byte[] content, string type)
        {
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(content);
            // An empty digest stops the upload before any server call.
            if (md5str.Length == 0)
            {
                return "MD5出错";
            }
            UploadUrlInput uploadUrl = new UploadUrlInput
            {
                Type = type,
                MD5 = md5str,
                Path = osskey
            };
            List<UploadUrlInput> uploadUrlList = new List<UploadUrlInput>() { uploadUrl };
            JsonData uploadAddress = GetUploadAddress(uploadUrlList, ossserver, ticket);
            // GetUploadAddress reports failure through an "errormessage" key instead of throwing,
            // so it must be checked before the entries are treated as addresses.
            if (uploadAddress.inst_object.ContainsKey("errormessage"))
                return uploadAddress["errormessage"].ToString();

            // The upload goes ahead only if the server returned exactly one entry per requested
            // input. Each entry's key is sent as the Content-MD5 and its value as the upload
            // address. Results of the individual uploads are not checked, so an empty string here
            // only means an address was obtained.
            if (uploadUrlList.Count == uploadAddress.inst_object.Count)
            {
                foreach (KeyValuePair<string, JsonData> kv in uploadAddress.inst_object)
                {
                    Upload(content, kv.Value.ToString(), kv.Key, type);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public static byte[] Download(string url)
        {
            // Returns an empty array, never null, when the GET fails.
            byte[] result = new byte[] { };
            try
            {
                result = UD.Instance().BPReturnValueParser(false)
                    .Setmethod("get")
                    .P(url)
                    .Bytes;
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 转编码
        /// </summary>
        private static string GetHeadSafeString(string str)
        {
            // Re-encodes the UTF-8 bytes one byte per char so each byte survives as a header
            // character; HTTP headers only carry ISO-8859-1. For example, a two-byte UTF-8
            // character becomes two header characters, which the receiver must decode as UTF-8 to
            // get the text back.
            return Encoding.GetEncoding("iso-8859-1").GetString(Encoding.UTF8.GetBytes(str));
        }
        /// <summary>
        /// 转集合
        /// </summary>
        private static NameValueCollection ConventToNC(JsonData jd)
        {
            SortedDictionary<string, string> nv = new SortedDictionary<string, string>();
            // A meta that is not a JSON object yields an empty collection, so no extra headers are
            // sent.
            if (jd.IsObject)
            {
                foreach (var key in jd.inst_object.Keys)
                {
                    var tKey = key.ToLower();
                    // Keys are lower-cased first, so "Name" and "name" collide and the second Add
                    // throws ArgumentException. Keys already starting with "x-oss" pass unchanged;
                    // any other key gets the "x-oss-meta-" prefix, so "Author" becomes
                    // "x-oss-meta-author".
                    tKey = tKey.StartsWith("x-oss") ? tKey : string.Format("x-oss-meta-{0}", tKey);
                    nv.Add(tKey, jd[key].ToString());
                }
            }
            // Keys are re-sorted by their UTF-8 bytes, unsigned and shortest first on a shared
            // prefix, so the headers go out in plain byte order instead of the culture-aware order
            // of the SortedDictionary above.
            List<byte[]> keys = new List<string>(nv.Keys).ConvertAll(s => Encoding.UTF8.GetBytes(s));
            keys.Sort((b1, b2) =>
            {
                int i = 0;
                while (i < Math.Min(b1.Length, b2.Length))
                {
                    if (b1[i] != b2[i])
                        return (int)b1[i] - (int)b2[i];
                    i++;
                }
                return b1.Length - b2.Length;
            });

            var tnc = new NameValueCollection();
            foreach (var ss in keys.ConvertAll(sb => Encoding.UTF8.GetString(sb)))
            {
                tnc.Add(ss, nv[ss]);
            }
            return tnc;
        }



        /// <summary>
        /// 上传
        /// </summary>
        public static UploadUrlInput GetUploadUrlInput(byte[] fileBytes, string ossPath, string contentType, JsonData meta)
        {
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(fileBytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType,
                Meta = meta == null ? string.Empty : meta.ToJson()
            };
        }
        /// <summary>
        /// 上传
        /// </summary>
        public static UploadUrlInput GetUploadUrlInput(byte[] fileBytes, string ossPath, string contentType)
        {
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(fileBytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType
            };
        }
        /// <summary>
        /// Setting File tells the receiver to add the file size to the meta, per the property
        /// comment.
        /// </summary>
        public static UploadUrlInput GetUploadUrlInput(string filePath, string ossPath, string contentType)
        {
            // Returns null when the file does not exist, so callers must check before adding it to
            // a request list.
            if (!File.Exists(filePath))
                return null;
            byte[] filebytes = File.ReadAllBytes(filePath);
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(filebytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType,
                File = filePath
            };
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filePath">源文件路径</param>
        /// <param name="ossPath">存储key</param>
        /// <param name="contentType">MIME类型</param>
        /// <param name="meta">用户附加信息</param>
        public static UploadUrlInput GetUploadUrlInput(string filePath, string ossPath, string contentType, JsonData meta)
        {
            if (!File.Exists(filePath))
                return null;
            byte[] filebytes = File.ReadAllBytes(filePath);
            MD5 md5 = new MD5();
            String md5str = md5.CreateMDString(filebytes);
            return new UploadUrlInput
            {
                MD5 = md5str,
                Path = ossPath,
                Type = contentType,
                File = filePath,
                Meta = meta == null ? string.Empty : meta.ToJson()
            };
        }

        /// <summary>
        /// 获取下载地址
        /// </summary>
        public static List<string> GetDownloadAddress(List<string> ossPaths, string ossserver, string token)
        {
            List<string> results = new List<string>();
            // Unlike the upload request, this JSON is not URL-encoded, so paths holding '&', '+'
            // or '%' reach the server altered.
            string urldata = string.Format("_syvivia_document={0}", JsonMapper.ConvertToJsonData(ossPaths).ToJson());
            byte[] bodyBytes = Encoding.UTF8.GetBytes(urldata);
            try
            {
                UD.Instance().BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/DownloadUrl?token={1}", ossserver, token))
                    .S(s =>
                    {
                        JsonData jd = JsonMapper.ToObject(s.Content);
                        var status = int.Parse(jd["status"].ToString());
                        if (status == 200)
                        {
                            // The list stays empty on any status other than 200 and on any
                            // exception, so an empty list is the only sign of failure.
                            results = JsonMapper.ParseFromJsonData<List<string>>(jd["data"]);
                        }
                    });
            }
            catch
            {
            }
            return results;
        }
        /// <summary>
        /// 获取下载地址
        /// </summary>
        public static void GetDownloadAddressAsync(List<string> ossPaths, string ossserver, string token, Action<List<string>> actionCallBack)
        {
            List<string> results = new List<string>();
            string urldata = string.Format("_syvivia_document=" + JsonMapper.ConvertToJsonData(ossPaths).ToJson());
            byte[] bodyBytes = Encoding.UTF8.GetBytes(urldata);

            string resuri = ossserver + "/auth/DownloadUrl?token=" + token;
            // Manual async request: the body is written once the request stream is ready, and only
            // then is the response requested. The callback runs on a thread-pool thread.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resuri);
            req.Method = "POST";
            // 30-minute overall timeout and 10-minute read/write timeout.
            req.Timeout = 1000 * 60 * 30;
            req.ReadWriteTimeout = 1000 * 60 * 10;
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = bodyBytes.Length;

            AsyncCallback getResCallBack = ar =>
            {
                try
                {
                    using (HttpWebResponse resp = (HttpWebResponse)req.EndGetResponse(ar))
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                if (resp.StatusCode == HttpStatusCode.OK)
                                {
                                    string content = reader.ReadToEnd();
                                    JsonData jd = JsonMapper.ToObject(content);
                                    var status = int.Parse(jd["status"].ToString());
                                    if (status == 200)
                                    {
                                        results = JsonMapper.ParseFromJsonData<List<string>>(jd["data"]);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    var message = ex.Message;
                }
                // The callback always fires, with an empty list on any error or on a non-200
                // status.
                actionCallBack?.Invoke(results);
            };

            AsyncCallback ac = delegate (IAsyncResult ar)
            {
                // Exceptions here are not caught, so a failure to open or write the request stream
                // means actionCallBack is never invoked.
                using (Stream sr = req.EndGetRequestStream(ar))
                {
                    sr.Write(bodyBytes, 0, bodyBytes.Length);
                }
                req.BeginGetResponse(getResCallBack, req);
            };
            req.BeginGetRequestStream(ac, req);

        }

        /// <summary>
        /// 获取上传地址
        /// </summary>
        public static JsonData GetUploadAddress(List<UploadUrlInput> models, string ossserver, string token)
        {
            JsonData result = new JsonData(JsonType.Object);
            // The JSON is URL-encoded because the body is form-urlencoded; characters such as '&'
            // or '+' in paths or meta would otherwise break the field.
            string urldata = string.Format("_syvivia_document={0}",
                HttpUtility.UrlEncode(JsonMapper.ConvertToJsonData(models).ToJson(), Encoding.GetEncoding("utf-8")));
            byte[] bodyBytes = Encoding.UTF8.GetBytes(urldata);
            try
            {
                UD.Instance().BPReturnValueParser(false)
                    .SetHttpWebRequest(req =>
                    {
                        req.ContentType = "application/x-www-form-urlencoded";
                        req.ContentLength = bodyBytes.Length;
                        req.GetRequestStream().Write(bodyBytes, 0, bodyBytes.Length);
                    })
                    .P(string.Format("{0}/auth/UploadUrl?token={1}", ossserver, token))
                    .S(s =>
                    {
                        
                        JsonData jd = JsonMapper.ToObject(s.Content);
                        // Success needs an object reply whose "status" is 200; then "data" becomes
                        // the result. Anything else throws, either with the server's "message" or
                        // a fixed text, and the catch below turns that into the "errormessage"
                        // object.
                        if (jd != null && jd.inst_object != null && jd.inst_object.ContainsKey("status") && 200 == int.Parse(jd["status"].ToString()))
                        {
                            result = jd["data"];
                        }
                        else
                        {
                            if (jd != null && jd.inst_object != null && jd.inst_object.ContainsKey("message"))
                            {
                                throw new Exception(jd["message"].ToString());
                            }
                            else
                                throw new Exception("获取上传地址失败");
                        }
                    });
            }
            catch (Exception ex)
            {
                // A fresh object replaces any partial result, so callers see only the
                // "errormessage" key on failure.
                result= new JsonData(JsonType.Object);
                result["errormessage"] = ex.Message;
            }

            return result;
        }
    }

    public class UploadUrlInput
    {
        /// <summary>
        /// 文件MD5摘要
        /// </summary>
        public string MD5 { get; set; } = string.Empty;
        /// <summary>
        /// MIME类型
        /// </summary>
        public string Type { get; set; } = string.Empty;
        /// <summary>
        /// 存储key
        /// </summary>
        public string Path { get; set; } = string.Empty;
        /// <summary>
        /// 用户附加信息
        /// </summary>
        public string Meta { get; set; } = string.Empty;
        /// <summary>
        /// 文件地址（如果标识此信息，那么meta信息接收端会收到文件大小，如果没有标识则不标识文件大小）
        /// </summary>
        public string File { get; set; } = string.Empty;
    }

    /// <summary>
    /// region is built fresh on each read from the four fields, so changing the returned Rectangle
    /// does not change the DTO.
    /// </summary>
    public class RectangleDto
    {
        public Rectangle region => new Rectangle
        {
            X = x,
            Y = y,
            Width = width,
            Height = height
        };
        public int x { get; set; } = 0;
        public int y { get; set; } = 0;
        public int width { get; set; } = 0;
        public int height { get; set; } = 0;
    }

    public class RectangleType
    {
        public int regionType { get; set; } = 0;
        public List<RectangleDto> rectList { get; set; } = new List<RectangleDto>();
    }

    public class RectangleColumn
    {
        public int col { get; set; } = 0;
        public List<RectangleType> regions { get; set; } = new List<RectangleType>();
    }
}
