/*
 * Runs ten million calls across worker threads through Parallel.For, each incrementing one shared
 * SampleClass counter, then prints the counter after the loop returns.
 */
using System;
using System.Threading.Tasks;

namespace Tip89
{
    class Program
    {
        private class SampleClass
        {
            public long SomeCount { get; private set; }

            public void SimpleAdd()
            {
                SomeCount++;
            }
        }

        static void Main(string[] args)
        {
            var sample = new SampleClass();
            Parallel.For(0, 10000000, i => {
                sample.SimpleAdd();
            });
            // Parallel.For returns only after every iteration has run, so this read comes after
            // all of the SimpleAdd calls.
            Console.WriteLine(sample.SomeCount);
        }
    }
}
