/*
 * Runs a Visual Studio project-template wizard that creates an MFC project built against an
 * installed toolkit. RunStarted finds the toolkit installation in the current user's registry and
 * shows WizardForm to fill the shared macros dictionary. It then derives the character set and MFC
 * linkage from that dictionary, and cancelling either step throws WizardCancelledException.
 * ProjectFinishedGenerating then works in a fixed order: it preprocesses the files listed in
 * TemplateFiles.txt and drops excluded files and empty filters from the project. Next it rewrites
 * each configuration's paths, character set and runtime library, prunes empty folders, links or
 * copies toolkit binaries into every output directory and writes the macros to a .macros file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using EnvDTE;
using EnvDTE80;
using Microsoft.Win32;
using Microsoft.VisualStudio.TemplateWizard;

namespace DraroVexHandler
{
    /// <summary>
    /// Instance state is filled by RunStarted and read by ProjectFinishedGenerating. The later
    /// steps depend on RunStarted having received a DTE automation object, because otherwise macros
    /// stays null.
    /// </summary>
    public class WizardHandler : IWizard
    {
        /// <summary>
        /// Holds a copy of the template replacements plus the wizard's own entries. Most checks
        /// test only whether a key is present, not its value, and every pair ends up in the .macros
        /// file.
        /// </summary>
        private Dictionary<string, string> macros;
        private object dte;
        /// <summary>
        /// Holds "vc" followed by the IDE major.minor version with the dots removed, and names the
        /// per-compiler folder under Lib and Bin.
        /// </summary>
        private string vcXXX;
        private Charset charset;
        private UseOfMfc useOfMfc;
        /// <summary>
        /// Stays empty until ObtainToolkitProLocation succeeds, and the Build*Path helpers
        /// concatenate onto it.
        /// </summary>
        private string toolkitProRootLocation = String.Empty;

        /// <summary>
        /// The text before the first dot is used as the major version when filtering registry
        /// entries, so "24.0.0" gives "24".
        /// </summary>
        private static readonly string FullVersion = "24.0.0";
        private static readonly string Caption = $"Toolkit Pro {FullVersion} Wizard";
        /// <summary>
        /// Compared case-insensitively with ProjectItem.Kind to find items whose file names are
        /// checked for removal.
        /// </summary>
        private static readonly string FileGuid = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        /// <summary>
        /// Compared case-insensitively with ProjectItem.Kind to find the container items that
        /// RemoveEmptyProjectFilters prunes.
        /// </summary>
        private static readonly string FilterGuid = "{6BB5F8F0-4483-11D3-8BCF-00C04F8EC28C}";

        // This method is called before opening any item that has the OpenInEditor attribute.
        public void BeforeOpeningFile(ProjectItem projectItem) => Trace.WriteLine($"TELNERIA: BeforeOpeningFile: {projectItem.FileCount} files");

        /// <summary>
        /// Removing filters comes after removing files so that filters emptied by the removal are
        /// also pruned. Directory cleanup comes after the save so that folders left empty by
        /// deleted items are removed from disk.
        /// </summary>
        public void ProjectFinishedGenerating(Project project)
        {
            Trace.WriteLine("TELNERIA: ProjectFinishedGenerating: " + project.FullName);

            string projectPath = Path.GetDirectoryName(project.FileName);
            List<string> removedFiles;

            // On return the list holds the upper-cased full paths of files that the template
            // excluded.
            PreprocessFiles(projectPath, out removedFiles);
            RemoveFilesFromProject(project.ProjectItems, removedFiles);
            RemoveEmptyProjectFilters(project.ProjectItems);
            FixProjectConfiguration(project);

            if (project.IsDirty)
            {
                project.Save();
            }

            DeleteEmptyDirectories(projectPath);
            ImportToolkitProDependencies(project);

            // Create .macros file
            StringBuilder macrosContents = new StringBuilder();

            // Writes one Key=Value line per macro, for example "$projectname$=MyApp", so both
            // template parameters and wizard flags appear.
            foreach (KeyValuePair<string, string> macro in macros)
            {
                macrosContents.AppendLine($"{macro.Key}={macro.Value}");
            }

            string macrosFileName = Path.Combine(projectPath, ".macros");
            string macrosFileContents = macrosContents.ToString();

            // Overwrites any existing .macros file in the project folder.
            File.WriteAllText(macrosFileName, macrosFileContents);
            Trace.WriteLine($".macros contents:\n{macrosFileContents}\n -- EOF .macros --");
        }

        /// <summary>
        /// Walks the item tree depth-first. Any file item with at least one file name in the list
        /// is collected, and every other item is searched recursively. Deletion waits until the
        /// scan is done so the collection being indexed is not changed mid-loop.
        /// </summary>
        private static void RemoveFilesFromProject(ProjectItems items, List<string> files)
        {
            if (items == null)
            {
                return;
            }

            List<ProjectItem> itemsForRemoval = new List<ProjectItem>();

            for (int i = 0; i <= items.Count; i++)
            {
                ProjectItem item = items.Item(i);

                if (item == null)
                {
                    continue;
                }

                bool itemForRemove = false;

                if (String.Compare(item.Kind, FileGuid, true) == 0)
                {
                    for (short fileId = 0; fileId <= item.FileCount; fileId++)
                    {
                        string fileName = item.get_FileNames(fileId);

                        if (fileName != null)
                        {
                            // Normalises the path to the same upper-cased full-path form that
                            // PreprocessFiles stores, so plain equality is enough to match.
                            fileName = Path.GetFullPath(fileName).ToUpper();

                            if (files.FindIndex(file => file == fileName) >= 0)
                            {
                                itemForRemove = true;
                                break;
                            }
                        }
                    }
                }

                if (itemForRemove)
                {
                    itemsForRemoval.Add(item);
                }
                else
                {
                    // Descends into items that are kept, which reaches files nested inside
                    // filters.
                    RemoveFilesFromProject(item.ProjectItems, files);
                }
            }

            foreach (ProjectItem item in itemsForRemoval)
            {
                DeleteProjectItemAndEmptyParent(item);
            }
        }

        /// <summary>
        /// Uses dynamic because the parent of a collection can be either a project item or a
        /// project. After each delete, if the containing collection has become empty, the step
        /// repeats on its parent, so empty containers are removed upward.
        /// </summary>
        private static void DeleteProjectItemAndEmptyParent(dynamic item)
        {
            dynamic collection = item.Collection;

            item.Delete();

            if (collection.Count == 0)
            {
                DeleteProjectItemAndEmptyParent(collection.Parent);
            }
        }

        /// <summary>
        /// Works in two passes. The first pass recurses into child filters so that nested filters
        /// are pruned first. For example, a filter A that holds only an empty filter B loses B,
        /// then A's count reaches zero and A is removed in the second pass. Remove detaches items
        /// from the project without touching disk.
        /// </summary>
        private static void RemoveEmptyProjectFilters(ProjectItems items)
        {
            if (items == null)
            {
                return;
            }

            List<ProjectItem> itemsForRemoval = new List<ProjectItem>();

            // Deepest first
            for (int i = 0; i <= items.Count; i++)
            {
                ProjectItem item = items.Item(i);

                if (item != null && String.Compare(item.Kind, FilterGuid, true) == 0)
                {
                    RemoveEmptyProjectFilters(item.ProjectItems);
                }
            }

            for (int i = 0; i <= items.Count; i++)
            {
                ProjectItem item = items.Item(i);

                if (item != null && String.Compare(item.Kind, FilterGuid, true) == 0 && item.ProjectItems.Count == 0)
                {
                    itemsForRemoval.Add(item);
                }
            }

            // Clean-up
            foreach (ProjectItem item in itemsForRemoval)
            {
                item.Remove();
            }
        }

        /// <summary>
        /// Runs post-order: children are handled first, so a folder containing only empty
        /// subfolders becomes empty itself and is deleted too. The root path passed in is never
        /// deleted.
        /// </summary>
        private static void DeleteEmptyDirectories(string path)
        {
            foreach (string subDirectory in Directory.EnumerateDirectories(path))
            {
                DeleteEmptyDirectories(subDirectory);

                if (Directory.GetFileSystemEntries(subDirectory).Length == 0)
                {
                    Directory.Delete(subDirectory);
                }
            }
        }

        // This method is only called for item templates, not for project templates.
        public void ProjectItemFinishedGenerating(ProjectItem projectItem) => Trace.WriteLine($"TELNERIA: ProjectItemFinishedGenerating: {projectItem.FileCount} files");

        // This method is called after the project is created.
        public void RunFinished()
        {
            Trace.WriteLine("TELNERIA: RunFinished");
        }

        private void BreakWizard()
        {
            // Throwing this exception makes the template engine abandon project creation.
            throw new WizardCancelledException();
        }

        private void SetDTE(object dte)
        {
            this.dte = dte;
            // For example, a DTE Version of "17.0" becomes "vc170", which is the first
            // space-separated token with its dots removed.
            this.vcXXX = "vc" + ((string)((dynamic)dte).Version).Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0].Replace(".", string.Empty);
        }

        /// <summary>
        /// For example, with root R and vcXXX "vc170", x64 gives R\Lib\vc170x64 and any other
        /// platform gives R\Lib\vc170.
        /// </summary>
        private string BuildLibPath(bool x64) => $"{toolkitProRootLocation}\\Lib\\{vcXXX}{(x64 ? "x64" : String.Empty)}";

        private string BuildBinPath(bool x64) => $"{toolkitProRootLocation}\\Bin\\{vcXXX}{(x64 ? "x64" : String.Empty)}";

        private string BuildSourcePath() => $"{toolkitProRootLocation}\\Source";

        /// <summary>
        /// Reaches the VC project model through dynamic. For every configuration it swaps the
        /// $(TELNERIARoot) placeholders in the include and library directories for real paths,
        /// using the platform-specific Lib folder, and applies the chosen charset and MFC linkage.
        /// </summary>
        private void FixProjectConfiguration(Project project)
        {
            dynamic configurations = ((dynamic)project.Object).Configurations;

            // Fix include and library paths
            foreach (dynamic conf in configurations)
            {
                bool is64 = conf.PlatformName == "x64";
                string confIncludes = conf.Platform.IncludeDirectories;

                conf.Platform.IncludeDirectories = confIncludes.Replace("$(TELNERIARoot)\\Source", BuildSourcePath());

                string confLibraries = conf.Platform.LibraryDirectories;
                string libPath = BuildLibPath(is64);

                conf.Platform.LibraryDirectories = confLibraries.Replace("$(TELNERIARoot)\\Lib", libPath);

                dynamic charSetType = conf.CharacterSet.GetType();

                // Enum.Parse on the runtime type of the current value maps this wizard's enum to
                // the project model's enum by name. The member names must therefore match exactly,
                // or Parse throws.
                conf.CharacterSet = Enum.Parse(charSetType, charset.ToString());

                dynamic mfcUseType = conf.useOfMfc.GetType();

                conf.useOfMfc = Enum.Parse(mfcUseType, useOfMfc.ToString());

                bool isDebug = ((string)conf.ConfigurationName == "Debug");
                dynamic clCompiler = conf.Tools.Item("VCCLCompilerTool");
                dynamic currentCrtType = clCompiler.RuntimeLibrary.GetType();
                dynamic rcCompiler = conf.Tools.Item("VCResourceCompilerTool");

                // Static MFC pairs with the static C runtime and prepends the _TELNERIA_STATICLINK
                // define to both the C++ and resource compilers. Shared MFC pairs with the DLL
                // runtime. The debug variant is chosen only when the configuration name is exactly
                // "Debug".
                switch (useOfMfc)
                {
                    case UseOfMfc.useMfcStatic:
                        clCompiler.RuntimeLibrary = Enum.Parse(currentCrtType, isDebug ? "rtMultiThreadedDebug" : "rtMultiThreaded");
                        clCompiler.PreprocessorDefinitions = "_TELNERIA_STATICLINK;" + clCompiler.PreprocessorDefinitions;
                        rcCompiler.PreprocessorDefinitions = "_TELNERIA_STATICLINK;" + rcCompiler.PreprocessorDefinitions;
                        break;

                    case UseOfMfc.useMfcDynamic:
                        clCompiler.RuntimeLibrary = Enum.Parse(currentCrtType, isDebug ? "rtMultiThreadedDebugDLL" : "rtMultiThreadedDLL");
                        break;
                }
            }
        }

        /// <summary>
        /// Reads subkeys of a vendor key under HKEY_CURRENT_USER\Software whose names start,
        /// case-insensitively, with the product prefix plus "v24.". The trailing dot means v24.1
        /// matches but v240 does not. Only entries whose Installation Directory value names an
        /// existing folder are returned, keyed by subkey name.
        /// </summary>
        private static Dictionary<string, string> GetToolkitProInstances()
        {
            Dictionary<string, string> installations = new Dictionary<string, string>();
            RegistryKey instances = Registry.CurrentUser.OpenSubKey("Software\\Talterex Software");

            if (instances != null)
            {
                int firstDot = FullVersion.IndexOf('.');
                string majorVersion = FullVersion.Substring(0, firstDot);
                var availableToolkitProInstances = instances.GetSubKeyNames().Where(name => name.IndexOf($"Xtreme ToolkitPro v{majorVersion}.", StringComparison.OrdinalIgnoreCase) == 0);

                foreach (string name in availableToolkitProInstances)
                {
                    RegistryKey instance = instances.OpenSubKey(name);

                    if (instance != null)
                    {
                        string path = instance.GetValue("Installation Directory") as string;

                        if (path != null && Directory.Exists(path))
                        {
                            installations.Add(name, path);
                        }
                    }
                }
            }

            return installations;
        }

        /// <summary>
        /// Zero installations shows an error and returns false. Exactly one is taken without
        /// asking. Two or more open a picker, and cancelling it returns false. Any false result
        /// leads RunStarted to cancel the wizard.
        /// </summary>
        private bool ObtainToolkitProLocation()
        {
            var installations = GetToolkitProInstances();

            switch(installations.Count)
            {
                case 0:
                    MessageBox.Show($"Toolkit Pro {FullVersion} installation is not found.\r\nPlease re-install Toolkit Pro and try again.", Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;

                case 1:
                    toolkitProRootLocation = installations.First().Value;
                    return true;
            }

            SelectToolkitProInstanceForm instancePicker = new SelectToolkitProInstanceForm(installations);

            if (instancePicker.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            toolkitProRootLocation = instancePicker.SelectedInstance;

            return true;
        }

        /// <summary>
        /// Each entry has the form "subfolder|pattern". The left part is the target folder under
        /// the output directory, where "." means the output directory itself. The right part is a
        /// wildcard path relative to the Bin folder. The optional entries depend only on the
        /// presence of a macro key.
        /// </summary>
        private List<string> CollectToolkitProDependencies()
        {
            List<string> dependencies = new List<string>();

            dependencies.Add($".|ToolkitPro*.dll");

            if (macros.ContainsKey("ENABLE_VISUAL_STYLES"))
            {
                dependencies.Add(@"Styles|..\..\Source\Styles\*.dll");
            }

            if (macros.ContainsKey("USE_SKINFRAMEWORK"))
            {
                dependencies.Add(@"Styles|..\..\Source\SkinFramework\Styles\*.cjstyles");
            }

            if (macros.ContainsKey("USE_SYNTAXEDIT"))
            {
                dependencies.Add(@"EditConfig|..\..\Source\SyntaxEdit\Config\*");
            }

            return dependencies;
        }

        /// <summary>
        /// Copies a directory recursively. It returns false only when a source directory is
        /// missing. CopyTo with overwrite set to false throws if a destination file already exists.
        /// </summary>
        private static bool DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get info about the source directory
            var dir = new DirectoryInfo(sourceDirName);

            // Check the source directory exist
            if (!dir.Exists)
            {
                Trace.WriteLine("TELNERIA: ERROR: Source directory does not exist or could not be found '" + sourceDirName + "'");
                return false;
            }

            var dirs = dir.GetDirectories();

            // Create the destination directory
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Copy all files
            var files = dir.GetFiles();

            foreach (var file in files)
            {
                var fileCopyPath = Path.Combine(destDirName, file.Name);
                file.CopyTo(fileCopyPath, false);
            }

            // Copy subdirories
            if (copySubDirs)
            {
                foreach (var subdir in dirs)
                {
                    if (!DirectoryCopy(subdir.FullName, Path.Combine(destDirName, subdir.Name), copySubDirs))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// These values are passed to CreateSymbolicLink as the flag selecting a file link or a
        /// directory link.
        /// </summary>
        private enum SymbolicLink
        {
            File = 0,
            Directory = 1
        }
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, SymbolicLink dwFlags);

        /// <summary>
        /// Tries to create a symbolic link with the source's name inside targetPath. Windows allows
        /// this only with the symlink privilege or developer mode, so on failure it falls back to a
        /// full copy. File.Copy throws if the target already exists.
        /// </summary>
        private static bool LinkDependency(string dependencyPath, string targetPath)
        {
            var fileName = Path.GetFileName(dependencyPath);
            var target = Path.Combine(targetPath, fileName);

            var dir = new DirectoryInfo(dependencyPath);
            bool isDir = dir.Attributes.HasFlag(FileAttributes.Directory);
            SymbolicLink linkType = isDir ? SymbolicLink.Directory : SymbolicLink.File;
            if (CreateSymbolicLink(target, dependencyPath, linkType))
            {
                return true;
            }
            else if (isDir)
            {
                return DirectoryCopy(dependencyPath, target, true);
            }
            else
            {
                File.Copy(dependencyPath, target);
                return true;
            }
        }

        /// <summary>
        /// Returns false at once when the Bin folder for the platform is missing. Otherwise it
        /// processes every dependency even after a failure, so one missing pattern or link does not
        /// stop the rest, and it reports false if any step failed.
        /// </summary>
        private bool PopulateOutputDirectory(IEnumerable<string> dependencies, string outDir, string configuration, bool x64)
        {
            string binPath = BuildBinPath(x64);

            if (!Directory.Exists(binPath))
            {
                Trace.WriteLine("TELNERIA: ERROR: Directory does not exist '" + binPath + "'");
                return false;
            }

            Directory.CreateDirectory(outDir);

            bool success = true;

            foreach (string dependency in dependencies)
            {
                string[] splitDependency = dependency.Split(new char[] { '|' });
                // For example, "Styles|..\..\Source\Styles\*.dll" gives the target subfolder
                // "Styles" and a pattern that is resolved against the Bin folder.
                string dependencyPattern = splitDependency[1];

                string depPath = Path.Combine(binPath, dependencyPattern);
                string depDirectory = Path.GetDirectoryName(depPath);
                string depFile = Path.GetFileName(depPath);
                // The wildcard applies only to the final name. The directory part must exist, or
                // GetFileSystemEntries throws.
                string[] depRefs = Directory.GetFileSystemEntries(depDirectory, depFile);

                if (depRefs.Length == 0)
                {
                    Trace.WriteLine("TELNERIA: ERROR: dependencies not found '" + depPath + "'");
                    success = false;
                }

                // Copy each component from
                // Bin down to its configuration-specific directory

                string depTargetDir = Path.Combine(outDir, splitDependency[0]);

                if (!Directory.Exists(depTargetDir))
                {
                    Directory.CreateDirectory(depTargetDir);
                }

                foreach (string entry in depRefs)
                {
                    string filePath = Path.Combine(depDirectory, entry);

                    if (!LinkDependency(filePath, depTargetDir))
                    {
                        Trace.WriteLine("TELNERIA: ERROR: dependency not linked '" + filePath + "'");
                        success = false;
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Populates the output folder of each configuration and collects the names of those that
        /// failed into one warning. Project creation goes ahead either way.
        /// </summary>
        private void ImportToolkitProDependencies(Project project)
        {
            var dependencies = CollectToolkitProDependencies();
            StringBuilder failures = null;

            dynamic configurations = ((dynamic)project.Object).Configurations;

            foreach (dynamic item in configurations)
            {
                // Lets the project system expand $(OutDir) for this configuration, so the real
                // output folder is used.
                string outDir = item.Evaluate("$(OutDir)");

                // Configuration names have the form "Debug|x64", where the part after the bar is
                // the platform.
                string[] splitConfName = item.Name.Split('|');
                string cfg = splitConfName[0];
                string platform = splitConfName[1];
                bool x64 = platform == "x64";

                if (this.PopulateOutputDirectory(dependencies, outDir, cfg, x64) == false)
                {
                    if (failures == null)
                    {
                        failures = new StringBuilder("The project has been created, however some potential issues have been encountered.");
                        failures.Append("\r\n\r\nUnable to copy or link Toolkit Pro dependencies in the following below output locations.");
                        failures.Append("\r\nSome files may be missing or Toolkit Pro is not compiled for all configurations supported by this project.");
                        failures.Append("\r\nIt is necessary to re-compile Toolkit Pro for the required configurations and copy/link all necessary dependencies to the output location of each supported project configuration:");
                    }

                    failures.Append($"\r\n    - {item.Name}");
                }
            }

            if (failures != null)
            {
                MessageBox.Show(failures.ToString(), Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Replaces {{%NAME%}} placeholders in the ribbon resource with the numeric IDs defined in
        /// Resource.h. For example, "#define ID_FILE_NEW 57600" turns "{{%ID_FILE_NEW%}}" into
        /// "57600". Only decimal defines match, so hexadecimal ones leave their placeholders
        /// unchanged.
        /// </summary>
        private void PreProcessMfcRibbonMsResource(string projectPath)
        {
            string resourcePath = Path.Combine(projectPath, "res\\ribbon.mfcribbon-ms");

            if (File.Exists(resourcePath))
            {
                string resourceData = File.ReadAllText(resourcePath);
                Regex matcher = new Regex(@"\#define\s+([A-Za-z0-9_]+)\s+(\d+)");
                // Resource.h must exist whenever the ribbon file does, or ReadAllLines throws.
                string[] resourceDefinitions = File.ReadAllLines(Path.Combine(projectPath, "Resource.h"));

                foreach (string line in resourceDefinitions)
                {
                    Match match = matcher.Match(line);

                    if (match.Success)
                    {
                        resourceData = resourceData.Replace("{{%" + match.Groups[1].Value + "%}}", match.Groups[2].Value);
                    }
                }

                File.WriteAllText(resourcePath, resourceData);
            }
        }

        /// <summary>
        /// TemplateFiles.txt must be present. The processor decides each listed file's fate:
        /// included files are preprocessed in place, and excluded files that exist are queued for
        /// removal from the project.
        /// </summary>
        private void PreprocessFiles(string projectPath, out List<string> removedFiles)
        {
            string templateDefinitionPath = Path.Combine(projectPath, "TemplateFiles.txt");
            string[] templateDefinition = File.ReadAllLines(templateDefinitionPath);

            Trace.WriteLine($"TemplateFiles.txt contents:\n{String.Join("\n", templateDefinition)}\n-- EOF TemplateFiles.txt --");

            TemplateFilesProcessor processor = new TemplateFilesProcessor(templateDefinition, macros);

            removedFiles = new List<string>();

            // C# lambdas cannot capture out parameters, so the lambda adds to this local alias of
            // the same list.
            List<string> removedFilesRef = removedFiles;
            string projectName = macros["$projectname$"];

            processor.ForEach((name, include) =>
            {
                // Covers root-level project's TemplateFiles.txt
                name = name.Replace("$projectname$", projectName);

                string fileName = Path.GetFullPath(Path.Combine(projectPath, name));

                if (include)
                {
                    Trace.WriteLine("TELNERIA: Pre-processing: '" + fileName + "'");

                    // Uses the same path as source and destination, so the file is rewritten in
                    // place. A failure is only traced and does not stop the remaining files.
                    if (processor.Preprocess(fileName, fileName) == false)
                    {
                        Trace.WriteLine("TELNERIA: ERROR: Failed to pre-process '" + fileName + "'");
                    }
                }
                else if (File.Exists(fileName))
                {
                    Trace.WriteLine("TELNERIA: project file to be removed '" + fileName + "'");

                    // Upper-cased so that RemoveFilesFromProject can match it after applying the
                    // same normalisation.
                    removedFilesRef.Add(fileName.ToUpper());
                }
            });

            // Post-template file generation
            PreProcessMfcRibbonMsResource(projectPath);
        }

        /// <summary>
        /// Does nothing unless the automation object is a DTE, in which case no state is set.
        /// </summary>
        public void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams)
        {
            Trace.WriteLine("TELNERIA: RunStarted");

            if (automationObject is DTE 
                || automationObject is _DTE
                || automationObject is DTE2)
            {
                SetDTE(automationObject);

                if (!ObtainToolkitProLocation())
                {
                    BreakWizard();
                }

                // Added to replacementsDictionary before the copy, so the version is both replaced
                // in template files and present in macros.
                replacementsDictionary.Add("$TELNERIA_VERSION$", FullVersion);
                this.macros = new Dictionary<string, string>();

                foreach (string name in replacementsDictionary.Keys)
                {
                    // Copies the entries so the form can change macros without altering the
                    // engine's dictionary. The two Add calls that follow throw if their keys were
                    // already template parameters.
                    this.macros[name] = replacementsDictionary[name];
                }

                this.macros.Add("__TELNERIA_WIZARD_INVOKE__", "__TELNERIA_WIZARD_INVOKE__");
                this.macros.Add("VALUE_DIALOG_TITLE", this.macros["$projectname$"]);

                var form = new WizardForm(this.macros);

                if (form.ShowDialog() != DialogResult.OK)
                {
                    BreakWizard();
                }

                // Defaults to Unicode and static MFC unless the form left a CHARSET_MBCS or
                // MFC_SHARED key.
                this.charset = this.macros.ContainsKey("CHARSET_MBCS") ? Charset.mbcs : Charset.unicode;
                this.useOfMfc = this.macros.ContainsKey("MFC_SHARED") ? UseOfMfc.useMfcDynamic : UseOfMfc.useMfcStatic;
            }
        }

        // This method is called to determine if an item template should be added to projectItem.
        public bool ShouldAddProjectItem(string filePath)
        {
            Trace.WriteLine($"TELNERIA: ShouldAddProjectItem: {filePath}");
            // Every item template file is accepted.
            return true;
        }
    }
}
