/*
 * Adds one to a ushort starting near its maximum twice, converting each sum under checked and
 * printing the total.
 */
using System;

namespace Tip112
{
    class Program
    {
        static void Main(string[] args)
        {
            ushort wages = ushort.MaxValue - 1;                                               //为变量wages赋初始值

            wages = checked((ushort)(wages + 1));                                          //第一次加薪
            Console.WriteLine(String.Format("第一次加薪，工资总数：{0}", wages));             //输出每个月加薪之后的工资总数

            // Here 65535 + 1 is int 65536, beyond ushort range, so the checked cast throws
            // OverflowException before printing.
            wages = checked((ushort)(wages + 1));                                          //第二次加薪
            Console.WriteLine(String.Format("第二次加薪，工资总数：{0}", wages));             //输出每个月加薪之后的工资总数
        }
    }
}
