// Stand-in for Visual Studio's Microsoft.VisualStudio.TemplateWizard assembly (not served on NuGet here):
// just the types that DraroVexHandler.WizardHandler uses.
using System;
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
    public enum WizardRunKind
    {
        AsNewItem,
        AsNewProject,
        AsMultiProject
    }

    public interface IWizard
    {
        void BeforeOpeningFile(ProjectItem projectItem);

        void ProjectFinishedGenerating(Project project);

        void ProjectItemFinishedGenerating(ProjectItem projectItem);

        void RunFinished();

        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

        bool ShouldAddProjectItem(string filePath);
    }

    /// <summary>
    /// Unlike Visual Studio's class, this stub has no message or inner-exception constructors.
    /// </summary>
    public class WizardCancelledException : Exception
    {
    }
}
