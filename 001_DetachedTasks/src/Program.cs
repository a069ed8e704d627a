/*
 * Starts an outer task that launches an attached inner task, then prints the end time once both
 * finish.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace DetachedTasks
{
    class Program
    {
        static void Main(string[] args)
        {
            Task ust = Task.Factory.StartNew(() =>
            {
                Console.WriteLine("Task 1 başlangıç zamanı {0}", DateTime.Now.ToLongTimeString());
                // AttachedToParent keeps ust incomplete until this child ends, about six seconds
                // rather than three.
                Task alt = Task.Factory.StartNew(() =>
                {
                    Console.WriteLine("Task 2 başlangıç zamanı {0}", DateTime.Now.ToLongTimeString());
                    Thread.Sleep(6000);
                }, TaskCreationOptions.AttachedToParent);
                Thread.Sleep(3000);
            });

            // Main blocks here for both tasks.
            ust.Wait();
            Console.WriteLine("Program sonu :  {0}", DateTime.Now.ToLongTimeString());
        }
    }
}
