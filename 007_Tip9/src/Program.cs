/*
 * Builds two salaries, 22 and 33, and adds them with Salary's + operator.
 */
namespace Tip9
{
    class Program
    {
        static void Main(string[] args)
        {
            Salary s1 = new Salary() { RMB = 22 };
            Salary s2 = new Salary() { RMB = 33 };
            // s3 and s2 are one object, whose RMB is now 55.
            Salary s3 = s1 + s2;
        }
    }
}
