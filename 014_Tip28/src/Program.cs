/*
 * Prints the name and age of each person in the database's Person table who is older than 20 and
 * whose name has 'e' somewhere after its first character.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
namespace Tip28
{
    class Program
    {
        static void Main(string[] args)
        {
            DataContext dataContext = new DataContext(ConfigurationManager.ConnectionStrings["Temp"].ConnectionString);
            Table<Person> persons = dataContext.GetTable<Person>();
            // Building the query sends nothing to the database yet.
            IQueryable<Person> query = from p in persons where p.Age > 20 select p;

            // This filter joins the same SQL query; IndexOf > 0 rejects an 'e' at index 0, so
            // "fred" passes and "ed" fails.
            IQueryable<Person> query1 = query.Where(p => p.Name.IndexOf('e') > 0);
            // Enumerating runs the combined query once.
            foreach (Person p in query1)
            {
                Console.WriteLine(string.Format("Name:{0}\tAge:{1}", p.Name, p.Age));
            }
        }

        /// <summary>
        /// Maps to table "Person", and each column takes its property's name.
        /// </summary>
        [Table(Name = "Person")]
        private class Person
        {
            [Column]
            public string Name { get; set; }
            [Column]
            public int Age { get; set; }
        }
    }
}
