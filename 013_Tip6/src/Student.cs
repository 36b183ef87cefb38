/*
 * Holds a mutable Age, used to show readonly reference-type fields.
 */
namespace Tip6
{
    class Student
    {
        public int Age { get; set; }
    }
}
