/*
 * Decides which listed template files survive the macro conditions, and rewrites single files
 * through the DraroVex Preprocessor using the same macros. ForEach runs the whole definition once
 * in C++ mode and then matches each original line against the surviving lines. Preprocess picks
 * XML or C++ markers by extension, keeps the file's detected encoding, and writes only on success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DraroVex;

namespace DraroVexHandler
{
    // Reads the template's TemplateFiles.txt and preprocesses its files in place.
    public class TemplateFilesProcessor
    {
        /// <summary>
        /// Extensions compared lower-cased; any other file is treated as C++.
        /// </summary>
        private static readonly string[] XmlExtensions = { ".xml", ".htm", ".html", ".manifest", ".mfcribbon-ms" };
        private static readonly string Marker = "/*@@*/";

        private readonly string[] definition;
        private readonly Dictionary<string, string> macros;

        public TemplateFilesProcessor(string[] definition, Dictionary<string, string> macros)
        {
            this.definition = definition;
            this.macros = macros;
        }

        // Calls action(name, include) for each file that TemplateFiles.txt lists, in order.
        public void ForEach(Action<string, bool> action)
        {
            string keptText;

            new Preprocessor(macros, SourceType.Cpp).Invoke(String.Join("\r\n", definition) + "\r\n", out keptText);

            // Membership is by whole-line text, so identical lines in different blocks share one
            // answer.
            HashSet<string> keptLines = new HashSet<string>(keptText.Split(new string[] { "\r\n" }, StringSplitOptions.None));

            foreach (string line in definition)
            {
                if (!String.IsNullOrWhiteSpace(line) && !line.Contains(Marker))
                {
                    // The untrimmed line is compared with the kept output, and only the callback
                    // gets the trimmed name.
                    action(line.Trim(), keptLines.Contains(line));
                }
            }
        }

        public bool Preprocess(string inputFile, string outputFile)
        {
            // For example "ribbon.mfcribbon-ms" gives ".mfcribbon-ms", so Xml, while "App.cpp"
            // gives Cpp.
            SourceType sourceType = XmlExtensions.Contains(Path.GetExtension(inputFile).ToLowerInvariant()) ? SourceType.Xml : SourceType.Cpp;
            string input;
            Encoding encoding;

            // UTF-8 without BOM is the fallback, and CurrentEncoding read after ReadToEnd reflects
            // any BOM found, so the rewrite keeps the original encoding.
            using (StreamReader reader = new StreamReader(inputFile, new UTF8Encoding(false), true))
            {
                input = reader.ReadToEnd();
                encoding = reader.CurrentEncoding;
            }

            string output;

            // Nothing is written on failure, so input and output may be the same path and the file
            // stays as it was.
            if (!new Preprocessor(macros, sourceType).Invoke(input, out output))
            {
                return false;
            }

            File.WriteAllText(outputFile, output, encoding);
            return true;
        }
    }
}
