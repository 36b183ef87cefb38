/*
 * Stores a person's age and name, and raises NameChanged after every Name assignment, even one
 * that repeats the current value.
 */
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
                name = value;
                // With no subscribers the event is null, so raising it unchecked would throw.
                if (NameChanged != null)
                {
                    NameChanged(this, EventArgs.Empty);
                }
            }

            get
            {
                return name;
            }
        }

        public event EventHandler NameChanged;
    }
}
