/*
 * Reads a fixed file path, computes its MD5 digest and prints it to the console as hex text.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Tip115
{
	class Program
	{
		static void Main()
		{
			string hash = GetFileHash(@"C:\temp.txt");
			Console.WriteLine("文件MD5-HASH值为：{0}", hash);
		}
        
		public static string GetFileHash(string filePath)
		{
			using (MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider())
			{
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					// BitConverter joins uppercase hex pairs with dashes, so bytes 0x0A,0xFF
					// become "0A-FF" and then "0AFF", giving 32 characters for MD5.
					return BitConverter.ToString(MD5.ComputeHash(fileStream)).Replace("-", "");
				}
			}
		}	
	}
}
