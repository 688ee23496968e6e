using System;
using System.Windows.Data;

namespace MySemanticSearch.Formatters
{
    /// <summary>
    /// Format the score for displaying.
    /// </summary>
    public class ScoreFormatter : IValueConverter
    {
        /// <summary>
        /// Converts a score indicating the score for debugging purpose.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast requires a boxed double. A float, an int or null throws here.
            var score = (double)value; 

            // A score of exactly 0 is shown as an empty field instead of "0".
            if (score == 0)
            {
                return null;
            }
            
             return score;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverses Convert, so an empty target maps back to 0. That 0 is a boxed int, not a
            // double.
            if (value == null)
            {
                return 0;
            }

            return value;
        }
    }
}
