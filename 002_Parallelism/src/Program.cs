/*
 * Runs one CPU-heavy body over 48 to 97 twice: first with Parallel.For, then with a hand-made
 * splitter that queues one chunk per processor on the thread pool. Finished chunks are counted
 * down with Interlocked, and the last one signals an event the caller waits on.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Parallelism
{
    class Program
    {
        static void Main(string[] args)
        {
            Action<int> body = i =>
            {
                double sonuc = 0;
                for (int j = 0; j < i * 99999; j++)
                    sonuc = Math.Sqrt(i * Math.PI / Math.E);
                Console.Write("{0} ", i.ToString());
            };
            Parallel.For(48,98, body);
            Console.WriteLine();
            ParallelFor(48, 98, body);
            Console.ReadLine();
        }

        static void ParallelFor(int lowerBound, int upperBound, Action<int> body)
        {
            int procCount = Environment.ProcessorCount;
            int iterationSize = (upperBound - lowerBound) / procCount;
            Console.WriteLine("İşlemci/Çekirdek Sayısı : {0} , Iterasyon Boyutu {1}\n",
                procCount.ToString(), iterationSize.ToString());

            int remainingProcessor = procCount;
            ManualResetEvent manuelResetEvent = new ManualResetEvent(initialState: false);

            for (int i = 0; i < procCount; i++)
            {
                int startPoint = i * iterationSize + lowerBound;
                // The integer division leaves a remainder, so the last chunk runs to upperBound;
                // with 8 processors each chunk holds 6 values and the last covers 90 to 97.
                int endPoint = (i == procCount - 1) ? upperBound : startPoint + iterationSize;

                ThreadPool.QueueUserWorkItem(
                    o =>
                    {
                        for (int t = startPoint; t < endPoint; t++)
                        {
                            body(t);
                        }

                        // Only the worker that brings the count to zero sets the event.
                        if (Interlocked.Decrement(ref remainingProcessor) == 0) manuelResetEvent.Set();
                    }
                );

            }

            manuelResetEvent.WaitOne();
            manuelResetEvent.Close();
        }
    }
}
