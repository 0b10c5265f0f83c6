using System;

namespace Parser.Grammars
{
    /// <summary>
    /// leftstr and rightstr: a length past the end of the string gives the whole string.
    /// </summary>
    static class StringExtensions
    {
        public static string Left(this string s, int length)
        {
            return s.Substring(0, Math.Min(length, s.Length));
        }

        public static string Right(this string s, int length)
        {
            return s.Substring(s.Length - Math.Min(length, s.Length));
        }
    }
}
