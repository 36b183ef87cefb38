/*
 * Creates a Student and prints the string that the GetSexString extension returns for it.
 */
using System;

namespace Tip101
{
    class Program
    {
        static void Main(string[] args)
        {
            var student = new Student();

            Console.WriteLine(student.GetSexString());
        }
    }
}
