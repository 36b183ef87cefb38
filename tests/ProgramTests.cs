/*
 * Drives each sample program end to end through Run. Most tests run a program with its input
 * closed and compare the exit code and the combined output. The interactive ones wait for a
 * pattern with WaitFor, press Enter with Send, then call Finish. Disposing a Run kills a program
 * still running and deletes its temporary folder. The assembly attribute makes the tests run one
 * after another.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One test a program: each starts the built exe and checks what it prints and how it ends.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Builds expected output in Run.Output's form, with each line closed by '\n': Lines("a",
        /// "b") gives "a\nb\n".
        /// </summary>
        static string Lines(params string[] lines)
        {
            return string.Join("\n", lines) + "\n";
        }

        /// <summary>
        /// Runs a program to its end with its input closed, which also answers a ReadKey (under
        /// Mono, ReadKey on redirected input returns at once), and returns its exit code.
        /// </summary>
        static int RunToEnd(string program, out string output)
        {
            using (var run = new Run(program))
            {
                int code = run.Finish();
                output = run.Output;
                return code;
            }
        }

        [Fact]
        public void Tip106_MissingFilePrintsMessage()
        {
            Assert.Equal(0, RunToEnd("001_Tip106", out string output));
            // Only the end of the message is pinned: any text before the path c:\temp.txt, an
            // optional closing quote after it, then one line end.
            Assert.Matches(new Regex(@"^Could not find file .*c:\\temp\.txt""?\n$"), output);
        }

        [Fact]
        public void Tip106_FolderInPlaceOfFileEscapesAsTypeInitializationException()
        {
            // Where backslash is no path separator, Path.Combine keeps c:\temp.txt as a single
            // name. A directory of that name then sits in the working folder, where the program
            // looks for the file.
            using (var run = new Run("001_Tip106", folder => Directory.CreateDirectory(Path.Combine(folder, "c:\\temp.txt"))))
            {
                Assert.NotEqual(0, run.Finish());
                // Output merges standard error, so the runtime's report of the escaped exception
                // is found there.
                Assert.Contains("System.TypeInitializationException", run.Output);
            }
        }

        [Fact]
        public void Tip64_PrintsTwoTimes()
        {
            Assert.Equal(0, RunToEnd("002_Tip64", out string output));
            Assert.Matches(new Regex(@"^\d+\n\d+\n$"), output);
        }

        [Fact]
        public void Tip115_PrintsMD5OfTheFile()
        {
            // The expected hash is the MD5 of the six bytes of hello and a newline, written in
            // upper-case hex.
            using (var run = new Run("003_Tip115", folder => File.WriteAllText(Path.Combine(folder, "C:\\temp.txt"), "hello\n")))
            {
                Assert.Equal(0, run.Finish());
                Assert.Equal("文件MD5-HASH值为：B1946AC92492D2347C6235B4D2611184\n", run.Output);
            }
        }

        [Fact]
        public void Tip77_PrintsTimeUntilEnterThenStops()
        {
            using (var run = new Run("004_Tip77"))
            {
                // Two time stamps on separate lines show the program printed at least twice before
                // the empty line that Send writes as Enter.
                Assert.True(run.WaitFor(@"\d+:\d+:\d+.*\n.*\d+:\d+:\d+"));
                run.Send("");
                Assert.Equal(0, run.Finish());
                Assert.EndsWith("\n线程被终止！\n", run.Output);
            }
        }

        [Fact]
        public void Tip42_PaysBaseSalary()
        {
            Assert.Equal(0, RunToEnd("005_Tip42", out string output));
            Assert.Equal("Pay base salary\n", output);
        }

        [Fact]
        public void Tip8_PrintsAliasNameThenComparesTempValues()
        {
            Assert.Equal(0, RunToEnd("006_Tip8", out string output));
            Assert.Matches(new Regex("^(ValueTemp|Wednesday)\n" + Lines("True", "True", "True", "0", "True", "True") + "$"), output);
        }

        [Fact]
        public void Tip9_EndsCleanlyPrintingNothing()
        {
            Assert.Equal(0, RunToEnd("007_Tip9", out string output));
            Assert.Equal("", output);
        }

        [Fact]
        public void Tip112_SecondRaiseOverflows()
        {
            // The escaping OverflowException gives a non-zero exit code, and its report reaches
            // Output through standard error after the first total; the text checked by
            // DoesNotContain must never appear.
            Assert.NotEqual(0, RunToEnd("008_Tip112", out string output));
            Assert.Contains("第一次加薪，工资总数：65535\n", output);
            Assert.Contains("System.OverflowException", output);
            Assert.DoesNotContain("第二次加薪", output);
        }

        [Fact]
        public void Tip75_TenNamedThreadsPrintThenEnterEnds()
        {
            using (var run = new Run("009_Tip75"))
            {
                // Ten lines of name and number, in whatever order the threads ran; Output is
                // passed as the failure message.
                Assert.True(run.WaitFor(@"^(Thread\d:\d+\n){10}$"), run.Output);
                Assert.True(run.Waiting());
                var names = run.Output.Split('\n').Where(l => l != "").Select(l => l.Split(':')[0]);
                // Sorted, the names must be exactly Thread0 to Thread9, so each thread printed
                // once; one-digit suffixes make string order match number order.
                Assert.Equal(Enumerable.Range(0, 10).Select(i => "Thread" + i), names.OrderBy(n => n));
                run.Send("");
                Assert.Equal(0, run.Finish());
            }
        }

        [Fact]
        public void Tip36_PrintsSumThroughFuncAndAction()
        {
            Assert.Equal(0, RunToEnd("010_Tip36", out string output));
            Assert.Equal("3\n", output);
        }

        [Fact]
        public void Tip121_RoleDemandPasses()
        {
            Assert.Equal(0, RunToEnd("011_Tip121", out string output));
            Assert.Equal("代码成功运行...\n", output);
        }

        [Fact]
        public void Tip101_PrintsSexThroughExtensionMethod()
        {
            Assert.Equal(0, RunToEnd("012_Tip101", out string output));
            Assert.Equal("女?\n", output);
        }

        [Fact]
        public void Tip6_EndsCleanlyPrintingNothing()
        {
            Assert.Equal(0, RunToEnd("013_Tip6", out string output));
            Assert.Equal("", output);
        }

        [Fact]
        public void Tip28_PrintsPeopleOver20WithAnELaterInTheName()
        {
            string rows = "INSERT INTO Person (Name, Age) VALUES ('Peter', 30);\n"
                + "INSERT INTO Person (Name, Age) VALUES ('Ed', 35);\n"
                + "INSERT INTO Person (Name, Age) VALUES ('Ben', 19);\n"
                + "INSERT INTO Person (Name, Age) VALUES ('Tom', 50);\n"
                + "INSERT INTO Person (Name, Age) VALUES ('Steve', 21);\n";
            string server = Path.Combine(Run.Root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
            string schema = Path.Combine(Run.Root, "014_Tip28", "Temp.sql");
            using (var sqlServer = new Run("dotnet", Run.Quote(server) + " " + Run.Quote(schema) + " people.sql",
                folder => File.WriteAllText(Path.Combine(folder, "people.sql"), rows)))
            {
                Assert.True(sqlServer.WaitFor("Listening"), sqlServer.Output);
                Assert.Equal(0, RunToEnd("014_Tip28", out string output));
                // Ed is old enough but its E is the first letter, Ben is 19, and Tom has no e,
                // which leaves Peter and Steve.
                Assert.Equal(Lines("Name:Peter\tAge:30", "Name:Steve\tAge:21"), output);
            }
        }

        [Fact]
        public void Tip78_StatusThreadRunsBesideBusyThreads()
        {
            using (var run = new Run("015_Tip78"))
            {
                // The test does not wait for the program to end: it waits up to 120 seconds for
                // the line, and Dispose kills the program if it is still running.
                Assert.True(run.WaitFor("T201正在执行\n", 120), run.Output);
            }
        }

        [Fact]
        public void Tip89_PrintsTotalOfUnsynchronisedIncrements()
        {
            Assert.Equal(0, RunToEnd("016_Tip89", out string output));
            // Lost updates make the total differ between runs, so only a range is checked, with
            // both bounds inclusive.
            long total = long.Parse(output.Trim());
            Assert.InRange(total, 1, 10000000);
        }

        [Fact]
        public void Tip41_PrintsProgressFrom99DownTo0()
        {
            Assert.Equal(0, RunToEnd("017_Tip41", out string output));
            Assert.Equal(Lines(Enumerable.Range(0, 100).Reverse().Select(i => i.ToString()).ToArray()), output);
        }

        [Fact]
        public void Tip10_PrintsSalariesInBaseSalaryOrder()
        {
            Assert.Equal(0, RunToEnd("018_Tip10", out string output));
            // Ordered by BaseSalary ascending, 1000, 2000, 3000, although the bonuses run the
            // other way.
            Assert.Equal(Lines("Jeffry\t1000", "Rose\t2000", "Mike\t3000"), output);
        }

        [Fact]
        public void Tip13_FormatsPersonThroughFormatterAndIFormattable()
        {
            Assert.Equal(0, RunToEnd("019_Tip13", out string output));
            Assert.Equal(Lines("Lena Wu", "Wu Lena", "Lena Wu", "Wu Lena : NB123", "Wu Lena", "Lena Wu", "Wu Lena : NB123"), output);
        }

        [Fact]
        public void Tip25_NulledStaticFieldEndsWithNullReferenceException()
        {
            Assert.NotEqual(0, RunToEnd("020_Tip25", out string output));
            Assert.Contains("System.NullReferenceException", output);
        }

        [Fact]
        public void Tip54_HandlersSeeTheNewName()
        {
            Assert.Equal(0, RunToEnd("021_Tip54", out string output));
            Assert.Equal(Lines("Mike", "Rose"), output);
        }

        [Fact]
        public void Tip76_EnterStopsBothCounters()
        {
            using (var run = new Run("022_Tip76"))
            {
                // Still running half a second on means it is waiting for Enter; after Enter, each
                // counter prints its final count.
                Assert.True(run.Waiting());
                run.Send("");
                Assert.Equal(0, run.Finish());
                Assert.Matches(new Regex(@"^t1Num:\d+\nt2Num:\d+\n$"), run.Output);
            }
        }

        [Fact]
        public void Tip92_RenamesEmployeeThroughReadOnlyList()
        {
            Assert.Equal(0, RunToEnd("023_Tip92", out string output));
            Assert.Equal("Jordan Sample\n", output);
        }
    }
}
