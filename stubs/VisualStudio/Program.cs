// Stand-in for Visual Studio creating a project from the Toolkit Pro template: runs the wizard as Visual Studio would.
// VisualStudio.exe <template folder> <new project folder> <project name>
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using DraroVexHandler;
using Microsoft.VisualStudio.TemplateWizard;

namespace VisualStudio
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: VisualStudio.exe <template folder> <new project folder> <project name>");
                return 2;
            }

            string projectFolder = Path.GetFullPath(args[1]);
            string projectName = args[2];

            CopyTemplate(Path.GetFullPath(args[0]), projectFolder, projectName);
            Trace.Listeners.Add(new ConsoleTraceListener());

            // Only these two replacement parameters are passed here; Visual Studio also passes
            // many others.
            Dictionary<string, string> replacements = new Dictionary<string, string>
            {
                { "$projectname$", projectName },
                { "$safeprojectname$", Regex.Replace(projectName, @"\W", "_") }
            };
            WizardHandler wizard = new WizardHandler();

            try
            {
                // customParams is empty here, while Visual Studio passes the template file's path
                // as its first element.
                wizard.RunStarted(new StandInDte(), replacements, WizardRunKind.AsNewProject, new object[0]);
            }
            catch (WizardCancelledException)
            {
                Console.Error.WriteLine("The wizard was cancelled.");
                return 1;
            }

            StandInProject project = new StandInProject(projectFolder, projectName);

            wizard.ProjectFinishedGenerating(project);
            wizard.RunFinished();
            Console.WriteLine(project.Describe());
            return 0;
        }

        private static void CopyTemplate(string templateFolder, string projectFolder, string projectName)
        {
            Directory.CreateDirectory(projectFolder);

            foreach (string path in Directory.GetFileSystemEntries(templateFolder))
            {
                string target = Path.Combine(projectFolder, Path.GetFileName(path).Replace("$projectname$", projectName));

                if (Directory.Exists(path))
                {
                    CopyTemplate(path, target, projectName);
                }
                else
                {
                    // Files are copied unchanged, with no parameter replacement inside their
                    // contents.
                    File.Copy(path, target);
                }
            }
        }
    }
}
