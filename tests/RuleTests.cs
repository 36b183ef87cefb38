/*
 * Checks single classes of the samples directly, without starting the programs: the Salary
 * operator and comparison, the Person formatter's fallbacks, and event handler removal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the programs rest on, through their own classes.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void Tip9_PlusAddsIntoSecondOperandAndReturnsIt()
        {
            var s1 = new Tip9.Salary { RMB = 22 };
            var s2 = new Tip9.Salary { RMB = 33 };
            // The operator writes the sum into its right operand and returns that same object: 22
            // + 33 leaves s2 at 55 and s1 at 22.
            Tip9.Salary s3 = s1 + s2;
            Assert.Same(s2, s3);
            Assert.Equal(55, s2.RMB);
            Assert.Equal(22, s1.RMB);
        }

        [Fact]
        public void Tip10_CompareToOrdersByBaseSalaryOnly()
        {
            var middle = new Tip10.Salary { Name = "B", BaseSalary = 2000, Bonus = 0 };
            // Only BaseSalary counts: 2000 beats 1000 despite the 9000 bonus, ties with another
            // 2000 whatever the bonus, and loses to 3000.
            Assert.Equal(1, middle.CompareTo(new Tip10.Salary { Name = "A", BaseSalary = 1000, Bonus = 9000 }));
            Assert.Equal(0, middle.CompareTo(new Tip10.Salary { Name = "C", BaseSalary = 2000, Bonus = 5 }));
            Assert.Equal(-1, middle.CompareTo(new Tip10.Salary { Name = "A", BaseSalary = 3000 }));
        }

        [Fact]
        public void Tip13_FormatterFallsBackForUnknownFormatAndNonPerson()
        {
            var formatter = new Tip13.PersonFomatter();
            var person = new Tip13.Person { FirstName = "Lena", LastName = "Wu", IDCode = "NB123" };
            // An unknown format such as Xx falls back to the person's ToString, and an argument
            // that is not a Person gives an empty string.
            Assert.Equal("Lena Wu", formatter.Format("Xx", person, null));
            Assert.Equal("", formatter.Format("Ch", "Wu Lena", null));
        }

        [Fact]
        public void Tip13_ToStringWithoutCustomFormatterFallsBackToToString()
        {
            var person = new Tip13.Person { FirstName = "Lena", LastName = "Wu", IDCode = "NB123" };
            // CultureInfo's GetFormat offers no ICustomFormatter, so the two-argument ToString
            // takes its fallback.
            Assert.Equal(person.ToString(), person.ToString("Ch", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void Tip41_RemovedHandlerGetsNoMoreCalls()
        {
            var uploader = new Tip41.FileUploader();
            var kept = new List<int>();
            var removed = new List<int>();
            EventHandler<Tip41.FileUploadedEventArgs> keep = (sender, e) => kept.Add(e.FileProgress);
            EventHandler<Tip41.FileUploadedEventArgs> remove = (sender, e) => removed.Add(e.FileProgress);
            uploader.FileUploaded += keep;
            uploader.FileUploaded += remove;
            // After the removal only the kept handler remains, and Upload reports 100 progress
            // values to it.
            uploader.FileUploaded -= remove;
            uploader.Upload();
            Assert.Equal(100, kept.Count);
            Assert.Empty(removed);
        }
    }
}
