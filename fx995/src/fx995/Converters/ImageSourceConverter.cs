/*
 * Turns a bound string into an image loaded from the embedded resource of that name. Any
 * non-string value, including null, yields null, and converting back is not supported.
 */
using System;

using System.Globalization;

using Xamarin.Forms;



namespace fx995.Converters

{

    public class ImageSourceConverter : IValueConverter

    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)

        {

            if (value is string)

            {

                return ImageSource.FromResource(value as string);

            }

            return null;

        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)

        {

            throw new NotImplementedException();

        }

    }

}
