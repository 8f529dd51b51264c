// Stand-in for a Visual Studio C++ project (EnvDTE.Project) over a folder: its files and sub-folders are the
// project's items, Object is the VC project with its configurations, Save writes what the project holds.
using System;
using System.IO;
using System.Text;
using EnvDTE;

namespace VisualStudio
{
    public class StandInProject : Project
    {
        private readonly StandInProjectItems projectItems;
        private readonly VCProject vcProject;

        public StandInProject(string folder, string name)
        {
            FileName = Path.Combine(folder, name + ".vcxproj");
            projectItems = new StandInProjectItems(this, folder, FileName);
            vcProject = new VCProject(folder);
        }

        public string FileName { get; }

        public string FullName => FileName;

        public ProjectItems ProjectItems => projectItems;

        public object Object => vcProject;

        public bool IsDirty { get; set; } = true;

        /// <summary>
        /// Save ignores its FileName argument and writes the Describe text, not the MSBuild project
        /// XML that Visual Studio writes.
        /// </summary>
        public void Save(string FileName = "")
        {
            File.WriteAllText(this.FileName, Describe());
            IsDirty = false;
        }

        // The project's remaining files, then each configuration's settings.
        public string Describe()
        {
            StringBuilder text = new StringBuilder("Files:\n");

            projectItems.AppendFileNames(text, Path.GetDirectoryName(FileName));

            foreach (VCConfiguration configuration in vcProject.Configurations)
            {
                text.Append(configuration);
            }

            return text.ToString();
        }

        /// <summary>
        /// These members throw NotImplementedException in this stub; in Visual Studio they work.
        /// </summary>
        string Project.Name { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        Projects Project.Collection => throw new NotImplementedException();
        DTE Project.DTE => throw new NotImplementedException();
        string Project.Kind => throw new NotImplementedException();
        Properties Project.Properties => throw new NotImplementedException();
        string Project.UniqueName => throw new NotImplementedException();
        object Project.ExtenderNames => throw new NotImplementedException();
        string Project.ExtenderCATID => throw new NotImplementedException();
        bool Project.Saved { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        ConfigurationManager Project.ConfigurationManager => throw new NotImplementedException();
        Globals Project.Globals => throw new NotImplementedException();
        ProjectItem Project.ParentProjectItem => throw new NotImplementedException();
        CodeModel Project.CodeModel => throw new NotImplementedException();
        void Project.SaveAs(string NewFileName) => throw new NotImplementedException();
        object Project.get_Extender(string ExtenderName) => throw new NotImplementedException();
        void Project.Delete() => throw new NotImplementedException();
    }
}
