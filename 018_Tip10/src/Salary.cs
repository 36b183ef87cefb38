/*
 * Holds a name, base salary and bonus, and lets salaries be sorted through IComparable.
 */
using System;

namespace Tip10
{
    class Salary: IComparable
    {
        string name;
        int baseSalary, bonus;
        public string Name { get => name; set => name = value; }
        public int BaseSalary { get => baseSalary; set => baseSalary = value; }
        public int Bonus { get => bonus; set => bonus = value; }
        /// <summary>
        /// Orders by BaseSalary alone, so Bonus and Name never affect sorting; bases 3000 versus
        /// 2500 return 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            Salary s = obj as Salary;
            if (BaseSalary > s.BaseSalary)
                return 1;
            if (BaseSalary == s.BaseSalary)
                return 0;
            return -1;
        }
    }
}
