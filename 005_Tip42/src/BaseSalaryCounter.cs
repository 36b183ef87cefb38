/*
 * Pays by writing a fixed line to the console; the type argument T is not used.
 */
using System;

namespace Tip42
{
    class BaseSalaryCounter<T> : ISalary<T>
    {
        public void Pay()
        {
            Console.WriteLine("Pay base salary");
        }
    }
}
