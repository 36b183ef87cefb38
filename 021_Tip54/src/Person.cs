using System;

namespace Tip54
{
    [Serializable]
    class Person
    {
        public int Age { get; set; }

        private string name;
        public string Name
        {
            set
            {
                // Handlers run before the new value is stored, so Name still returns the old
                // value.
                if (NameChanged != null)
                {
                    NameChanged(this, null);
                }
                name = value;
            }

            get
            {
                return name;
            }
        }

        public event EventHandler NameChanged;
    }
}
