using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace obleRio
{
    class Program
    {
        static void Main(string[] args)
        {
            HttpListener mListener = new HttpListener();
            while (true)
            {
                try
                {
                    mListener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;//指定身份验证 Anonymous匿名访问
                    mListener.Prefixes.Add("http://127.0.0.1:7017/Syvivia/");
                    mListener.Start();//开启监听端口
                }
                catch (Exception ex)
                {
                    Console.WriteLine("服务启动失败=>" + ex.Message);
                    // Leaving the loop on a failed start lets the console wait for a key instead
                    // of closing at once.
                    break;
                }
                Console.WriteLine("服务器启动成功.......");
                while (true)
                {
                    // GetContext blocks until a request arrives, and queuing it keeps this loop
                    // free to accept the next one.
                    HttpListenerContext ctx = mListener.GetContext();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(TaskProc), ctx);
                }
            }
            Console.ReadKey();
        }
        private static void TaskProc(object o)
        {
            HttpListenerContext ctx = (HttpListenerContext)o;
            ctx.Response.StatusCode = 200;//设置返回给客服端http状态代码
            ctx.Response.AppendHeader("Access-Control-Allow-Origin", "*");//设置允许跨域cors的域名
            ctx.Response.AppendHeader("Access-Control-Allow-Methods", "OPTIONS,POST,GET");//设置允许的请求方法
            ctx.Response.AppendHeader("Access-Control-Allow-Headers", "*");//设置允许任何请求头
            // A missing "type" becomes empty, and lowercasing means "?type=Invoke" reads
            // invoke.txt.
            string query = (ctx.Request.QueryString["type"] ?? string.Empty).ToLower();
            Console.WriteLine("收到客户端请求请求=>" + query);
            using (StreamWriter writer = new StreamWriter(ctx.Response.OutputStream, Encoding.UTF8))
            {
                int state = 0;
                try
                {
                    var filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Syvivia");
                    var file = Path.Combine(filepath, query + ".txt");
                    if (!File.Exists(file))
                    {
                        // Only a missing invoke file yields 100, and any other missing file yields
                        // -1.
                        if (query == "invoke")
                        {
                            state = 100;
                        }
                        else
                        {
                            state = -1;
                        }
                    }
                    else
                    {
                        var str = File.ReadAllText(file);
                        // Text such as "42" returns 42, and anything unparsable returns -1.
                        if (!int.TryParse(str,out state))
                        {
                            state = -1;
                        }
                    }
                }
                catch (Exception)
                {
                    state = -1;
                }
                // Disposing the writer flushes the number and closes the response.
                writer.Write(state);
            }
        }
    }
}
