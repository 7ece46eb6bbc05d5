/*
 * WPF value converters that turn a stored payment-mode code into the text shown in a binding.
 * ModePaiementConverter looks the code up in TvaHelper's payment-mode list and returns its Text,
 * while ModePaiementIRConverter looks it up in AppHelper's list and returns its Key; both are
 * one-way.
 */
using SimpleEdi.Helper;
using System;
using System.Linq;

namespace SimpleEdi.Converter
{
    public class ModePaiementConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // The value is matched through its string form, so an int 2 and the string "2" both
            // select "Chèques".
            return TvaHelper.GetListModePaiements().Where(a => a.Value == value.ToString()).FirstOrDefault().Text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


    class ModePaiementIRConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            return AppHelper.GetListMoyenDePaiements().Where(a => a.Value == value.ToString()).FirstOrDefault().Key;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
