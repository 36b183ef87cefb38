/*
 * Student's GetSex returns false for every instance, since it reads no state.
 */
namespace Tip101
{
    public class Student
    {
        public bool GetSex()
        {
            return false;
        }
    }
}
