/*
 * Checks the DraroVex Preprocessor against one shared macro set, where A is defined with an empty
 * value, B is "1" and C is absent. Run asserts Invoke's boolean and returns its output. The tests
 * cover nested conditions, the marker style for each source type, and malformed directives.
 */
using System.Collections.Generic;
using DraroVex;
using Xunit;

namespace Wizard.Tests
{
    public class PreprocessorTests
    {
        /// <summary>
        /// Only the key counts: A's empty value still makes "#ifdef A" hold.
        /// </summary>
        private static readonly Dictionary<string, string> Macros = new Dictionary<string, string> { { "A", "" }, { "B", "1" } };

        private static string Run(SourceType sourceType, string input, bool expectedResult)
        {
            string output;

            Assert.Equal(expectedResult, new Preprocessor(Macros, sourceType).Invoke(input, out output));
            return output;
        }

        [Fact]
        public void CppTemplateKeepsTheBlocksWhoseConditionsHold()
        {
            // "ifdef_C" shows that a name containing C is not taken for C. "(defined(C) ||
            // defined(A)) && !defined(C)" is (false||true)&&true, so "if" is kept. Its nested
            // "defined(C) || !(defined(A) && defined(B))" is false||!true, so it is dropped.
            string input =
                "begin\r\n" +
                "/*@@*/#ifdef A\r\nifdef A\r\n#endif/*@@*/\r\n" +
                "/*@@*/#ifndef C\r\nifndef C\r\n#endif/*@@*/\r\n" +
                "/*@@*/#ifndef A\r\nifndef A\r\n#endif/*@@*/\r\n" +
                "/*@@*/#ifndef ifdef_C\r\nifndef ifdef_C\r\n#endif/*@@*/\r\n" +
                "/*@@*/#if (defined(C) || defined(A)) && !defined(C)\r\nif\r\n" +
                    "/*@@*/#ifdef B\r\nnested B\r\n#endif/*@@*/\r\n" +
                    "/*@@*/#if defined(C) || !(defined(A) && defined(B))\r\nnested if\r\n#endif/*@@*/\r\n" +
                "#endif/*@@*/\r\n" +
                "/*@@*/#if defined(C) && defined(A)\r\nif C\r\n" +
                    "/*@@*/#ifdef A\r\nnested in a dropped block\r\n#endif/*@@*/\r\n" +
                "#endif/*@@*/\r\n" +
                "/*@@*/#if defined(C) && defined(A) || defined(B)\r\nand before or\r\n#endif/*@@*/\r\n" +
                "end\r\n";

            // Directive lines are removed. A block inside a dropped block goes too, even when its
            // own condition holds. "defined(C) && defined(A) || defined(B)" is
            // (false&&true)||true, so && binds tighter.
            Assert.Equal("begin\r\nifdef A\r\nifndef C\r\nifndef ifdef_C\r\nif\r\nnested B\r\nand before or\r\nend\r\n", Run(SourceType.Cpp, input, true));
        }

        [Fact]
        public void XmlTemplateUsesXmlMarkers()
        {
            string input =
                "<a>\r\n" +
                "<!-- @@#ifdef A -->\r\n<b/>\r\n<!-- #endif@@ -->\r\n" +
                "<!-- @@#if !defined(A) -->\r\n<c/>\r\n<!-- #endif@@ -->\r\n" +
                "/*@@*/#ifdef C\r\n<d/>\r\n#endif/*@@*/\r\n" +
                "</a>\r\n";

            Assert.Equal("<a>\r\n<b/>\r\n/*@@*/#ifdef C\r\n<d/>\r\n#endif/*@@*/\r\n</a>\r\n", Run(SourceType.Xml, input, true));
        }

        /// <summary>
        /// These are an unknown directive, #ifdef with no name or only a space, an unbalanced
        /// parenthesis and a lone "|".
        /// </summary>
        [Theory]
        [InlineData("/*@@*/#ifdef A\r\nno endif\r\n")]
        [InlineData("/*@@*/#define A\r\nunknown\r\n#endif/*@@*/\r\n")]
        [InlineData("/*@@*/#ifdef\r\nno expression\r\n#endif/*@@*/\r\n")]
        [InlineData("/*@@*/#ifdef \r\nno expression\r\n#endif/*@@*/\r\n")]
        [InlineData("/*@@*/#if (defined(A)\r\nunmatched brace\r\n#endif/*@@*/\r\n")]
        [InlineData("/*@@*/#if defined(A) | defined(B)\r\nincomplete operator\r\n#endif/*@@*/\r\n")]
        public void MalformedDirectiveFailsWithEmptyOutput(string input)
        {
            // Even the leading "text" line is lost: failure gives empty output, not partial
            // output.
            Assert.Equal(string.Empty, Run(SourceType.Cpp, "text\r\n" + input, false));
        }
    }
}
