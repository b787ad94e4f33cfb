/*
 * XAML markup extension that returns the resource string for its Key. An empty or null Key returns
 * "Error1", and a key with no resource returns "Error2", so the gap shows on screen.
 */
using System;


using Xamarin.Forms;

using Xamarin.Forms.Xaml;



using fx995.Resources;



namespace fx995.Converters

{
    [ContentProperty("Key")]

    public class Translate : IMarkupExtension

    {

        public string Key { get; set; }



        public object ProvideValue(IServiceProvider serviceProvider)

        {

            if (string.IsNullOrEmpty(this.Key))

            {

                return "Error1";

            }

            else

            {

                return AppResources.ResourceManager.GetString(this.Key) ?? "Error2";

            }

        }

    }

}
