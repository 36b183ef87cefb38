/*
 * The static constructor opens the file once, before SampleMethod's first call, and a missing file
 * only prints its message.
 */
using System;
using System.IO;

namespace Tip106
{
    static class SampleClass
    {
        static FileStream fileStream;
        static SampleClass()
        {
            try
            {
                fileStream = File.Open("c:\\temp.txt", FileMode.Open);
            }
            catch (FileNotFoundException e)
            {
                // When the file is missing, fileStream stays null.
                Console.WriteLine(e.Message);
            }
        }
        public static void SampleMethod()
        {
        }
    }
}
