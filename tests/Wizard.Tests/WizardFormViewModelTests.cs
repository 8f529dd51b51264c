/*
 * Drives WizardFormViewModel the way the options page would. Each test gets a fresh model
 * initialized with a dictionary holding the project name and a dialog title. The test changes
 * options and checks which macro keys the model has added to or removed from that same dictionary.
 * Many macros change as soon as a property is set. Others, such as USE_DOCKINGPANE,
 * USE_SKINFRAMEWORK, ENABLE_VISUAL_STYLES and the quoted dialog title, are only checked after
 * CommitOptions.
 */
using System.Collections.Generic;
using System.Linq;
using TalleTro;
using Xunit;

namespace Wizard.Tests
{
    public class WizardFormViewModelTests
    {
        /// <summary>
        /// Initialize receives this dictionary, so assertions read the model's writes directly. The
        /// dialog title starts without quotes.
        /// </summary>
        private readonly Dictionary<string, string> macros = new Dictionary<string, string> { { "$projectname$", "Demo" }, { "VALUE_DIALOG_TITLE", "Demo" } };
        private readonly WizardFormViewModel model = new WizardFormViewModel();

        public WizardFormViewModelTests()
        {
            model.Initialize(macros);
        }

        /// <summary>
        /// Single throws unless exactly one item has that display text, so a renamed or duplicated
        /// option fails here.
        /// </summary>
        private static StringObject Item(List<StringObject> items, string name) => items.Single(item => item.Data == name);

        /// <summary>
        /// Presence is checked by key only, so a macro with an empty value still counts as defined.
        /// </summary>
        private void AssertDefined(params string[] names) => Assert.All(names, name => Assert.True(macros.ContainsKey(name), name + " is not defined"));

        private void AssertUndefined(params string[] names) => Assert.All(names, name => Assert.False(macros.ContainsKey(name), name + " is defined"));

        [Fact]
        public void FinishWithTheDefaultsCommitsAnMdiRibbonApplication()
        {
            // The defaults are MDI with Ribbon, the Office 2016 theme with Access Colorful
            // settings, Unicode, shared MFC, the plain view base and ten recent files, with no
            // skin and no docking panes.
            model.CommitOptions();

            AssertDefined("APPTYPE_MDI", "CMDBARS_RIBBON", "USE_RIBBON", "USE_COMMANDBARS", "ENABLE_VISUAL_STYLES", "ENABLE_STYLES_SWITCHING", "CHARSET_UNICODE", "MFC_SHARED", "VIEWBASE_VIEW");
            AssertUndefined("APPTYPE_SDI", "CMDBARS_TOOLBAR", "ENABLE_SKINFRAMEWORK", "USE_SKINFRAMEWORK", "USE_DOCKINGPANE");
            Assert.Equal("telneriaThemeOffice2016", macros["VALUE_VISUAL_THEME"]);
            Assert.Equal("telneriaIniOffice2016AccessColorful", macros["VALUE_THEME_SETTINGS"]);
            Assert.Equal("10", macros["VALUE_NUMBER_OF_RECENT_FILES"]);
        }

        [Fact]
        public void DialogApplicationTypeDropsFrameOptionsAndFrameTypeRestoresThem()
        {
            // Frame-only options are set first so that switching to Dialog can be seen removing
            // their macros.
            model.StructurePane = true;
            model.Printing = true;
            model.LayoutSerializationXml = true;
            model.ApplicationType = Item(model.ApplicationTypes, "Dialog");

            Assert.True(model.IsDialogConfiguration);
            // Dialog offers no Ribbon, so the command bars fall back to Toolbar, and the view base
            // list becomes null.
            Assert.Equal(new[] { "Toolbar", "Menu", "Toolbar & Menu", "None" }, model.CommandBarsTypes.Select(item => item.Data));
            Assert.Equal("Toolbar", model.CommandBarsType.Data);
            Assert.Null(model.ViewBases);
            AssertDefined("APPTYPE_DLG", "CMDBARS_TOOLBAR", "ENABLE_DIALOG_COMMANDBARS");
            AssertUndefined("APPTYPE_MDI", "CMDBARS_RIBBON", "VALUE_NUMBER_OF_RECENT_FILES", "ADVPANES_STRUCTURE", "ADVFTR_PRINTING", "ADVFTR_LAYOUT_SERIALIZATION_XML", "ENABLE_STYLES_SWITCHING", "MFSTYLES_STATUSBAR", "VIEWBASE_VIEW");

            // Commit wraps the title in quotes: My Dialog becomes "\"My Dialog\"". USE_DOCKINGPANE
            // stays off although StructurePane was set before the switch.
            model.DialogTitle = "My Dialog";
            model.CommitOptions();
            Assert.Equal("\"My Dialog\"", macros["VALUE_DIALOG_TITLE"]);
            AssertUndefined("USE_DOCKINGPANE");

            // Switching back restores Ribbon and ten recent files, and removes the dialog-only
            // macros, including the title.
            model.ApplicationType = Item(model.ApplicationTypes, "Single Document");

            Assert.True(model.IsFrameConfiguration);
            Assert.Equal("Ribbon", model.CommandBarsType.Data);
            Assert.Equal(10, model.NumberOfRecentFiles);
            AssertDefined("APPTYPE_SDI", "CMDBARS_RIBBON", "ENABLE_STYLES_SWITCHING", "MFSTYLES_CUSTOMIZABLE", "VIEWBASE_VIEW");
            AssertUndefined("APPTYPE_DLG", "CMDBARS_TOOLBAR", "ENABLE_DIALOG_COMMANDBARS", "VALUE_DIALOG_TITLE");
        }

        [Fact]
        public void CommandBarsNoneTurnsStylesOffAndToolbarTurnsThemBackOn()
        {
            // None sets the style list to null, removes every style and theme macro, and defines
            // the __FORMAL_CMDBARS_NONE__ marker instead.
            model.CommandBarsType = Item(model.CommandBarsTypes, "None");

            Assert.Null(model.VisualStyles);
            Assert.False(model.IsVisualStylesEnabled);
            AssertDefined("__FORMAL_CMDBARS_NONE__");
            AssertUndefined("CMDBARS_RIBBON", "MFSTYLES_CUSTOMIZABLE", "ENABLE_STYLES_SWITCHING", "MFSTYLES_RIBBON_BACKSTAGE", "MFSTYLES_RIBBON_QUICKACCESS", "VALUE_VISUAL_THEME", "VALUE_THEME_SETTINGS");

            // Toolbar rebuilds the style list with Office 2016 selected, and ribbon-only macros
            // stay off.
            model.CommandBarsType = Item(model.CommandBarsTypes, "Toolbar");
            model.CommitOptions();

            Assert.Equal("Office 2016", model.VisualStyle.Data);
            Assert.Contains(model.VisualStyles, item => item.Data == "Visual Studio 2012 Dark");
            AssertDefined("CMDBARS_TOOLBAR", "MFSTYLES_CUSTOMIZABLE", "ENABLE_STYLES_SWITCHING", "ENABLE_VISUAL_STYLES");
            AssertUndefined("__FORMAL_CMDBARS_NONE__", "MFSTYLES_RIBBON_BACKSTAGE", "USE_RIBBON");
            Assert.Equal("telneriaThemeOffice2016", macros["VALUE_VISUAL_THEME"]);
        }

        [Fact]
        public void FrameApplicationTypeKeepsCustomizationOffAndResetsItAfterNone()
        {
            // Customization turned off stays off across a switch to Single Document.
            model.EnableCustomization = false;
            model.ApplicationType = Item(model.ApplicationTypes, "Single Document");
            AssertUndefined("MFSTYLES_CUSTOMIZABLE");

            // Passing through None resets it, so Multiple Documents turns customization back on.
            model.CommandBarsType = Item(model.CommandBarsTypes, "None");
            model.ApplicationType = Item(model.ApplicationTypes, "Multiple Documents");
            AssertDefined("CMDBARS_RIBBON", "MFSTYLES_CUSTOMIZABLE", "ENABLE_STYLES_SWITCHING");
        }

        [Fact]
        public void VisualStyleSelectsItsThemeAndSettings()
        {
            // The theme comes from the style name and the settings from style plus settings name:
            // Office 2013 with Excel gives telneriaThemeOffice2013 and telneriaIniOffice2013Excel.
            model.VisualStyle = Item(model.VisualStyles, "Office 2013");
            model.VisualStyleSettings = Item(model.VisualStylesSettings, "Excel");
            Assert.Equal("telneriaThemeOffice2013", macros["VALUE_VISUAL_THEME"]);
            Assert.Equal("telneriaIniOffice2013Excel", macros["VALUE_THEME_SETTINGS"]);

            // Each row holds a style, a settings name and the expected VALUE_THEME_SETTINGS. These
            // styles share telneriaThemeResource and differ only in settings.
            string[,] resourceStyles = { { "Office 2010", "Silver", "telneriaIniOffice2010Silver" }, { "Windows 7", "Blue", "telneriaIniWindows7Blue" }, { "Office 2007", "Aqua", "telneriaIniOffice2007Aqua" } };

            for (int i = 0; i < resourceStyles.GetLength(0); i++)
            {
                model.VisualStyle = Item(model.VisualStyles, resourceStyles[i, 0]);
                model.VisualStyleSettings = Item(model.VisualStylesSettings, resourceStyles[i, 1]);

                // Reading both selections back shows that picking settings did not reset the
                // style.
                Assert.Equal(resourceStyles[i, 0], model.VisualStyle.Data);
                Assert.Equal(resourceStyles[i, 1], model.VisualStyleSettings.Data);
                Assert.Equal("telneriaThemeResource", macros["VALUE_VISUAL_THEME"]);
                Assert.Equal(resourceStyles[i, 2], macros["VALUE_THEME_SETTINGS"]);
            }

            // <Disabled> removes both theme macros and style switching, and disables the settings
            // picker.
            model.VisualStyle = Item(model.VisualStyles, "<Disabled>");
            Assert.False(model.IsVisualStyleSettingsEnabled);
            AssertUndefined("VALUE_VISUAL_THEME", "VALUE_THEME_SETTINGS", "ENABLE_STYLES_SWITCHING");

            // Unlike <Disabled>, Default keeps styles on, with telneriaThemeNone and the literal
            // NULL as settings.
            model.VisualStyle = Item(model.VisualStyles, "Default");
            model.CommitOptions();
            AssertDefined("ENABLE_STYLES_SWITCHING", "ENABLE_VISUAL_STYLES");
            Assert.Equal("telneriaThemeNone", macros["VALUE_VISUAL_THEME"]);
            Assert.Equal("NULL", macros["VALUE_THEME_SETTINGS"]);
        }

        [Fact]
        public void SkinTurnsOnTheSkinFrameworkAndNoneTurnsItOff()
        {
            // A skin enables its settings with Blue preselected, and defines all four SKIN_APPLY
            // macros. The file and ini names are stored as quoted C string literals.
            model.Skin = Item(model.Skins, "Office 2007");

            Assert.True(model.IsSkinSettingsEnabled);
            Assert.Equal("Blue", model.SkinSettings.Data);
            AssertDefined("ENABLE_SKINFRAMEWORK", "SKIN_APPLYCOLORS", "SKIN_APPLYFRAME", "SKIN_APPLYMENUS", "SKIN_APPLYMETRICS");
            Assert.Equal("\"Office2007.cjstyles\"", macros["VALUE_SKIN_FILE"]);
            Assert.Equal("\"NormalBlue.ini\"", macros["VALUE_SKIN_SETTINGS"]);

            // The settings name maps to the ini name: Black gives NormalBlack.ini.
            model.SkinSettings = Item(model.SkinsSettings, "Black");
            Assert.Equal("\"NormalBlack.ini\"", macros["VALUE_SKIN_SETTINGS"]);

            // None sets the settings list to null, removes every skin macro (USE_SKINFRAMEWORK
            // after commit), and defines a marker macro instead.
            model.Skin = Item(model.Skins, "None");
            model.CommitOptions();

            Assert.Null(model.SkinsSettings);
            AssertDefined("__FORMAL_NO_SKINFRAMEWORK__");
            AssertUndefined("ENABLE_SKINFRAMEWORK", "USE_SKINFRAMEWORK", "VALUE_SKIN_FILE", "VALUE_SKIN_SETTINGS", "SKIN_APPLYCOLORS", "SKIN_APPLYFRAME", "SKIN_APPLYMENUS", "SKIN_APPLYMETRICS");
        }

        [Fact]
        public void ViewBaseSelectsItsViewTypes()
        {
            // The default plain view base has no view types to pick.
            Assert.False(model.IsViewTypeEnabled);

            // Chart preselects 3D Pie, and choosing Bar swaps CHARTTYPE_PIE3D for CHARTTYPE_BAR.
            model.ViewBase = Item(model.ViewBases, "Chart");
            Assert.Equal("3D Pie", model.ViewType.Data);
            model.ViewType = Item(model.ViewTypes, "Bar");
            model.ChartAppearance = Item(model.ChartAppearances, "Black");
            model.ChartPalette = Item(model.ChartPalettes, "Fire");
            AssertDefined("VIEWBASE_CHARTVIEW", "CHARTTYPE_BAR", "CHARTAPPEARANCE_BLACK", "CHARTPALETTE_FIRE");
            AssertUndefined("VIEWBASE_VIEW", "CHARTTYPE_PIE3D");

            // Leaving Chart removes all chart macros, including appearance and palette.
            model.ViewBase = Item(model.ViewBases, "FlowGraph");
            Assert.Equal("FlowChart", model.ViewType.Data);
            model.ViewType = Item(model.ViewTypes, "Network");
            AssertDefined("VIEWBASE_FLOWGRAPHVIEW", "FLOWGRAPH_NETWORK");
            AssertUndefined("VIEWBASE_CHARTVIEW", "CHARTTYPE_BAR", "CHARTAPPEARANCE_BLACK", "CHARTPALETTE_FIRE");

            // After commit the USE_ macros follow the current view base only: USE_SYNTAXEDIT is
            // defined, while USE_FLOWGRAPH and USE_CHART are not.
            model.ViewBase = Item(model.ViewBases, "SyntaxEdit");
            model.ViewType = Item(model.ViewTypes, "Python");
            model.CommitOptions();
            AssertDefined("VIEWBASE_SYNTAXEDITVIEW", "SYNTAXEDIT_LANGUAGE_PYTHON", "USE_SYNTAXEDIT");
            AssertUndefined("FLOWGRAPH_NETWORK", "SYNTAXEDIT_LANGUAGE_CPP", "USE_FLOWGRAPH", "USE_CHART");
        }

        [Fact]
        public void FinishDerivesThePanesMacros()
        {
            // Together the three panes give USE_DOCKINGPANE, USE_PROPERTYGRID and USE_TASKPANEL,
            // once committed.
            model.StructurePane = true;
            model.PropertiesPane = true;
            model.ToolboxPane = true;
            model.CommitOptions();

            AssertDefined("ADVPANES_PANES_ENABLED", "USE_DOCKINGPANE", "USE_PROPERTYGRID", "USE_TASKPANEL");
        }

        [Fact]
        public void ExclusiveOptionsClearEachOtherAndRestartManagerClearsItsOptions()
        {
            // Each exclusive pair clears its partner, whichever of the two is set last.
            model.LayoutSerializationIni = true;
            model.LayoutSerializationXml = true;
            Assert.False(model.LayoutSerializationIni);

            model.LayoutSerializationIni = true;
            Assert.False(model.LayoutSerializationXml);

            model.Minimized = true;
            model.Maximized = true;
            Assert.False(model.Minimized);

            model.Minimized = true;
            Assert.False(model.Maximized);

            // Recovery is enabled only while the restart manager is on. Turning it off disables
            // the sub-options and removes all three macros.
            model.RestartManager = true;
            model.RestartManagerReopen = true;
            model.RestartManagerRecovery = true;
            Assert.True(model.RestartManagerRecoveryEnabled);

            model.RestartManager = false;
            Assert.False(model.RestartManagerOptionsEnabled);
            AssertUndefined("ADVFTR_RESTARTMGR", "ADVFTR_RESTARTMGR_REOPEN", "ADVFTR_RESTARTMGR_RECOVERY");
        }
    }
}
