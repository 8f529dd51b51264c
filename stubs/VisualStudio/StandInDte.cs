// Stand-in for Visual Studio's automation object (EnvDTE.DTE): only the version that the wizard reads.
#pragma warning disable CS0618 // DTE.AddIns is obsolete
using System;
using EnvDTE;

namespace VisualStudio
{
    public class StandInDte : DTE
    {
        /// <summary>
        /// Version is fixed at 17.0 in this stub, whereas the real DTE reports the version of the
        /// Visual Studio that is running.
        /// </summary>
        public string Version => "17.0";

        /// <summary>
        /// Every other member throws NotImplementedException in this stub, while the real DTE
        /// implements them, so a wizard that touches anything but Version fails here.
        /// </summary>
        string DTE.Name => throw new NotImplementedException();
        string DTE.FileName => throw new NotImplementedException();
        object DTE.CommandBars => throw new NotImplementedException();
        Windows DTE.Windows => throw new NotImplementedException();
        Events DTE.Events => throw new NotImplementedException();
        AddIns DTE.AddIns => throw new NotImplementedException();
        Window DTE.MainWindow => throw new NotImplementedException();
        Window DTE.ActiveWindow => throw new NotImplementedException();
        vsDisplay DTE.DisplayMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        Solution DTE.Solution => throw new NotImplementedException();
        Commands DTE.Commands => throw new NotImplementedException();
        SelectedItems DTE.SelectedItems => throw new NotImplementedException();
        string DTE.CommandLineArguments => throw new NotImplementedException();
        DTE DTE.DTE => throw new NotImplementedException();
        int DTE.LocaleID => throw new NotImplementedException();
        WindowConfigurations DTE.WindowConfigurations => throw new NotImplementedException();
        Documents DTE.Documents => throw new NotImplementedException();
        Document DTE.ActiveDocument => throw new NotImplementedException();
        Globals DTE.Globals => throw new NotImplementedException();
        StatusBar DTE.StatusBar => throw new NotImplementedException();
        string DTE.FullName => throw new NotImplementedException();
        bool DTE.UserControl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        ObjectExtenders DTE.ObjectExtenders => throw new NotImplementedException();
        Find DTE.Find => throw new NotImplementedException();
        vsIDEMode DTE.Mode => throw new NotImplementedException();
        ItemOperations DTE.ItemOperations => throw new NotImplementedException();
        UndoContext DTE.UndoContext => throw new NotImplementedException();
        Macros DTE.Macros => throw new NotImplementedException();
        object DTE.ActiveSolutionProjects => throw new NotImplementedException();
        DTE DTE.MacrosIDE => throw new NotImplementedException();
        string DTE.RegistryRoot => throw new NotImplementedException();
        DTE DTE.Application => throw new NotImplementedException();
        ContextAttributes DTE.ContextAttributes => throw new NotImplementedException();
        SourceControl DTE.SourceControl => throw new NotImplementedException();
        bool DTE.SuppressUI { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        Debugger DTE.Debugger => throw new NotImplementedException();
        string DTE.Edition => throw new NotImplementedException();
        void DTE.Quit() => throw new NotImplementedException();
        object DTE.GetObject(string Name) => throw new NotImplementedException();
        Properties DTE.get_Properties(string Category, string Page) => throw new NotImplementedException();
        Window DTE.OpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
        bool DTE.get_IsOpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
        void DTE.ExecuteCommand(string CommandName, string CommandArgs) => throw new NotImplementedException();
        wizardResult DTE.LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotImplementedException();
        string DTE.SatelliteDllPath(string Path, string Name) => throw new NotImplementedException();
    }
}
