/*
 * Gives a person two string forms. The parameterless ToString yields first and last name. The
 * IFormattable overload lets an ICustomFormatter from the provider choose the text, passing the
 * person itself as the argument.
 */
using System;

namespace Tip13
{
    class Person : IFormattable
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IDCode { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1}", FirstName, LastName);
        }

        /// <summary>
        /// Hands the formatting to the provider's ICustomFormatter; without one, falls back to
        /// ToString().
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // A null provider, or one that offers no ICustomFormatter (CultureInfo is one), leads
            // to the plain first-and-last-name form.
            var formatter = formatProvider?.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
            if (formatter == null)
                return ToString();
            return formatter.Format(format, this, formatProvider);
        }
    }
}
