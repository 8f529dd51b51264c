// Stand-in for Visual Studio's EnvDTE.ProjectItem: a file of the project, or a sub-folder shown as a filter.
using System;
using System.IO;
using EnvDTE;

namespace VisualStudio
{
    public class StandInProjectItem : ProjectItem
    {
        private const string FileKind = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        private const string FilterKind = "{6BB5F8F0-4483-11D3-8BCF-00C04F8EC28C}";

        private readonly StandInProjectItems collection;

        public StandInProjectItem(StandInProjectItems collection, string path, string projectFileName)
        {
            this.collection = collection;
            Path = path;

            if (Directory.Exists(path))
            {
                ProjectItems = new StandInProjectItems(this, path, projectFileName);
            }
        }

        public string Path { get; }

        public string Kind => ProjectItems == null ? FileKind : FilterKind;

        /// <summary>
        /// FileCount is fixed at 1 in this stub, and get_FileNames answers only index 1.
        /// </summary>
        public short FileCount => 1;

        public string get_FileNames(short index) => index == 1 ? Path : null;

        public ProjectItems ProjectItems { get; }

        public ProjectItems Collection => collection;

        public void Delete()
        {
            Remove();

            if (File.Exists(Path))
            {
                File.Delete(Path);
            }
        }

        public void Remove() => collection.Remove(this);

        /// <summary>
        /// These members throw NotImplementedException in this stub, while Visual Studio implements
        /// them; Name, for instance, gives the item's name there.
        /// </summary>
        bool ProjectItem.IsDirty { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        string ProjectItem.Name { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        Properties ProjectItem.Properties => throw new NotImplementedException();
        DTE ProjectItem.DTE => throw new NotImplementedException();
        object ProjectItem.Object => throw new NotImplementedException();
        object ProjectItem.ExtenderNames => throw new NotImplementedException();
        string ProjectItem.ExtenderCATID => throw new NotImplementedException();
        bool ProjectItem.Saved { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        ConfigurationManager ProjectItem.ConfigurationManager => throw new NotImplementedException();
        FileCodeModel ProjectItem.FileCodeModel => throw new NotImplementedException();
        Document ProjectItem.Document => throw new NotImplementedException();
        Project ProjectItem.SubProject => throw new NotImplementedException();
        Project ProjectItem.ContainingProject => throw new NotImplementedException();
        bool ProjectItem.SaveAs(string NewFileName) => throw new NotImplementedException();
        bool ProjectItem.get_IsOpen(string ViewKind) => throw new NotImplementedException();
        Window ProjectItem.Open(string ViewKind) => throw new NotImplementedException();
        void ProjectItem.ExpandView() => throw new NotImplementedException();
        object ProjectItem.get_Extender(string ExtenderName) => throw new NotImplementedException();
        void ProjectItem.Save(string FileName) => throw new NotImplementedException();
    }
}
