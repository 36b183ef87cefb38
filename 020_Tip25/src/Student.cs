/*
 * A mutable name-and-age record with no behaviour of its own.
 */
namespace Tip25
{
    class Student
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }
}
