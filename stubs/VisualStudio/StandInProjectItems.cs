// Stand-in for Visual Studio's EnvDTE.ProjectItems: the items of a project folder, counted from 1.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EnvDTE;

namespace VisualStudio
{
    public class StandInProjectItems : ProjectItems
    {
        private readonly List<StandInProjectItem> items = new List<StandInProjectItem>();

        /// <summary>
        /// Items come from the folder on disk when this is built: every file and sub-folder except
        /// the project file, sorted by path. Visual Studio lists what the project file names
        /// instead.
        /// </summary>
        public StandInProjectItems(object parent, string folder, string projectFileName)
        {
            Parent = parent;

            foreach (string path in Directory.GetFileSystemEntries(folder))
            {
                if (path != projectFileName)
                {
                    items.Add(new StandInProjectItem(this, path, projectFileName));
                }
            }

            items.Sort((a, b) => String.CompareOrdinal(a.Path, b.Path));
        }

        public object Parent { get; }

        public int Count => items.Count;

        /// <summary>
        /// Only numeric indexes work here, and an index out of range gives null; Visual Studio's
        /// Item also takes an item name and fails on an invalid index.
        /// </summary>
        public ProjectItem Item(object index)
        {
            int i = Convert.ToInt32(index);

            return i >= 1 && i <= items.Count ? items[i - 1] : null;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public void Remove(StandInProjectItem item) => items.Remove(item);

        public void AppendFileNames(StringBuilder text, string projectFolder)
        {
            foreach (StandInProjectItem item in items)
            {
                if (item.ProjectItems == null)
                {
                    text.AppendLine("  " + item.Path.Substring(projectFolder.Length + 1));
                }
                else
                {
                    ((StandInProjectItems)item.ProjectItems).AppendFileNames(text, projectFolder);
                }
            }
        }

        DTE ProjectItems.DTE => throw new NotImplementedException();
        string ProjectItems.Kind => throw new NotImplementedException();
        Project ProjectItems.ContainingProject => throw new NotImplementedException();
        ProjectItem ProjectItems.AddFromFile(string FileName) => throw new NotImplementedException();
        ProjectItem ProjectItems.AddFromTemplate(string FileName, string Name) => throw new NotImplementedException();
        ProjectItem ProjectItems.AddFromDirectory(string Directory) => throw new NotImplementedException();
        ProjectItem ProjectItems.AddFolder(string Name, string Kind) => throw new NotImplementedException();
        ProjectItem ProjectItems.AddFromFileCopy(string FilePath) => throw new NotImplementedException();
    }
}
