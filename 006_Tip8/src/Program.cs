/*
 * Shows that enum members sharing one underlying value behave as one value: Main prints and
 * compares a Week value, then NewMethod2 compares Temp values with ==, Equals and CompareTo.
 */
using System;


namespace Tip8
{
    enum Week: int
    {
        Monday = 1,
        Tuesday = 2,
        /// <summary>
        /// ValueTemp and Wednesday both hold 3, so they are equal.
        /// </summary>
        ValueTemp = 3,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7,
    };

    enum Temp
    {
        Value1=1,
        /// <summary>
        /// Value2 takes Value1's number, 1.
        /// </summary>
        Value2=Value1
    };

    class Program
    {

        static void Main(string[] args)
        {
            Week val=Week.ValueTemp;
            System.Console.WriteLine(val);
           
            System.Console.WriteLine(val==Week.ValueTemp);

            NewMethod2();

        }

        private static void NewMethod2()
        {
           

            Temp t1 = Temp.Value1;
            Temp t2 = Temp.Value1;

            Console.WriteLine(t1 == t2);
            Console.WriteLine(t1.Equals(t2));
            // Prints 0, since both hold 1.
            Console.WriteLine(t1.CompareTo(t2));

            Console.WriteLine(t1 == Temp.Value1);
            //Here if you do any operation it is also valid for the duplicate 

            Console.WriteLine(t1 == Temp.Value1);
        }
    }
}
