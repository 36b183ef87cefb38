/*
 * Adds two integers through a generic Func delegate and writes the sum to the console through an
 * Action delegate.
 */
using System;

namespace Tip36 {
    class Program {
        private delegate int AddHandler(int i, int j);

        private delegate void PrintHandler(string msg);

        private static void Main(string[] args) {
            // Func<int, int, int> and Action<string> have the same signatures as AddHandler and
            // PrintHandler.
            var add = new Func<int, int, int>(Add);
            var print = new Action<string>(Print);

            // add(1, 2) returns 3, which is printed as "3".
            print(add(1, 2).ToString());
        }

        private static int Add(int i, int j) {
            return i + j;
        }

        private static void Print(string msg) {
            Console.WriteLine(msg);
        }
    }
}
