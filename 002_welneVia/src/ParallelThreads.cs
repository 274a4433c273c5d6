using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace welneVia
{
    /// <summary>
    /// 用指定的线程数并行处理一组数据，收集每一项的结果
    /// </summary>
    public class ParallelThreads<TItem, TResult>
    {
        private readonly int threadCount;
        private readonly List<TResult> results = new List<TResult>();
        private Task task;

        public ParallelThreads(int threadCount)
        {
            this.threadCount = Math.Max(1, threadCount);
        }

        /// <summary>
        /// 启动线程处理全部数据，立即返回
        /// </summary>
        public void runAllItemThreads(List<TItem> items, Func<TItem, TResult> func)
        {
            ParallelOptions options = new ParallelOptions { MaxDegreeOfParallelism = threadCount };
            task = Task.Run(() => Parallel.ForEach(items, options, item =>
            {
                TResult result = func(item);
                lock (results) results.Add(result);
            }));
        }

        /// <summary>
        /// 等待全部线程结束；某一项出错时抛出它的异常
        /// </summary>
        public void waitforAllThreadsExit()
        {
            try
            {
                task.Wait();
            }
            catch (AggregateException ex)
            {
                ExceptionDispatchInfo.Capture(ex.Flatten().InnerExceptions[0]).Throw();
            }
        }

        public List<TResult> RetrieveParallelThreadResult()
        {
            lock (results) return new List<TResult>(results);
        }
    }
}
