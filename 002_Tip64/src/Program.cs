/*
 * Times 10,000 integer divisions by zero two ways, printing each elapsed time in milliseconds:
 * first letting each division throw and catching the exception, then checking the divisor
 * beforehand.
 */
using System;
using System.Diagnostics;

namespace Tip64
{
    class Program
    {
        static void Main(string[] args)
        {
            var sw = Stopwatch.StartNew();
            // x stays zero, so every division in the first loop throws and no division in the
            // second loop runs.
            int x = 0;
            for (int i = 0; i < 10000; i++)
            {
                try
                {
                    int b = i / x;
                }
                catch
                {
                }
            }

            Console.WriteLine(sw.ElapsedMilliseconds.ToString());

            sw = Stopwatch.StartNew();
            for (int i = 0; i < 10000; i++)
            {
                if (x != 0)
                {
                    int b = i / x;
                }
            }

            Console.WriteLine(sw.ElapsedMilliseconds.ToString());
            // Waits for a key press so both printed times can be read.
            Console.ReadKey();
        }
    }
}
