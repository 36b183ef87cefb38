/*
 * The entry point builds a base-salary counter for Programmer and pays it through a generic
 * helper, which prints one line.
 */
namespace Tip42
{
    class Program
    {
        static void Main(string[] args)
        {
            ISalary<Programmer> baseSalaryCounter = new BaseSalaryCounter<Programmer>();
            PrintSalary(baseSalaryCounter);
        }

        /// <summary>
        /// T is inferred from the argument (here Programmer), so any ISalary&lt;T&gt; can be
        /// passed.
        /// </summary>
        static void PrintSalary<T>(ISalary<T> s){
            s.Pay();
        }
    }
}
