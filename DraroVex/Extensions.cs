/*
 * Index helpers over half-open [begin, end) spans of a string, which the preprocessor uses to find
 * markers, slice text and skip whitespace.
 */
using System;

namespace DraroVex
{
    static class Extensions
    {
        public static int Search(this string text, int begin, int end, string subString)
        {
            return text.IndexOf(subString, begin, end - begin);
        }

        /// <summary>
        /// Tests each start position from reverseBegin minus the pattern length down to reverseEnd
        /// inclusive, so a match must end at or before reverseBegin. For example, reverseBegin 10
        /// with "#" checks 9, 8 and so on, returning the nearest hit or -1.
        /// </summary>
        public static int ReverseSearch(this string text, int reverseBegin, int reverseEnd, string subString)
        {
            reverseBegin -= subString.Length;
            while (!(reverseEnd > reverseBegin))
            {
                if (0 <= text.IndexOf(subString, reverseBegin, subString.Length))
                    return reverseBegin;
                --reverseBegin;
            }
            return -1;
        }

        public static string Range(this string text, int begin, int end)
        {
            return text.Substring(begin, end - begin);
        }

        /// <summary>
        /// Returns (end, end) when the span is all whitespace, because begin then runs up to end.
        /// </summary>
        public static Tuple<int, int> TrimRange(this string text, int begin, int end)
        {
            while (begin != end && char.IsWhiteSpace(text[begin]))
                ++begin;
            int r = end;
            while (begin != r && char.IsWhiteSpace(text[r - 1]))
                --r;
            return new Tuple<int, int>(begin, r);
        }

        public static int TrimLeft(this string text, int begin, int end)
        {
            while (begin != end && char.IsWhiteSpace(text[begin]))
                ++begin;
            return begin;
        }
    }
}
