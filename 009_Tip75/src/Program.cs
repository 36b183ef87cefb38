/*
 * Starts ten named background threads that print their name and _id, then waits for input so they
 * run before the process exits.
 */
using System;
using System.Threading;

namespace Tip75
{
    class Program
    {
        private static int _id = 0;
        static void Main()
        {
            for(int i=0; i<10; ++i, _id++)
            {
                // Each thread reads _id when it runs, not when it is created, so the printed
                // number may differ from its name's index.
                new Thread(() => { Console.WriteLine(String.Format("{0}:{1}", Thread.CurrentThread.Name, _id)); }) { Name = String.Format("Thread{0}", i), IsBackground = true }.Start();
            }
            Console.ReadLine();
        }
    }
}
