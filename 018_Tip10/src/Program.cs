/*
 * Builds three salaries, sorts the list in place through Salary's own comparison, and prints each
 * name with its base salary. The tests expect Jeffry 1000, Rose 2000, Mike 3000, so the bonus
 * plays no part in the order.
 */
using System;
using System.Collections.Generic;

namespace Tip10
{
    class Program
    {
        static void Main(string[] args)
        {
            List<Salary> salaries = new List<Salary>
            {
                new Salary { Name = "Mike", BaseSalary = 3000, Bonus = 1000 },
                new Salary { Name = "Rose", BaseSalary = 2000, Bonus = 4000 },
                new Salary { Name = "Jeffry", BaseSalary = 1000, Bonus = 6000 }
            };
            // List.Sort without a comparer orders through Salary's IComparable.
            salaries.Sort();
            foreach (Salary s in salaries)
            {
                Console.WriteLine(string.Format("{0}\t{1}", s.Name, s.BaseSalary));
            }
        }
    }
}
