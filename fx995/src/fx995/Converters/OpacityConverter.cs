/*
 * Maps a bound bool to an opacity of 1.0 when true and 0.0 when false. A value that is not a bool,
 * including null, leaves the element fully opaque at 1.0.
 */
using System;

using System.Globalization;

using Xamarin.Forms;



namespace fx995.Converters

{

    public class OpacityConverter : IValueConverter

    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)

        {

            if (value is bool)

            {

                return ((bool)value) ? 1.0 : 0.0;

            }

            return 1.0;

        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)

        {

            throw new NotImplementedException();

        }

    }

}
