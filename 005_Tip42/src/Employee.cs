/*
 * Base type that holds a name in one field, read and written through a plain property.
 */
namespace Tip42
{
    class Employee
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
