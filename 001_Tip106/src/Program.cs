/*
 * Calling SampleMethod first runs SampleClass's static constructor, then waits for a key.
 */
using System;

namespace Tip106
{
    class Program
    {
        static void Main(string[] args)
        {
            SampleClass.SampleMethod();
            Console.ReadKey();
        }
    }
}
