/*
 * Runs two busy-counting threads that differ only in priority until Enter is pressed, then cancels
 * them and prints how far each counted.
 */
using System;
using System.Threading;

namespace Tip76
{
    class Program
    {
        static void Main(string[] args)
        {
            long t1Num = 0, t2Num = 0;
            CancellationTokenSource cts = new CancellationTokenSource();
            Thread t1h = new Thread(() => 
            {
                while (!cts.Token.IsCancellationRequested)
                {
                    t1Num++;
                }
            });
            // Background threads do not keep the process alive after Main returns.
            t1h.IsBackground = true;
            // Only the first thread gets a raised priority; the second keeps Normal.
            t1h.Priority = ThreadPriority.Highest;
            Thread t2h = new Thread(() =>
            {
                while (!cts.Token.IsCancellationRequested)
                {
                    t2Num++;
                }
            });
            t2h.IsBackground = true;

            t1h.Start();
            t2h.Start();

            Console.ReadLine();
            cts.Cancel();
            Console.WriteLine("t1Num:" + t1Num);
            Console.WriteLine("t2Num:" + t2Num);
        }
    }
}
