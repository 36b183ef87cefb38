using System;

namespace Tip13
{
    class Program
    {
        static void Main(string[] args)
        {
            Person person = new Person();
            person.FirstName = "Lena";
            person.LastName = "Wu";
            person.IDCode = @"NB123";

            // person.ToString() with no arguments uses Person's own override.
            Console.WriteLine(person.ToString());

            var formatter=new PersonFomatter();
            // Calling Format directly skips GetFormat, and Format never reads its provider
            // argument, so null works here.
            Console.WriteLine(formatter.Format("Ch",person,null));
            Console.WriteLine(formatter.Format("Eg",person,null));
            Console.WriteLine(formatter.Format("ChM",person,null));

            Console.WriteLine(person.ToString("Ch", formatter));
            Console.WriteLine(person.ToString("Eg", formatter));
            Console.WriteLine(person.ToString("ChM", formatter));
        }
    }

    class PersonFomatter : IFormatProvider, ICustomFormatter
    {

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            var person = arg as Person;
            // Any argument that is not a Person, including null, yields an empty string instead of
            // throwing.
            if (person == null) return string.Empty;

            switch (format)
            {
                // With the sample data, "Ch" gives "Wu Lena" and "ChM" gives "Wu Lena : NB123".
                case "Ch":
                    return string.Format(@"{0} {1}", person.LastName, person.FirstName);
                case "Eg":
                    return string.Format(@"{0} {1}", person.FirstName, person.LastName);
                case "ChM":
                    return string.Format(@"{0} {1} : {2}", person.LastName, person.FirstName,person.IDCode);
                // An unrecognised format falls back to the "Eg" order, giving "Lena Wu".
                default:
                    return string.Format(@"{0} {1}", person.FirstName, person.LastName);
            }
        }
    }
}
