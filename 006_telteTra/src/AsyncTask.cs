using System;
using System.Windows.Forms;
namespace telteTra
{
    public class AsyncTask
    {
        /// <summary>
        /// 异步调用action
        /// 在线程池线程
        /// </summary>
        public static IAsyncResult InvokeAsync( Action action)
        {
            // Delegate BeginInvoke runs the action on a thread-pool thread; no callback is given,
            // so nothing calls EndInvoke. Null action yields null.
            return action?.BeginInvoke(null, null);
        }
        /// <summary>
        /// 异步调用funcCallback
        /// 在control同一线程
        /// </summary>
        public static IAsyncResult InvokeAsync(Control control = null, Action funcCallback = null)
        {
            // Both arguments are required; with either missing nothing is queued and null is
            // returned.
            if (control != null && funcCallback != null)
                return control?.BeginInvoke(funcCallback);
            else
                return null;
        }

        // T是func的返回类型
        public static IAsyncResult InvokeAsync<T>(Func<T> func, Control control = null, Action<T> funcCallback = null)
        {
            AsyncCallback asyncCallback = new AsyncCallback((IAsyncResult ar) =>
            {
                // EndInvoke runs on the pool thread; if func threw, the exception is caught
                // here and handed to the control's thread, where the program's
                // ThreadException handler records it, and funcCallback is never invoked.
                T val;
                try
                {
                    val = func.EndInvoke(ar);
                }
                catch (Exception ex)
                {
                    control?.BeginInvoke((Action)(() => Application.OnThreadException(ex)));
                    return;
                }

                if (control != null && funcCallback != null)
                {
                    // Marshals the result onto the control's UI thread so funcCallback may touch
                    // the control.
                    control?.BeginInvoke(funcCallback, new object[] { val });
                }

            });

            return func?.BeginInvoke(asyncCallback, "");
        }
    }
}
