/*
 * Subscribes a handler that prints the sender's Name, then sets Name twice; the tests expect Mike,
 * then Rose.
 */
using System;

namespace Tip54
{
    class Program
    {
        static void Main(string[] args)
        {
            Person person = new Person();
            person.NameChanged += (sender, e) => Console.WriteLine(((Person)sender).Name);
            person.Name = "Mike";
            person.Name = "Rose";
        }
    }
}
