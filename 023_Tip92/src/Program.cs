/*
 * Main renames the one seeded employee through the company's list, prints every name, then waits
 * for a key press.
 */
using System;
using System.Collections.Generic;

namespace Tip92
{
	class Program
	{
		private class Employee
		{
			public string Name { get; set; }
		}

		private class Company
		{
			public IList<Employee> Employees { get; private set; }

			public Company()
			{
				this.Employees = new List<Employee> { new Employee { Name = "Bill Gates" } };
			}
		}

		static void Main(string[] args)
		{
	
		     Company c = new Company();
		     // This compiles despite the private setter, which only blocks assigning a new list,
		     // not changing the items inside it.
		     c.Employees[0].Name = "Jordan Sample";
		     foreach (var m in c.Employees)
		     { 
			    Console.WriteLine(m.Name); 
		     } 
	             Console.ReadKey();
		}
	}
}
