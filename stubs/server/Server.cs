// 替身服务器（stand-in）：代替本机无法访问的服务器——
//   API 主机 {Host}/api/...（请求头 token；应答 {"status":..,"data":..,"message":..}），
//   对象存储的签名服务 {ossserver}/auth/DownloadUrl、DownloadUrlByPrefix、UploadUrl、AppendContent（?token=，表单字段 _syvivia_document），
//   它发出的签名地址（GET 取对象；PUT 带 Content-MD5 存对象；上传代理保留路径，同样由此处理），
//   以及更新文件（enviroment.txt、更新 zip）和版本接口 /api/Common/GetSyviviaToolUpdate。
// 只绑定 127.0.0.1。用法：mono server.exe PORT DATADIR。数据目录的布局见 README（stubs/server 一节）。
using MyOA.URIResource;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace stubs
{
    class Server
    {
        static string data;
        static readonly object gate = new object();

        static void Main(string[] args)
        {
            data = Path.GetFullPath(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("stubs/server on http://127.0.0.1:{0}/, data {1}", args[0], data);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        static void Serve(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            int code = 200;
            byte[] output;
            try
            {
                byte[] input;
                using (MemoryStream ms = new MemoryStream())
                {
                    req.InputStream.CopyTo(ms);
                    input = ms.ToArray();
                }
                string path = Uri.UnescapeDataString(req.RawUrl.Split('?')[0].TrimStart('/'));
                lock (gate)
                {
                    if (req.QueryString["Signature"] != null)
                        output = Store(req, path, input, ref code);
                    else if (path.StartsWith("auth/"))
                        output = Ticket(req.QueryString["token"]) ? Auth(req, path.Substring(5), Document(input)) : Refuse();
                    else if (path.StartsWith("api/"))
                        output = path == "api/Common/GetSyviviaToolUpdate" || Ticket(req.Headers["token"]) ? Api(req, path.Substring(4), input) : Refuse();
                    else
                        output = File.Exists(Obj("files", path)) ? File.ReadAllBytes(Obj("files", path)) : NotFound(ref code);
                }
            }
            catch (Exception ex)
            {
                code = 500;
                output = Encoding.UTF8.GetBytes(ex.ToString());
            }
            Console.WriteLine("{0} {1} {2}", req.HttpMethod, req.RawUrl, code);
            ctx.Response.StatusCode = code;
            ctx.Response.ContentLength64 = output.Length;
            ctx.Response.OutputStream.Write(output, 0, output.Length);
            ctx.Response.Close();
        }

        #region 签名地址与对象

        /// <summary>签名地址上的 GET/PUT：签名与时限不符 403，对象不存在 404，Content-MD5 与内容不符 400</summary>
        static byte[] Store(HttpListenerRequest req, string key, byte[] input, ref int code)
        {
            string md5 = req.HttpMethod == "PUT" ? req.Headers["Content-MD5"] ?? "" : "";
            string type = req.HttpMethod == "PUT" ? req.ContentType ?? "" : "";
            string expires = req.QueryString["Expires"];
            if (long.Parse(expires) < DateTimeOffset.UtcNow.ToUnixTimeSeconds() || req.QueryString["Signature"] != Sign(req.HttpMethod, md5, type, expires, key))
            {
                code = 403;
                return Encoding.UTF8.GetBytes("SignatureDoesNotMatch");
            }
            string file = Obj("objects", key);
            if (req.HttpMethod == "GET")
                return File.Exists(file) ? File.ReadAllBytes(file) : NotFound(ref code);
            if (new MyOA.URIResource.MD5().CreateMDString(input) != md5)
            {
                code = 400;
                return Encoding.UTF8.GetBytes("InvalidDigest");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, input);
            return new byte[0];
        }

        static string Sign(string verb, string md5, string type, string expires, string key)
        {
            using (HMACSHA1 h = new HMACSHA1(File.ReadAllBytes(Path.Combine(data, "ticket.txt"))))
            {
                byte[] hash = h.ComputeHash(Encoding.UTF8.GetBytes(string.Join("\n", verb, md5, type, expires, "/" + key)));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        static string SignedUrl(HttpListenerRequest req, string verb, string key, string md5 = "", string type = "")
        {
            key = key.TrimStart('/');
            string expires = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 7 * 24 * 3600).ToString();
            string path = string.Join("/", key.Split('/').Select(Uri.EscapeDataString));
            return string.Format("http://{0}/{1}?Expires={2}&Signature={3}", req.Url.Authority, path, expires, Sign(verb, md5, type, expires, key));
        }

        /// <summary>数据目录下的文件；键不得走出其目录</summary>
        static string Obj(string folder, string key)
        {
            string root = Path.Combine(data, folder);
            string file = Path.GetFullPath(Path.Combine(root, key.TrimStart('/')));
            if (!file.StartsWith(root + Path.DirectorySeparatorChar))
                throw new ArgumentException("bad key " + key);
            return file;
        }

        /// <summary>存储中全部对象的键，按序</summary>
        static List<string> Keys()
        {
            string root = Path.Combine(data, "objects");
            if (!Directory.Exists(root))
                return new List<string>();
            return Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '/'))
                .OrderBy(k => k, StringComparer.Ordinal).ToList();
        }

        #endregion

        #region 签名服务 /auth

        /// <summary>表单字段 _syvivia_document 的 JSON，调用方有的做了 URL 编码，有的没有</summary>
        static JsonData Document(byte[] input)
        {
            string doc = Encoding.UTF8.GetString(input);
            doc = doc.Substring(doc.IndexOf('=') + 1);
            return JsonMapper.ToObject(doc.StartsWith("%") ? WebUtility.UrlDecode(doc) : doc);
        }

        static byte[] Auth(HttpListenerRequest req, string action, JsonData doc)
        {
            JsonData result = new JsonData(JsonType.Array);
            switch (action)
            {
                case "DownloadUrl":
                    // 像真的签名服务一样，每个键都签，不存在的对象在 GET 时才 404
                    foreach (JsonData key in doc)
                        result.Add(SignedUrl(req, "GET", key.ToString()));
                    break;
                case "DownloadUrlByPrefix":
                    foreach (string key in Keys().Where(k => k.StartsWith(doc["prefix"].ToString().TrimStart('/'))))
                        result.Add(SignedUrl(req, "GET", key));
                    break;
                case "UploadUrl":
                    result = new JsonData(JsonType.Object);
                    foreach (JsonData input in doc)
                        result[input["MD5"].ToString()] = SignedUrl(req, "PUT", input["Path"].ToString(), input["MD5"].ToString(), input["Type"].ToString());
                    break;
                case "AppendContent":
                    string file = Obj("objects", doc["OssKey"].ToString());
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, doc["Content"].ToString());
                    result = null;
                    break;
                default:
                    return Reply(404, null, "未知接口 " + action);
            }
            return Reply(200, result, "");
        }

        #endregion

        #region API /api

        static byte[] Api(HttpListenerRequest req, string action, byte[] input)
        {
            var q = req.QueryString;
            string ru = q["rucode"] ?? q["ru"], examguid = q["examguid"], km = q["km"];
            if (req.HttpMethod == "POST" && !(req.ContentType ?? "").StartsWith("multipart/"))
            {
                JsonData body = JsonMapper.ToObject(Encoding.UTF8.GetString(input));
                Func<string, string> field = k => body.inst_object.ContainsKey(k) ? body[k].ToString() : null;
                ru = field("ru");
                examguid = field("examguid");
                km = field("km");
            }
            List<JsonData> exams = File.Exists(Path.Combine(data, "exams.json"))
                ? JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "exams.json"))).Cast<JsonData>().ToList() : new List<JsonData>();
            JsonData exam = exams.FirstOrDefault(e => e["examGuid"].ToString() == examguid && (ru == null || e["ru"].ToString() == ru));
            bool hasKm = exam != null && (km == null || exam["kms"].Cast<JsonData>().Any(k => k.ToString() == km));
            JsonData result = new JsonData(JsonType.Object);
            switch (action)
            {
                case "PaperScan/GetLatestExam":
                    result = new JsonData(JsonType.Array);
                    foreach (JsonData e in exams.Where(e => e["ru"].ToString() == ru))
                        result.Add(e);
                    break;
                case "PaperScan/GetLatestExamKm":
                    if (exam == null) return Reply(404, null, "考试不存在");
                    result["kms"] = exam["kms"];
                    break;
                case "PaperScan/ScanningConfig":
                    if (!hasKm) return Reply(404, null, "考试科目不存在");
                    break;
                case "PaperCut/PaperCutConfig":
                    // 切割参数即选择器配置 syvivia/appletconfig/selreTia_{formidx}_{ru}_{examguid}_{km}.json，应答打开它的链接
                    Match m = Keys().Select(k => Regex.Match(k, "^syvivia/appletconfig/selreTia_(\\d+)_(.+_" + Regex.Escape(examguid + "_" + km) + ")\\.json$")).FirstOrDefault(x => x.Success);
                    if (m == null) return Reply(404, null, "科目没有切割参数");
                    result["configUrl"] = string.Format("syvivia://selreTia/?formidx={0}&key={1}", m.Groups[1].Value, m.Groups[2].Value);
                    break;
                case "Common/IsMQScanInfo":
                    if (!hasKm) return Reply(404, null, "考试科目不存在");
                    result["autojob"] = exam.inst_object.ContainsKey("autojob") && bool.Parse(exam["autojob"].ToString());
                    break;
                case "PaperScan/GetScanInfo":
                    // 未识别：已上传的本科目图像数；异常数：本科目的出错报告数（fileerror/{日期}/{错误码或 other}/{ru}_{examguid}/sn_{km}_*.json）
                    List<string> keys = Keys();
                    result["paperCount"] = keys.Count(k => Regex.IsMatch(k, "/" + Regex.Escape(examguid + "/sn_" + km + "_") + "[^/]*\\.jpg$"));
                    result["errPaperCount"] = keys.Count(k => Regex.IsMatch(k, "/fileerror/[^/]+/[^/]+/[^/]*_" + Regex.Escape(examguid + "/sn_" + km + "_")));
                    break;
                case "TemplateImage/GetScannedImageList":
                case "TemplateImage/GetResponseImageList":
                    // 本考试本科目已上传的图像 {bucket}/{ru}/{examguid}/sn_{km}_*.jpg；已扫描的只取本用户的，按序号分页；已入库的按 id（顺序号）取 minid 之后的
                    bool scanned = action.EndsWith("GetScannedImageList");
                    string name = "sn_" + km + "_" + (scanned ? q["usercode"] + "_" : "");
                    List<string> images = Keys().Where(k => Regex.IsMatch(k, "^[^/]+/" + Regex.Escape(ru + "/" + examguid + "/" + name) + "[^/]*\\.jpg$")).ToList();
                    long from = scanned ? long.Parse(q["index"]) : long.Parse(q["minid"]);
                    int count = scanned ? int.Parse(q["count"]) : images.Count;
                    List<string> page = images.Skip((int)from).Take(count).ToList();
                    result["ImageUrls"] = JsonMapper.ConvertToJsonData(page.ConvertAll(k => SignedUrl(req, "GET", k)));
                    result[scanned ? "Skiper" : "maxid"] = scanned ? 0 : from + page.Count;
                    break;
                case "PaperScan/UpLoadImage":
                    Dictionary<string, byte[]> form = Multipart(req, input);
                    string file = Obj("objects", Encoding.UTF8.GetString(form["filepath"]));
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, form["imgcontent"]);
                    break;
                case "Common/GetSyviviaToolUpdate":
                    if (!File.Exists(Path.Combine(data, "update.json"))) return Reply(404, null, "没有版本信息");
                    result = JsonMapper.ToObject(File.ReadAllText(Path.Combine(data, "update.json")));
                    break;
                case "PaperCut/PaperCutSave":
                case "PaperScan/SaveScannerSetting":
                case "PaperScan/SaveScanInfo":
                case "Common/MQScanInfo":
                case "Examinee/ScanAutoJob":
                    // 提交的内容留在 posted/<控制器>_<方法>.jsonl，一行一次
                    string posted = Obj("posted", action.Replace('/', '_') + ".jsonl");
                    Directory.CreateDirectory(Path.GetDirectoryName(posted));
                    File.AppendAllText(posted, Encoding.UTF8.GetString(input).Replace("\n", " ") + "\n");
                    break;
                default:
                    return Reply(404, null, "未知接口 " + action);
            }
            return Reply(200, result, "");
        }

        /// <summary>multipart/form-data 的各字段</summary>
        static Dictionary<string, byte[]> Multipart(HttpListenerRequest req, byte[] input)
        {
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            byte[] sep = Encoding.ASCII.GetBytes("\r\n--" + req.ContentType.Substring(req.ContentType.IndexOf("boundary=") + 9).Trim('"'));
            input = Encoding.ASCII.GetBytes("\r\n").Concat(input).ToArray();
            for (int at = IndexOf(input, sep, 0), next; at >= 0 && (next = IndexOf(input, sep, at + sep.Length)) >= 0; at = next)
            {
                int blank = IndexOf(input, Encoding.ASCII.GetBytes("\r\n\r\n"), at + sep.Length);
                string head = Encoding.UTF8.GetString(input, at + sep.Length, blank - at - sep.Length);
                parts[Regex.Match(head, "[; ]name=\"([^\"]*)\"").Groups[1].Value] = input.Skip(blank + 4).Take(next - blank - 4).ToArray();
            }
            return parts;
        }

        static int IndexOf(byte[] data, byte[] part, int from)
        {
            for (int i = from; i <= data.Length - part.Length; i++)
            {
                int j = 0;
                while (j < part.Length && data[i + j] == part[j]) j++;
                if (j == part.Length) return i;
            }
            return -1;
        }

        #endregion

        /// <summary>票据在数据目录的 ticket.txt 里（一行一个）</summary>
        static bool Ticket(string token)
        {
            return !string.IsNullOrEmpty(token) && File.ReadAllLines(Path.Combine(data, "ticket.txt")).Any(t => t.Trim() == token);
        }

        /// <summary>登录失效：调用方认得的“账号未登录”（006 的上传线程据此提示重新登录，其余调用方看 status 不是 200）</summary>
        static byte[] Refuse()
        {
            return Reply(401, null, "账号未登录，请重新登录");
        }

        static byte[] NotFound(ref int code)
        {
            code = 404;
            return Encoding.UTF8.GetBytes("NoSuchKey");
        }

        static byte[] Reply(int status, JsonData result, string message)
        {
            JsonData reply = new JsonData(JsonType.Object);
            reply["status"] = status;
            reply["data"] = result;
            reply["message"] = message;
            return Encoding.UTF8.GetBytes(reply.ToJson());
        }
    }
}
