using System;
using System.Globalization;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Performs custom formatting of byte values.
    /// </summary>
    public sealed class ByteFormatter : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// Returns an object that provides formatting services for the specified type.
        /// </summary>
        /// <param name="formatType">An object that specifies the type of format object to return.</param>
        public object GetFormat(Type formatType)
        {
            // Returning itself only for ICustomFormatter is what makes string.Format(provider,
            // ...) send each argument to Format. Any other request gets null, so the default
            // formatting applies.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        /// <summary>
        /// Converts the value of a specified object to an equivalent string representation using specified format
        /// and culture-specific formatting information.
        /// </summary>
        /// <param name="format">A format string containing formatting specifications.</param>
        /// <param name="arg">An object to format.</param>
        /// <param name="formatProvider">An object that supplies format information about the current instance.</param>
        /// <returns>
        /// The string representation of the value of arg, formatted as specified by format and provider.
        /// </returns>
        /// <exception cref="FormatException">
        /// The format item in <paramref name="format"/> is invalid or is not supported.
        /// </exception>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Only numbers with no format string become byte units. "{0}" with 1536 gives "1.50
            // KB", while "{0:N0}" falls through to ordinary numeric formatting.
            if (IsNumber(arg) && string.IsNullOrEmpty(format))
            {
                if (arg is decimal)
                {
                    // A decimal is kept as decimal rather than converted to double, so its
                    // precision is not lost on the way.
                    return Format((decimal)arg);
                }

                return Format(Convert.ToDouble(arg, CultureInfo.InvariantCulture));
            }

            try
            {
                return HandleOtherFormats(format, arg);
            }
            catch (FormatException e)
            {
                // The original exception is kept as the inner exception, and the message names the
                // format string that failed.
                throw new FormatException(string.Format("The format of '{0}' is invalid.", format), e);
            }
        }

        /// <summary>
        /// Converts the value of a specified object to an equivalent string representation using specified format
        /// and culture-specific formatting information.
        /// </summary>
        /// <param name="format">A format string containing formatting specifications.</param>
        /// <param name="arg">An object to format.</param>
        /// <returns>
        /// The string representation of the value of arg, formatted as specified by format and provider.
        /// </returns>
        /// <exception cref="FormatException">
        /// The format item in <paramref name="format"/> is invalid or is not supported.
        /// </exception>
        private static string HandleOtherFormats(string format, object arg)
        {
            var formattable = arg as IFormattable;

            if (formattable != null)
            {
                // IFormattable values use the current culture, not the formatProvider passed to
                // Format.
                return formattable.ToString(format, CultureInfo.CurrentCulture);
            }

            // A null argument yields an empty string.
            return arg != null ? arg.ToString() : string.Empty;
        }

        /// <summary>
        /// Returns a <see cref="bool"/> indicating whether the specified
        /// input is a numeric type.
        /// </summary>
        /// <param name="value">The input value to check.</param>
        /// <returns>
        /// <see langword="true"/> if the specified value is a numeric type;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        private static bool IsNumber(object value)
        {
            return value is sbyte
                || value is byte
                || value is short
                || value is ushort
                || value is int
                || value is uint
                || value is long
                || value is ulong
                || value is float
                || value is double
                || value is decimal;
        }

        /// <summary>
        /// Formats the specified bytes.
        /// </summary>
        /// <param name="bytes">The input value in bytes.</param>
        public static string Format(double bytes)
        {
            double quantity;
            string unit;

            // Units step by 1024. For example, 1536 gives "1.50 KB" and 1048576 gives "1.00 MB".
            // Negative values stay in bytes, so -2048 gives "-2048.00 B". Values past the TB
            // threshold are not scaled further, so 2^50 gives "1024.00 TB".
            if (bytes < 1024)
            {
                quantity = bytes;
                unit = "B";
            }
            else if (bytes < 1048576) // 1024 * 1024
            {
                quantity = bytes / 1024;
                unit = "KB";
            }
            else if (bytes < 1073741824) // 1024 * 1024 * 1024
            {
                quantity = bytes / 1048576;
                unit = "MB";
            }
            else if (bytes < 1099511627776) // 1024 * 1024 * 1024 * 1024
            {
                quantity = bytes / 1073741824;
                unit = "GB";
            }
            else
            {
                quantity = bytes / 1099511627776;
                unit = "TB";
            }

            // No provider is passed here, so the decimal separator follows the current culture.
            return string.Format("{0:0.00} {1}", quantity, unit);
        }

        /// <summary>
        /// Formats the specified bytes.
        /// </summary>
        /// <param name="bytes">The input value in bytes.</param>
        private static string Format(decimal bytes)
        {
            decimal quantity;
            string unit;

            if (bytes < 1024)
            {
                quantity = bytes;
                unit = "B";
            }
            else if (bytes < 1048576) // 1024 * 1024
            {
                quantity = bytes / 1024;
                unit = "KB";
            }
            else if (bytes < 1073741824) // 1024 * 1024 * 1024
            {
                quantity = bytes / 1048576;
                unit = "MB";
            }
            else if (bytes < 1099511627776) // 1024 * 1024 * 1024 * 1024
            {
                quantity = bytes / 1073741824;
                unit = "GB";
            }
            else
            {
                quantity = bytes / 1099511627776;
                unit = "TB";
            }

            // The decimal branch uses the same thresholds and output shape as the double overload,
            // so both give identical text for the same value.
            return string.Format("{0:0.00} {1}", quantity, unit);
        }
    }
}
