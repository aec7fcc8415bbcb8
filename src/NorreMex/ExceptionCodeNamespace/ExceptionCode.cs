/*
 * Holds NMEA error codes with descriptions as shared static instances and converts them to and
 * from plain ints. The static constructor fills the fields, Codes gathers them by reflection on
 * first use, and the int-to-ExceptionCode conversion searches that list, falling back to
 * UnknowException. Equality, hashing and the comparison operators look only at Code, so an
 * instance matches a plain int of the same value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;


namespace NorreMex.ExceptionCodeNamespace
{
    /// <summary>
    /// Код исключения
    /// </summary>
    public class ExceptionCode
    {
        public readonly int Code;
        /// <summary>
        /// Kept by the parameterless constructor, which leaves Code at 0.
        /// </summary>
        public readonly string Description = "Unknow exception";

        public ExceptionCode() { }
        public ExceptionCode(int code, string description)
        {
            Description = description;
            Code = code;
        }

        static ExceptionCode()
        {
            NmeaWrongMessageFormat = new ExceptionCode(-32800, "NMEA: wrong message format");
            NmeaNoMethod = new ExceptionCode(-32801, "NMEA: target method did not found");
            NmeaParametersParsing = new ExceptionCode(-32802, "NMEA: parameters' parsing exception");
            NmeaCRCSplitter = new ExceptionCode(-32803, "NMEA: CRC splitter exception");
            NmeaCRC = new ExceptionCode(-30804, "NMEA: CRCs are not equal");
            NmeaSenderMethod = new ExceptionCode(-30805, "NMEA: wrong Sender-Method parameter length");
            NmeaWrongParametersLength = new ExceptionCode(-30806, "NMEA: wrong parameters length");

            // UnknowException has Code 0 and the default description.
            UnknowException = new ExceptionCode();
        }

        public static ExceptionCode[] Codes
        {
            get
            {
                if (codes == null)
                {
                    // UnknowException is public and static too, so it lands in the list as well,
                    // and converting 0 finds it there.
                    var fieldInfos = typeof(ExceptionCode).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField);
                    Type exceptionCodeType = typeof(ExceptionCode);


                    // The array is built once and cached, so later reads return the same array.
                    codes = fieldInfos.Where(fieldInfo => fieldInfo.FieldType == exceptionCodeType)
                                      .Select(fieldInfo => ((ExceptionCode)fieldInfo.GetValue(null))).ToArray();
                }

                return codes;
            }
        }

        public static readonly ExceptionCode UnknowException;
        private static ExceptionCode[] codes;

        public static ExceptionCode NmeaWrongMessageFormat;
        public static ExceptionCode NmeaNoMethod;
        public static ExceptionCode NmeaParametersParsing;
        public static ExceptionCode NmeaCRCSplitter;
        public static ExceptionCode NmeaCRC;
        public static ExceptionCode NmeaSenderMethod;
        public static ExceptionCode NmeaWrongParametersLength;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            var type = obj.GetType();
            // Only a boxed int or an exact ExceptionCode can match; a derived type returns false
            // even with an equal Code.
            if (type == typeof(int))
            {
                return this.Code == (int)obj;
            }

            if (type == typeof(ExceptionCode))
            {
                return this.Code == ((ExceptionCode)obj).Code;
            }

            return false;
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "{0}: {1}", Code, Description);
        }

        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }

        public String ToJson()
        {
            // Only the number goes into JSON; the description is left out.
            return String.Format(CultureInfo.InvariantCulture, "{0}", Code);
        }

        public String ToNmea()
        {
            // For example, NmeaNoMethod gives "-32801,NMEA: target method did not found".
            return String.Format(CultureInfo.InvariantCulture, "{0},{1}", Code, Description);
        }

        public static implicit operator ExceptionCode(int value)
        {
            // An unmatched value such as 12345 yields the shared UnknowException, not a new
            // instance carrying 12345.
            var exceptionCode = Codes.Where(code => code.Code == value).FirstOrDefault();
            return exceptionCode == null ? UnknowException : exceptionCode;
        }

        public static implicit operator int(ExceptionCode value)
        {
            // A null value throws NullReferenceException here.
            return value.Code;
        }

        public static bool operator ==(ExceptionCode exceptionCode, int value)
        {
            // A null reference never equals any int, and != returns true for it.
            if ((object)exceptionCode == null)
            {
                return false;
            }

            return exceptionCode.Code == value;
        }

        public static bool operator !=(ExceptionCode exceptionCode, int value)
        {
            if ((object)exceptionCode == null)
            {
                return true;
            }

            return exceptionCode.Code != value;
        }
    }
}
