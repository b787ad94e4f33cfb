/*
 * Picks one of two fixed hex colours from a bound value by parsing its text as a bool: true gives
 * the text colour, and anything else gives the background colour.
 */
using System;

using System.Globalization;

using Xamarin.Forms;



namespace fx995.Converters

{

    public class StatusColorConverter : IValueConverter

    {

        private readonly string BackgroundColor = "a5a687";

        private readonly string TextColor = "2d112a";



        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)

        {

            bool result;

            // Parsing the string form accepts both a real bool and the strings "true" or "false";
            // any text that does not parse falls back to false.
            if (!bool.TryParse(value.ToString(), out result))

            {

                result = false;

            }

            return result ? Color.FromHex(this.TextColor) : Color.FromHex(this.BackgroundColor);

        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)

        {

            throw new NotImplementedException();

        }

    }

}
