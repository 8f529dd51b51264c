/*
 * Exercises TemplateFilesProcessor on a TemplateFiles.txt-style list where only USE_RIBBON is
 * defined, and on files in a fresh temp folder. xUnit builds the class per test, so each test gets
 * its own folder and processor, and Dispose deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraroVexHandler;
using Xunit;

namespace Wizard.Tests
{
    public class TemplateFilesProcessorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly TemplateFilesProcessor processor;

        public TemplateFilesProcessorTests()
        {
            Directory.CreateDirectory(folder);

            string[] definition =
            {
                "$projectname$.cpp",
                "",
                "/*@@*/#ifdef USE_RIBBON",
                "res/ribbon.mfcribbon-ms",
                "/*@@*/#if defined(USE_CHART) && !defined(USE_RIBBON)",
                "ChartView.cpp",
                "#endif/*@@*/",
                "/*@@*/#ifndef USE_CHART",
                "BlankView.cpp",
                "#endif/*@@*/",
                "#endif/*@@*/",
                "/*@@*/#ifdef USE_SKINFRAMEWORK",
                "Skin.cpp",
                "#endif/*@@*/",
                "Resource.h"
            };

            processor = new TemplateFilesProcessor(definition, new Dictionary<string, string> { { "USE_RIBBON", "" } });
        }

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void ForEachReportsEachListedFileWithWhetherItIsKept()
        {
            List<string> files = new List<string>();

            processor.ForEach((name, include) => files.Add(name + (include ? " +" : " -")));

            // ChartView needs USE_CHART, which is undefined, so it is dropped. BlankView needs it
            // absent within USE_RIBBON, so it is kept, and Skin is dropped. "$projectname$" comes
            // back unexpanded.
            Assert.Equal(new[] { "$projectname$.cpp +", "res/ribbon.mfcribbon-ms +", "ChartView.cpp -", "BlankView.cpp +", "Skin.cpp -", "Resource.h +" }, files);
        }

        [Fact]
        public void PreprocessRewritesFilesWithTheMarkersOfTheirKind()
        {
            string cpp = Path.Combine(folder, "App.cpp");
            string xml = Path.Combine(folder, "ribbon.mfcribbon-ms");

            File.WriteAllText(cpp, "a\r\n/*@@*/#ifdef USE_RIBBON\r\nribbon\r\n#endif/*@@*/\r\n<!-- @@#ifdef USE_RIBBON -->\r\n");
            File.WriteAllText(xml, "<a>\r\n<!-- @@#ifndef USE_RIBBON -->\r\n<b/>\r\n<!-- #endif@@ -->\r\n/*@@*/#ifdef X\r\n");

            Assert.True(processor.Preprocess(cpp, cpp));
            Assert.True(processor.Preprocess(xml, xml));
            Assert.Equal("a\r\nribbon\r\n<!-- @@#ifdef USE_RIBBON -->\r\n", File.ReadAllText(cpp));
            Assert.Equal("<a>\r\n/*@@*/#ifdef X\r\n", File.ReadAllText(xml));
        }

        [Fact]
        public void PreprocessLeavesAFileItCannotProcessAsItWas()
        {
            string cpp = Path.Combine(folder, "App.cpp");
            // The missing #endif makes preprocessing fail, and the file must stay byte-for-byte
            // unchanged.
            string text = "a\r\n/*@@*/#ifdef USE_RIBBON\r\nribbon\r\n";

            File.WriteAllText(cpp, text);

            Assert.False(processor.Preprocess(cpp, cpp));
            Assert.Equal(text, File.ReadAllText(cpp));
        }
    }
}
