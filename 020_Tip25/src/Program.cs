/*
 * Two threads share the static list field: one stores its reference in a team and rereads the
 * field later, while the other sets the field to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Tip25
{
    class Program
    {
        static List<Student> listStudent = new List<Student> { new Student {Name = "Mike", Age=1},
        new Student {Name = "Rose", Age=2}};

        static ThreadStart ts;
        static void Main(string[] args)
        {
            var teamA = new StudentTeamA();
            

            Thread g = new Thread(() => 
            {
                teamA.Students = listStudent;
                Thread.Sleep(3000);
                // After the pause the field is read again, so it shows whatever thread f stored
                // there, while teamA.Students still holds the original list.
                Console.WriteLine(listStudent.Count);
            });
            g.Start();


            Thread f = new Thread(delegate() { listStudent = null; });
            f.Start();
            
        }
    }


    class StudentTeamA
    {
        public List<Student> Students { get; set; } //StudentTeamA(тип List<Student> Студенты)
    }

}
