/*
 * Holds an int RMB amount; + adds the left amount into the right operand and returns that same
 * object.
 */
namespace Tip9
{
    class Salary
    {
        private int _RMB;

        public int RMB
        {
            get { return _RMB; }
            set { _RMB = value; }
        }

        //s1.RMB not changed, s2.RMB modify
        public static Salary operator +(Salary s1, Salary s2)
        {
            s2.RMB += s1.RMB;
            return s2;
        }
    }
}
