/*
 * Shows readonly fields holding an int and a Student reference, each set once by its constructor.
 */
namespace Tip6
{
    class Program
    {
        static void Main(string[] args)
        {
            Sample sample = new Sample(200);
            Sample2 sample2;
            Student student = new Student();
            student.Age = 10;
            sample2 = new Sample2(student);
        }

        private class Sample
        {
            /// <summary>
            /// May be assigned only in a declaration or constructor.
            /// </summary>
            public readonly int ReadOnlyValue;
            public Sample(int value)
            {
                ReadOnlyValue = value;
            }
        }
        private class Sample2
        {
            /// <summary>
            /// Only the reference is fixed; the Student it points to can still have its Age
            /// changed.
            /// </summary>
            public readonly Student ReadOnlyValue;
            public Sample2(Student value)
            {
                ReadOnlyValue = value;
            }
        }
    }
}
