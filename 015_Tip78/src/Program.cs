/*
 * Starts 200 endlessly spinning background threads, waits five seconds, then starts one thread
 * that prints in an endless loop.
 */
using System;
using System.Threading;

namespace Tip78
{
    class Program
    {
        static void Main(string[] args)
        {
            //制造干扰
            for (int i = 0; i < 200; i++)
            {
                Thread thread = new Thread(() =>
                {
                    int j = 1;
                    while (true)
                    {
                        j++;
                    }
                });
                // Background threads do not keep the process alive.
                thread.IsBackground = true;
                thread.Start();
            }

            Thread.Sleep(5000);

            Thread thread1 = new Thread(() =>
            {
                while (true)
                {
                    Console.WriteLine("T201正在执行");
                }
            });
            // thread1 is a foreground thread, so the process keeps running after ReadKey returns.
            thread1.Start();

            Console.ReadKey();
        }
    }
}
