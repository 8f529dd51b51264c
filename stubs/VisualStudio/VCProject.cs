// Stand-in for Visual Studio's VC project engine (the object behind a C++ project's Project.Object):
// the configurations with what the wizard reads and writes.
using System.Collections.Generic;
using System.IO;

namespace VisualStudio
{
    public enum CharacterSet
    {
        unicode,
        mbcs
    }

    public enum UseOfMfc
    {
        useMfcStatic,
        useMfcDynamic
    }

    public enum RuntimeLibrary
    {
        rtMultiThreaded,
        rtMultiThreadedDebug,
        rtMultiThreadedDLL,
        rtMultiThreadedDebugDLL
    }

    public class VCProject
    {
        public VCProject(string folder)
        {
            // The four configurations, Debug and Release for Win32 and x64, are always created
            // here, while Visual Studio reads them from the project.
            foreach (string platform in new[] { "Win32", "x64" })
            {
                foreach (string configuration in new[] { "Debug", "Release" })
                {
                    Configurations.Add(new VCConfiguration(folder, configuration, platform));
                }
            }
        }

        public List<VCConfiguration> Configurations { get; } = new List<VCConfiguration>();
    }

    public class VCConfiguration
    {
        private readonly string outDir;

        public VCConfiguration(string folder, string configurationName, string platformName)
        {
            ConfigurationName = configurationName;
            PlatformName = platformName;
            outDir = Path.Combine(folder, platformName, configurationName);
            Tools.Add("VCCLCompilerTool", new VCTool { PreprocessorDefinitions = "WIN32;_WINDOWS" });
            Tools.Add("VCResourceCompilerTool", new VCTool { PreprocessorDefinitions = configurationName == "Debug" ? "_DEBUG" : "NDEBUG" });
        }

        public string Name => ConfigurationName + "|" + PlatformName;

        public string ConfigurationName { get; }

        public string PlatformName { get; }

        public VCPlatform Platform { get; } = new VCPlatform();

        public CharacterSet CharacterSet { get; set; }

        public UseOfMfc useOfMfc { get; set; }

        public VCTools Tools { get; } = new VCTools();

        /// <summary>
        /// Evaluate replaces only $(OutDir), with folder\platform\configuration, whereas Visual
        /// Studio's Evaluate expands every macro and property.
        /// </summary>
        public string Evaluate(string expression) => expression.Replace("$(OutDir)", outDir);

        public override string ToString()
        {
            VCTool compiler = Tools.Item("VCCLCompilerTool");

            return $"{Name}:\n  IncludeDirectories={Platform.IncludeDirectories}\n  LibraryDirectories={Platform.LibraryDirectories}\n"
                + $"  CharacterSet={CharacterSet}\n  useOfMfc={useOfMfc}\n  RuntimeLibrary={compiler.RuntimeLibrary}\n"
                + $"  VCCLCompilerTool.PreprocessorDefinitions={compiler.PreprocessorDefinitions}\n"
                + $"  VCResourceCompilerTool.PreprocessorDefinitions={Tools.Item("VCResourceCompilerTool").PreprocessorDefinitions}\n"
                + $"  OutDir={outDir}\n";
        }
    }

    public class VCPlatform
    {
        public string IncludeDirectories { get; set; } = "$(TELNERIARoot)\\Source;$(IncludePath)";

        public string LibraryDirectories { get; set; } = "$(TELNERIARoot)\\Lib;$(LibraryPath)";
    }

    public class VCTools : Dictionary<string, VCTool>
    {
        public VCTool Item(string name) => this[name];
    }

    public class VCTool
    {
        public RuntimeLibrary RuntimeLibrary { get; set; }

        public string PreprocessorDefinitions { get; set; }
    }
}
