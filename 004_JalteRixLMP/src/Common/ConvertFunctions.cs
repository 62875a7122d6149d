/*
 * Small conversions shared by the classes: booleans to and from integer text, strings into
 * SecureString, and Windows file-time numbers into local DateTime values. The string form of
 * ConvertUTCToDateTime reads Modified values that were written as ToFileTimeUtc text.
 */
using System;
using System.Security;

namespace JalteRix.LMP.Common
{
    public static class ConvertFunctions
    {
        public static string BooleanToString(bool BoolValue)
        {
            return (BoolValue ? "1" : "0");
        }

        /// <summary>
        /// Blank input, including all-whitespace text, gives an empty SecureString, so "   " does
        /// not keep its spaces.
        /// </summary>
        public static SecureString ConvertStringToSecureString(string StringValue)
        {
            SecureString RetValue = new SecureString();

            // Nothing to do
            if (string.IsNullOrWhiteSpace(StringValue))
            {
                return RetValue;
            }

            // Convert each character into secure string
            foreach (char Character in StringValue.ToCharArray())
            {
                RetValue.AppendChar(Character);
            }

            return RetValue;
        }

        /// <summary>
        /// Any integer text counts, and nonzero means true: "1" and "-3" give true, "0" gives
        /// false, and "true" gives false because it is not an integer.
        /// </summary>
        public static bool StringToBoolean(string StringValue)
        {
            try
            {
                int iVal;

                if (Int32.TryParse(StringValue, out iVal))
                {
                    return Convert.ToBoolean(iVal);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 0 stands for no date and maps to DateTime.MinValue; other values are read as UTC file
        /// time and shifted to the current local zone.
        /// </summary>
        public static DateTime ConvertUTCToDateTime(long UtcDateTime)
        {
            if (UtcDateTime == 0)
            {
                return DateTime.MinValue;
            }
            return System.TimeZone.CurrentTimeZone.ToLocalTime(DateTime.FromFileTimeUtc(UtcDateTime));
        }

        public static DateTime ConvertUTCToDateTime(string UtcDateTime)
        {
            if (string.IsNullOrEmpty(UtcDateTime))
            {
                return ConvertUTCToDateTime(0);
            }
            // Non-numeric text makes Convert.ToInt64 throw FormatException, which is not caught
            // here.
            return ConvertUTCToDateTime(Convert.ToInt64(UtcDateTime));
        }
    }
}
