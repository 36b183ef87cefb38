/*
 * Extends Student with GetSexString, which maps GetSex's true or false result to one of two fixed
 * strings.
 */
namespace Tip101
{
    public static class StudentExtension
    {
        public static string GetSexString(this Student student)
        {
            return student.GetSex() ? "男D" : "女?";
        }
    }
}
