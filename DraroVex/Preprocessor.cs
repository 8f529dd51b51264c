/*
 * Filters conditional blocks out of C++ or XML text. Each block opens with a marker carrying an
 * ifdef, ifndef or if directive and closes with a marker holding endif, and a block's body is
 * copied without its markers only when its directive holds. Invoke stores the text in a shared
 * field and calls ProccessMacros repeatedly, which finds markers with FindOpenMacro and
 * FindCloseMacro, recurses into nested blocks and passes directive text to EvaluateDirective.
 * Expressions are parsed by recursive descent over index spans, and any syntax error raises a
 * PreprocessorException, which Invoke turns into a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace DraroVex
{
    public enum SourceType
    {
        Cpp,
        Xml
    };

    public class Preprocessor
    {
        private string input;
        private IDictionary<string, string> macros;

        private class MacroMarker
        {
            public string Start { get; set; } = string.Empty;
            public string End { get; set; } = string.Empty;
        }

        private class MacroMarkers
        {
            public MacroMarker Open { get; set; } = new MacroMarker();
            public MacroMarker Close { get; set; } = new MacroMarker();
        };

        /// <summary>
        /// A close marker is accepted only when the text between its start and end strings is
        /// exactly this word; any other closing text aborts processing.
        /// </summary>
        private readonly string closingDirective = "endif";

        private readonly MacroMarkers cppMarkers = new MacroMarkers()
        {
            Open = new MacroMarker() { Start = "/*@@*/#", End = "\r\n" },
            Close = new MacroMarker() { Start = "#", End = "/*@@*/\r\n" }
        };

        private readonly MacroMarkers xmlMarkers = new MacroMarkers()
        {
            Open = new MacroMarker() { Start = "<!-- @@#", End = " -->\r\n" },
            Close = new MacroMarker() { Start = "<!-- #", End = "@@ -->\r\n" }
        };

        private MacroMarkers markers;

        /// <summary>
        /// Half-open [Begin, End) index span into the input.
        /// </summary>
        private class Range
        {
            public int Begin { get; set; } = 0;
            public int End { get; set; } = 0;
        }

        /// <summary>
        /// Start covers the marker's opening string and End covers its closing string, so the
        /// directive text lies between Start.End and End.Begin.
        /// </summary>
        private class MacroEntry
        {
            public Range Start { get; set; } = new Range();
            public Range End { get; set; } = new Range();
        }

        /// <summary>
        /// Picks the marker set by source type. The macros dictionary is used only for key lookups;
        /// its values are never read in this class.
        /// </summary>
        public Preprocessor(IDictionary<string, string> macros, SourceType sourceType)
        {
            this.macros = macros;
            switch(sourceType) {
                case SourceType.Cpp:
                    this.markers = cppMarkers;
                    break;
                case SourceType.Xml:
                    this.markers = xmlMarkers;
                    break;
            }
        }

        /// <summary>
        /// Returns true with the filtered text, or false with an empty string when a
        /// PreprocessorException occurs. The marker helpers read the input field assigned here.
        /// </summary>
        public bool Invoke(string inputText, out string outputText)
        {
            try
            {
                input = inputText;
                StringBuilder output = new StringBuilder();
                // Each call returns the index just past one top-level block, or n once no open
                // marker remains, which ends the loop.
                for (int i = 0, n = input.Length; i != n; i = ProccessMacros(true, i, n, output)) ;
                outputText = output.ToString();
                return true;
            }
            catch (PreprocessorException exc)
            {
                outputText = string.Empty;
                System.Diagnostics.Trace.WriteLine("Exception: " + exc.Message + "\nStack:\n" + exc.StackTrace);
                return false;
            }
        }

        private int ProccessMacros(bool includeBlock, int begin, int end, StringBuilder output)
        {
            MacroEntry open = new MacroEntry();
            if (!FindOpenMacro(begin, end, open))
            {
                output.Append(input.Range(begin, end));
                return end;
            }
            output.Append(input.Range(begin, open.Start.Begin));
            string directive = input.Range(open.Start.End, open.End.Begin);
            // The incoming includeBlock is replaced here, so each block's own directive governs
            // its body, while the caller decides whether nested output is kept.
            includeBlock = EvaluateDirective(directive);
            int next = open.End.End;
            MacroEntry close = new MacroEntry();
            for (; ; )
            {
                // The first close after next may belong to a nested block; the position comparison
                // below sorts that out.
                if (!FindCloseMacro(next, end, close))
                    throw new PreprocessorException("Closing directive not found");
                if (!IsClosingDirective(close))
                    throw new PreprocessorException("Unexpected closing directive");
                MacroEntry nested = new MacroEntry();
                if (!FindOpenMacro(next, end, nested))
                    break;
                Debug.Assert(next <= close.Start.Begin);
                Debug.Assert(next <= nested.Start.Begin);
                // If the next open marker starts at or after this close marker, the close ends the
                // current block; otherwise that open marker begins a nested block, which must be
                // consumed first.
                int closeSize = close.Start.Begin - next;
                int openSize = nested.Start.Begin - next;
                if (openSize >= closeSize)
                    break;
                // Nested output is buffered so it is dropped when the enclosing block is excluded,
                // even if the nested directive itself holds.
                StringBuilder s = new StringBuilder();
                next = ProccessMacros(includeBlock, next, end, s);
                if (includeBlock && 0 < s.ToString().Length)
                    output.Append(s.ToString());
            }
            // Appends the body tail after the last nested block, up to the close marker's start.
            if(includeBlock) output.Append(input.Range(next, close.Start.Begin));
            return close.End.End;
        }

        /// <summary>
        /// Fails if the open start string is missing, or if the end string is missing after it;
        /// entry may be partly written on failure.
        /// </summary>
        private bool FindOpenMacro(int begin, int end, MacroEntry entry)
        {
            entry.Start.Begin = input.Search(begin, end, markers.Open.Start);
            if (0 > entry.Start.Begin)
                return false;
            entry.Start.End = entry.Start.Begin + markers.Open.Start.Length;
            entry.End.Begin = input.Search(entry.Start.End, end, markers.Open.End);
            if (0 > entry.End.Begin)
                return false;
            entry.End.End = entry.End.Begin + markers.Open.End.Length;
            return true;
        }

        /// <summary>
        /// Finds the close end string first, then scans backwards from it for the nearest close
        /// start string, so for C++ the # right before endif is taken.
        /// </summary>
        private bool FindCloseMacro(int begin, int end, MacroEntry entry)
        {
            entry.End.Begin = input.Search(begin, end, markers.Close.End);
            if (0 > entry.End.Begin)
                return false;
            entry.End.End = entry.End.Begin + markers.Close.End.Length;
            int startBegin = input.ReverseSearch(entry.End.Begin, begin, markers.Close.Start);
            if (0 > startBegin)
                return false;
            entry.Start.Begin = startBegin;
            entry.Start.End = entry.Start.Begin + markers.Close.Start.Length;
            return true;
        }

        /// <summary>
        /// The length test runs first, so no substring is built for close markers of a different
        /// size.
        /// </summary>
        private bool IsClosingDirective(MacroEntry entry)
        {
            return (entry.End.Begin - entry.Start.End) == closingDirective.Length
                && input.Range(entry.Start.End, entry.End.Begin) == closingDirective;
        }

        /// <summary>
        /// Succeeds only when the keyword's first occurrence is the first non-blank text. The
        /// keyword must be followed by whitespace and a non-empty expression, whose trimmed span is
        /// written to range.
        /// </summary>
        bool TestDirective(string directive, string expectedDirective, ref Tuple<int, int> range)
        {
            int begin = directive.Search(0, directive.Length, expectedDirective);
            if (directive.TrimLeft(0, directive.Length) != begin)
                return false;
            int keywordEnd = begin + expectedDirective.Length;
            if (directive.Length == keywordEnd || !char.IsWhiteSpace(directive[keywordEnd]))
                throw new PreprocessorException("Invalid directive syntax");
            // The increment skips the single whitespace character just checked, and TrimRange
            // removes any further padding.
            range = directive.TrimRange(++keywordEnd, directive.Length);
            if (range.Item1 == range.Item2)
                throw new PreprocessorException("Directive requires expression");
            return true;
        }

        /// <summary>
        /// The whole trimmed expression is the macro name; for example, ifdef DEBUG looks up DEBUG.
        /// </summary>
        private bool EvaluateIfdef(string directive, int begin, int end)
        {
            string expr = directive.Range(begin, end);
            return macros.ContainsKey(expr);
        }

        private bool EvaluateIfndef(string directive, int begin, int end)
        {
            string expr = directive.Range(begin, end);
            return !macros.ContainsKey(expr);
        }

        private void EnsureNext(int begin, int end)
        {
            if (begin == end)
                throw new PreprocessorException("Invalid expression syntax");
        }

        /// <summary>
        /// On entry, end bounds the search; on return, it is just past the matching ')'. The inner
        /// EvaluateIf moves innerEnd to the ')' where it stops, and if it runs to the bound
        /// instead, EnsureNext throws.
        /// </summary>
        private bool EvaluateBraces(string directive, int begin, ref int end)
        {
            Debug.Assert('(' == directive[begin]);
            EnsureNext(++begin, end);
            int innerEnd = end;
            bool res = EvaluateIf(directive, begin, ref innerEnd);
            innerEnd = directive.TrimLeft(innerEnd, end);
            EnsureNext(innerEnd, end);
            if (')' != directive[innerEnd])
                throw new PreprocessorException("Unmatched brace detected");
            end = innerEnd + 1;
            return res;
        }

        /// <summary>
        /// Consumes at most one '!'; a second one reaches FetchMacroValue and fails its 'defined'
        /// check.
        /// </summary>
        private bool FetchNot(string directive, ref int begin, int end)
        {
            begin = directive.TrimLeft(begin, end);
            EnsureNext(begin, end);
            if ('!' == directive[begin])
            {
                begin = directive.TrimLeft(begin + 1, end);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses defined ( NAME ) with optional blanks, where NAME runs to the first blank or ')'.
        /// Sets end just past ')' and returns whether NAME is a key of macros.
        /// </summary>
        private bool FetchMacroValue(string directive, int begin, ref int end)
        {
            string keyword = "defined";
            begin = directive.TrimLeft(begin, end);
            int r = directive.Search(begin, end, keyword);
            if (r != begin)
                throw new PreprocessorException("'defined' keyword expected");
            r += keyword.Length;
            r = directive.TrimLeft(r, end);
            EnsureNext(r, end);
            if ('(' != directive[r])
                throw new PreprocessorException("Open brace expected");
            r = directive.TrimLeft(++r, end);
            EnsureNext(r, end);
            int macroEnd = r;
            while (macroEnd != end && !char.IsWhiteSpace(directive[macroEnd]) && ')' != directive[macroEnd])
                ++macroEnd;
            string macro = directive.Range(r, macroEnd);
            r = directive.TrimLeft(macroEnd, end);
            EnsureNext(r, end);
            if (')' != directive[r])
                throw new PreprocessorException("Closing brace expected");
            end = r + 1;
            return macros.ContainsKey(macro);
        }

        /// <summary>
        /// Parses one optionally negated term, either a braced sub-expression or defined(NAME),
        /// then an optional || or &amp;&amp; followed by the rest. andPrefix carries the AND of the
        /// preceding terms, so &amp;&amp; binds tighter than ||. For A &amp;&amp; B || C, the call
        /// on B || C gets andPrefix A, computes B &amp;&amp; A, then ORs with C. Every term is
        /// parsed even when the result is already decided, so syntax errors still throw.
        /// </summary>
        bool EvaluateIf(string directive, int begin, ref int end, bool andPrefix = true)
        {
            begin = directive.TrimLeft(begin, end);
            EnsureNext(begin, end);
            bool isNot = FetchNot(directive, ref begin, end);
            bool res;
            int i = end;
            if ('(' == directive[begin])
                res = EvaluateBraces(directive, begin, ref i);
            else
                res = FetchMacroValue(directive, begin, ref i);
            res = (res ^ isNot) && andPrefix;
            i = directive.TrimLeft(i, end);
            if (i == end) return res;
            bool isOrOp = false;
            if ('|' == directive[i])
            {
                EnsureNext(++i, end);
                if ('|' != directive[i])
                    throw new PreprocessorException("Incomplete OR operator");
                ++i;
                isOrOp = true;
            }
            else if ('&' == directive[i])
            {
                EnsureNext(++i, end);
                if ('&' != directive[i])
                    throw new PreprocessorException("Incomplete AND operator");
                ++i;
            }
            else if (')' == directive[i])
            {
                // A ')' ends this level. end is moved to it through the ref chain, so the
                // enclosing EvaluateBraces can check it.
                end = i;
                return res;
            }
            i = directive.TrimLeft(i, end);
            EnsureNext(i, end);
            // After ||, the rest starts a fresh AND chain with andPrefix true; after &&, it
            // inherits res.
            bool next = EvaluateIf(directive, i, ref end, isOrOp || res);
            return isOrOp ? res | next : next;
        }

        /// <summary>
        /// ifdef and ifndef are tried before if because if is a prefix of both. Tested first, if
        /// would see the following letter instead of whitespace and throw.
        /// </summary>
        private bool EvaluateDirective(string directive)
        {
            Tuple<int, int> directiveRange = new Tuple<int, int>(0,0);
            if (TestDirective(directive, "ifdef", ref directiveRange))
                return EvaluateIfdef(directive, directiveRange.Item1, directiveRange.Item2);
            if (TestDirective(directive, "ifndef", ref directiveRange))
                return EvaluateIfndef(directive, directiveRange.Item1, directiveRange.Item2);
            if (TestDirective(directive, "if", ref directiveRange))
            {
                int end = directiveRange.Item2;
                return EvaluateIf(directive, directiveRange.Item1, ref end);
            }
            throw new PreprocessorException("Unrecognized directive");
        }
    }
}
