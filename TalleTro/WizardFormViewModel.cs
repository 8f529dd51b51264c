/*
 * Holds the state of a project-generation wizard form and turns the user's choices into entries of
 * one shared string dictionary of replacement keys. Each option group is a ConfigurationState that
 * registers one or more dictionary keys per display label, and derived predicates such as
 * IsRibbonConfiguration read selections back by testing those keys through Any. Plain on/off
 * options are written straight into the dictionary through Define, Undefine and SetFlagProperty.
 * Initialize must run first, since it supplies the dictionary and registers every option; setters
 * then cascade through UpdateCommandBarsSettings, UpdateVisualStyles, UpdateViewBaseSettings and
 * UpdateUIFlags to keep dependent groups active and raise PropertyChanged for each derived
 * property. CommitOptions runs at the end to derive USE_ and ENABLE_ keys from the final
 * selections.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace TalleTro
{
	/// <summary>
	/// Acts as the binding source of the wizard form; each public property is either a list and
	/// selection pair backed by a ConfigurationState, or a Boolean backed by the presence of one
	/// dictionary key.
	/// </summary>
	class WizardFormViewModel : INotifyPropertyChanged
	{
		#region Constructor

		/// <summary>
		/// Builds the two lookup arrays that UpdateVisualStyles and the Skin setter loop over to
		/// switch off a whole family of settings groups before enabling one; field initializers run
		/// before this body, so each element is an already created state.
		/// </summary>
		public WizardFormViewModel()
		{
			// Holds the thirteen theme-settings states; a new theme-settings state must be listed
			// here as well as wired in Initialize and the switch statements, or it would stay
			// active after another theme is chosen.
			visualStyleSettings = new ConfigurationState[]
			{
				settingsOffice2016, settingsOffice2013, settingsOffice2010, settingsOffice2007,
				settingsWindows10, settingsWindows11, settingsWindows7, settingsVisualStudio2022, settingsVisualStudio2019,
				settingsVisualStudio2017, settingsVisualStudio2015, settingsVisualStudio2012Light, settingsVisualStudio2012Dark
			};

			// Holds the eight skin-settings states, so the Skin setter can deactivate all of them
			// before activating the one that matches the chosen skin.
			skinSettings = new ConfigurationState[]
			{
				skinSettingsWindows10, skinSettingsWindows8, skinSettingsVista, skinSettingsXPLuna,
				skinSettingsXPRoyal, skinSettingsOffice2010, skinSettingsOffice2007, skinSettingsTalterex
			};
		}

		#endregion

		#region Members

		/// <summary>
		/// Recent-file count written by Initialize and restored when switching to a frame type
		/// whose dictionary lacks the key; NumberOfRecentFiles later parses it back from its string
		/// form.
		/// </summary>
		const int defaultNumberOfRecentFiles = 10;

		/// <summary>
		/// The dictionary shared with every ConfigurationState; it stays null until Initialize, and
		/// while null Any returns false and SetFlagProperty only raises PropertyChanged, whereas
		/// Define and Undefine would throw.
		/// </summary>
		private Dictionary<string, string> replacementDictionary;

		private ConfigurationState[] visualStyleSettings;
		private ConfigurationState[] skinSettings;

		// Configuration Sates
		private ConfigurationState appType = new ConfigurationState("Multiple Documents");
		/// <summary>
		/// Each constructor string matches one of the labels that Initialize registers for that
		/// state, for example Ribbon among the frame command bar labels and 3D Pie among the chart
		/// types.
		/// </summary>
		private ConfigurationState frameCommandBars = new ConfigurationState("Ribbon");
		private ConfigurationState dialogCommandBars = new ConfigurationState("Toolbar");
		private ConfigurationState charset = new ConfigurationState("Unicode");
		private ConfigurationState useOfMfc = new ConfigurationState("Use MFC shared DLLs");
		private ConfigurationState viewBase = new ConfigurationState("Blank");
		private ConfigurationState flowGraphType = new ConfigurationState("FlowChart");
		private ConfigurationState chartType = new ConfigurationState("3D Pie");
		private ConfigurationState chartAppearance = new ConfigurationState("Nature");
		private ConfigurationState chartPalette = new ConfigurationState("Blue");
		private ConfigurationState syntaxLanguage = new ConfigurationState("C++");
		private ConfigurationState ribbonVisualStyles = new ConfigurationState("Office 2016");
		private ConfigurationState commandBarsVisualStyles = new ConfigurationState("Office 2016");

		/// <summary>
		/// Theme-settings states, one per visual theme; only the one matching the current
		/// VisualStyle label is activated by UpdateVisualStyles.
		/// </summary>
		private ConfigurationState settingsOffice2016 = new ConfigurationState("Access Colorful");
		private ConfigurationState settingsOffice2013 = new ConfigurationState("Access");
		private ConfigurationState settingsOffice2010 = new ConfigurationState("Blue");
		private ConfigurationState settingsOffice2007 = new ConfigurationState("Blue");
		private ConfigurationState settingsWindows7 = new ConfigurationState("Blue");
		private ConfigurationState settingsWindows10 = new ConfigurationState("Light");
		private ConfigurationState settingsWindows11 = new ConfigurationState("Light");
		private ConfigurationState settingsVisualStudio2015 = new ConfigurationState("Light");
		private ConfigurationState settingsVisualStudio2017 = new ConfigurationState("Light");
		private ConfigurationState settingsVisualStudio2019 = new ConfigurationState("Light");
		private ConfigurationState settingsVisualStudio2022 = new ConfigurationState("Light");
		private ConfigurationState settingsVisualStudio2012Light = new ConfigurationState("Light");
		private ConfigurationState settingsVisualStudio2012Dark = new ConfigurationState("Dark");
		/// <summary>
		/// The None label is registered with the __FORMAL_NO_SKINFRAMEWORK__ marker key, which
		/// IsSkinSettingsEnabled tests.
		/// </summary>
		private ConfigurationState skins = new ConfigurationState("None");
		/// <summary>
		/// Skin-settings states, one per skin; the Skin setter activates at most one of them, and
		/// none for the None skin.
		/// </summary>
		private ConfigurationState skinSettingsWindows10 = new ConfigurationState("White");
		private ConfigurationState skinSettingsWindows8 = new ConfigurationState("Aero");
		private ConfigurationState skinSettingsVista = new ConfigurationState("Blue");
		private ConfigurationState skinSettingsXPLuna = new ConfigurationState("Blue");
		private ConfigurationState skinSettingsXPRoyal = new ConfigurationState("NormalColor");
		private ConfigurationState skinSettingsOffice2010 = new ConfigurationState("Blue");
		private ConfigurationState skinSettingsOffice2007 = new ConfigurationState("Blue");
		private ConfigurationState skinSettingsTalterex = new ConfigurationState("Blue");

		#endregion

		#region Initialize

		/// <summary>
		/// Raised by NotifyPropertyChanged; setters also raise it for each derived property whose
		/// value may have moved, so the form's bindings refresh.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Must be called before the form is used: it hands the dictionary to every state,
		/// registers the options of each group, activates the groups that apply to the default
		/// selections and defines the default window flags.
		/// </summary>
		public void Initialize(Dictionary<string, string> replacementDictionary)
		{
			// Kept by reference, so every Define and Undefine below and in the setters edits the
			// caller's dictionary directly.
			this.replacementDictionary = replacementDictionary;

			// Set the replacement dictionary of each state
			appType.ReplacementDictionary = replacementDictionary;
			frameCommandBars.ReplacementDictionary = replacementDictionary;
			dialogCommandBars.ReplacementDictionary = replacementDictionary;
			charset.ReplacementDictionary = replacementDictionary;
			useOfMfc.ReplacementDictionary = replacementDictionary;
			viewBase.ReplacementDictionary = replacementDictionary;
			flowGraphType.ReplacementDictionary = replacementDictionary;
			chartType.ReplacementDictionary = replacementDictionary;
			chartAppearance.ReplacementDictionary = replacementDictionary;
			chartPalette.ReplacementDictionary = replacementDictionary;
			syntaxLanguage.ReplacementDictionary = replacementDictionary;
			ribbonVisualStyles.ReplacementDictionary = replacementDictionary;
			commandBarsVisualStyles.ReplacementDictionary = replacementDictionary;
			settingsOffice2016.ReplacementDictionary = replacementDictionary;
			settingsOffice2013.ReplacementDictionary = replacementDictionary;
			settingsOffice2010.ReplacementDictionary = replacementDictionary;
			settingsOffice2007.ReplacementDictionary = replacementDictionary;
			settingsWindows10.ReplacementDictionary = replacementDictionary;
			settingsWindows11.ReplacementDictionary = replacementDictionary;
			settingsWindows7.ReplacementDictionary = replacementDictionary;
			settingsVisualStudio2015.ReplacementDictionary = replacementDictionary;
			settingsVisualStudio2017.ReplacementDictionary = replacementDictionary;
			settingsVisualStudio2019.ReplacementDictionary = replacementDictionary;
			settingsVisualStudio2022.ReplacementDictionary = replacementDictionary;
			settingsVisualStudio2012Light.ReplacementDictionary = replacementDictionary;
			settingsVisualStudio2012Dark.ReplacementDictionary = replacementDictionary;
			skins.ReplacementDictionary = replacementDictionary;
			skinSettingsWindows10.ReplacementDictionary = replacementDictionary;
			skinSettingsWindows8.ReplacementDictionary = replacementDictionary;
			skinSettingsVista.ReplacementDictionary = replacementDictionary;
			skinSettingsXPLuna.ReplacementDictionary = replacementDictionary;
			skinSettingsXPRoyal.ReplacementDictionary = replacementDictionary;
			skinSettingsOffice2010.ReplacementDictionary = replacementDictionary;
			skinSettingsOffice2007.ReplacementDictionary = replacementDictionary;
			skinSettingsTalterex.ReplacementDictionary = replacementDictionary;

			// Initialize appType
			appType["APPTYPE_DLG"] = "Dialog";
			appType["APPTYPE_DHTML_DLG"] = "HTML Dialog";
			appType["APPTYPE_SDI"] = "Single Document";
			appType["APPTYPE_MDI"] = "Multiple Documents";
			appType["APPTYPE_TABBED_MDI"] = "Multiple Tabbed Documents";
			appType["APPTYPE_MULTDOCS"] = "Multiple Top-Level Documents";
			// The indexer registers the dictionary key or keys that stand for each display label;
			// Activate is called here only for groups that apply to the default selections, which
			// is why several groups below are filled but left inactive.
			appType.Activate();

			// Initialize frameCommandBars
			frameCommandBars["CMDBARS_RIBBON"] = "Ribbon";
			frameCommandBars["CMDBARS_TOOLBAR"] = "Toolbar";
			frameCommandBars["CMDBARS_MENU"] = "Menu";
			// An option can carry several keys; Toolbar & Menu registers both CMDBARS_TOOLBAR and
			// CMDBARS_MENU, so IsCommandBarsConfiguration, which accepts either, is true for it.
			frameCommandBars["CMDBARS_TOOLBAR", "CMDBARS_MENU"] = "Toolbar & Menu";
			// The __FORMAL_ key marks the None choice; IsRibbonConfiguration and
			// IsCommandBarsConfiguration both test false for it, which the setters read as command
			// bars being none.
			frameCommandBars["__FORMAL_CMDBARS_NONE__"] = "None";
			frameCommandBars.Activate();

			// Initialize dialogCommandBars
			dialogCommandBars["CMDBARS_TOOLBAR", "ENABLE_DIALOG_COMMANDBARS"] = "Toolbar";
			// Every dialog option except None also carries ENABLE_DIALOG_COMMANDBARS; this group
			// stays inactive until the ApplicationType setter picks a dialog type, since the
			// default type is a frame.
			dialogCommandBars["CMDBARS_MENU", "ENABLE_DIALOG_COMMANDBARS"] = "Menu";
			dialogCommandBars["CMDBARS_TOOLBAR", "CMDBARS_MENU", "ENABLE_DIALOG_COMMANDBARS"] = "Toolbar & Menu";
			dialogCommandBars["__FORMAL_CMDBARS_NONE__"] = "None";

			// Initialize charset
			charset["CHARSET_UNICODE"] = "Unicode";
			charset["CHARSET_MBCS"] = "Multi-Byte";
			charset.Activate();

			// Initialize useOfMfc
			useOfMfc["MFC_SHARED"] = "Use MFC shared DLLs";
			useOfMfc["MFC_STATIC"] = "Use MFC static libraries";
			useOfMfc.Activate();

			// Initialize viewBase
			viewBase["VIEWBASE_VIEW"] = "Blank";
			viewBase["VIEWBASE_EDITVIEW"] = "Edit";
			viewBase["VIEWBASE_FORMVIEW"] = "Form";
			viewBase["VIEWBASE_HTMLVIEW"] = "HTML";
			viewBase["VIEWBASE_HTMLEDITVIEW"] = "HTML Edit";
			viewBase["VIEWBASE_LISTVIEW"] = "List";
			viewBase["VIEWBASE_RICHEDITVIEW"] = "RichEdit";
			viewBase["VIEWBASE_SCROLLVIEW"] = "Scroll";
			viewBase["VIEWBASE_TREEVIEW"] = "Tree";
			viewBase["VIEWBASE_CALENDARVIEW"] = "Calendar";
			viewBase["VIEWBASE_GRIDVIEW"] = "Grid";
			viewBase["VIEWBASE_SYNTAXEDITVIEW"] = "SyntaxEdit";
			viewBase["VIEWBASE_CHARTVIEW"] = "Chart";
			viewBase["VIEWBASE_FLOWGRAPHVIEW"] = "FlowGraph";
			viewBase["VIEWBASE_BROWSERVIEW"] = "WebBrowser";
			// The view base starts active for the default frame type, but its dependent flow
			// graph, chart and syntax groups are left to UpdateViewBaseSettings, which enables at
			// most one set of them from the view base label.
			viewBase.Activate();

			// Initialize flowGraphType
			flowGraphType["FLOWGRAPH_DBREL"] = "Database";
			flowGraphType["FLOWGRAPH_NETWORK"] = "Network";
			flowGraphType["FLOWGRAPH_FLOWCHART"] = "FlowChart";

			// Initialize chartType
			chartType["CHARTTYPE_AREA"] = "Area";
			// Chart type, appearance and palette are enabled together, and only when the view base
			// label is Chart.
			chartType["CHARTTYPE_BARANDLINE"] = "Bar-and-Line";
			chartType["CHARTTYPE_BAR"] = "Bar";
			chartType["CHARTTYPE_BUBBLE"] = "Bubble";
			chartType["CHARTTYPE_CANDLESTICK"] = "Candle Stick";
			chartType["CHARTTYPE_DIAGRAMS"] = "Diagrams";
			chartType["CHARTTYPE_DOUGHNUT"] = "Doughnut";
			chartType["CHARTTYPE_FASTLINE"] = "Fast Line";
			chartType["CHARTTYPE_FUNNEL"] = "Funnel";
			chartType["CHARTTYPE_GANTT"] = "Gantt";
			chartType["CHARTTYPE_LINE"] = "Line";
			chartType["CHARTTYPE_PIE"] = "Pie";
			chartType["CHARTTYPE_POINT"] = "Point";
			chartType["CHARTTYPE_PYRAMID"] = "Pyramid";
			chartType["CHARTTYPE_RADARAREA"] = "Radar Area";
			chartType["CHARTTYPE_RADARLINE"] = "Radar Line";
			chartType["CHARTTYPE_RADARPOINT"] = "Radar Point";
			chartType["CHARTTYPE_RADARSPLINE"] = "Radar Spline";
			chartType["CHARTTYPE_RANGEAREA"] = "Range Area";
			chartType["CHARTTYPE_RANGEBAR"] = "Range Bar";
			chartType["CHARTTYPE_SCATTERLINE"] = "ScatterLine";
			chartType["CHARTTYPE_SIDEBYSIDESTACKEDBAR"] = "Side-by-side Stacked Bar";
			chartType["CHARTTYPE_SPLINEAREA"] = "Spline Area";
			chartType["CHARTTYPE_SPLINE"] = "Spline";
			chartType["CHARTTYPE_STACKEDAREA"] = "Stacked Area";
			chartType["CHARTTYPE_STACKEDBAR"] = "Stacked Bar";
			chartType["CHARTTYPE_STACKEDSPLINEAREA"] = "Stacked Spline Area";
			chartType["CHARTTYPE_STEPAREA"] = "Step Area";
			chartType["CHARTTYPE_STEPLINE"] = "Step Line";
			chartType["CHARTTYPE_PIE3D"] = "3D Pie";
			chartType["CHARTTYPE_TORUS3D"] = "3D Torus";
			chartType["CHARTTYPE_DOUGHNUT3D"] = "3D Doughnut";
			chartType["CHARTTYPE_PYRAMID3D"] = "3D Pyramid";

			// Initialize chartAppearance
			chartAppearance["CHARTAPPEARANCE_NATURE"] = "Nature";
			chartAppearance["CHARTAPPEARANCE_BLACK"] = "Black";
			chartAppearance["CHARTAPPEARANCE_GRAY"] = "Gray";

			// Initialize chartPalette
			chartPalette["CHARTPALETTE_BLUE"] = "Blue";
			chartPalette["CHARTPALETTE_BLUEGRAY"] = "Blue-and-Gray";
			chartPalette["CHARTPALETTE_CAPPUCCINO"] = "Capuccino";
			chartPalette["CHARTPALETTE_CARIBBEAN"] = "Caribbean";
			chartPalette["CHARTPALETTE_DANVILLE"] = "Danville";
			chartPalette["CHARTPALETTE_EARTHTONE"] = "Earthone";
			chartPalette["CHARTPALETTE_FIRE"] = "Fire";
			chartPalette["CHARTPALETTE_FOURCOLOR"] = "Four Color";
			chartPalette["CHARTPALETTE_GRAY"] = "Gray";
			chartPalette["CHARTPALETTE_GREEN"] = "Green";
			chartPalette["CHARTPALETTE_GREENBLUE"] = "Green-and-Blue";
			chartPalette["CHARTPALETTE_GREENBROWN"] = "Green-and-Brown";
			chartPalette["CHARTPALETTE_HARVEST"] = "Harvest";
			chartPalette["CHARTPALETTE_ILLUSTRATION"] = "Illustration";
			chartPalette["CHARTPALETTE_IMPRESIONISM"] = "Impressionism";
			chartPalette["CHARTPALETTE_NATURAL"] = "Natural";
			chartPalette["CHARTPALETTE_NATURE"] = "Nature";
			chartPalette["CHARTPALETTE_OFFICE"] = "Office";
			chartPalette["CHARTPALETTE_ORANGEGREEN"] = "Orange-and-Green";
			chartPalette["CHARTPALETTE_PASTEL"] = "Pastel";
			chartPalette["CHARTPALETTE_PHOTODESIGN"] = "Photodesign";
			chartPalette["CHARTPALETTE_POSTMODERN"] = "Postmodern";
			chartPalette["CHARTPALETTE_PRIMARYCOLORS"] = "Primary Colors";
			chartPalette["CHARTPALETTE_PURPLE"] = "Purple";
			chartPalette["CHARTPALETTE_RAINBOW"] = "Rainbow";
			chartPalette["CHARTPALETTE_SPRINGTIME"] = "Spring Time";
			chartPalette["CHARTPALETTE_SUMMER"] = "Summer";
			chartPalette["CHARTPALETTE_TROPICAL"] = "Tropical";
			chartPalette["CHARTPALETTE_VIBRANT"] = "Vibrant";
			chartPalette["CHARTPALETTE_VIBRANTPASTEL"] = "Vibrant Pastel";
			chartPalette["CHARTPALETTE_VICTORIAN"] = "Victorian";

			// Initialize syntaxLanguage
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_CPP"] = "C++";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_HTMLASP"] = "HTML/ASP";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_INI"] = "INI";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_JSCRIPT"] = "JavaScript";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_LUA"] = "LUA";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_NSI"] = "NSI";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_PASCAL"] = "Pascal";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_SCHCLASS"] = "SCHCLASS";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_SQL"] = "SQL";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_VBNET"] = "VB.NET";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_VBSCRIPT"] = "VBScript";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_TXT"] = "Text";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_BASH"] = "Bash";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_CMD"] = "CMD/BAT";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_COBOL"] = "COBOL";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_FORTRAN"] = "Fortran";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_GO"] = "Go";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_JAVA"] = "Java";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_KOTLIN"] = "Kotlin";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_LATEX"] = "LaTeX";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_MARKDOWN"] = "Markdown";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_MATLAB"] = "MATLAB";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_OBJECTIVEC"] = "Objective-C";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_PERL"] = "Perl";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_PHP"] = "PHP";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_POWERSHELL"] = "PowerShell";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_PYTHON"] = "Python";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_R"] = "R";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_RUBY"] = "Ruby";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_RUST"] = "Rust";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_SCALA"] = "Scala";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_XAML"] = "XAML";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_XML"] = "XML";
			syntaxLanguage["SYNTAXEDIT_LANGUAGE_YAML"] = "YAML";


			// Initialize ribbonVisualStyles
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeOffice2016"] = "Office 2016";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeOffice2013"] = "Office 2013";
			// The three resource-based themes are told apart elsewhere by their display label, not
			// by one of the Is...Style predicates.
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeResource?Office 2010"] = "Office 2010";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeResource?Office 2007"] = "Office 2007";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeResource?Windows 7"] = "Windows 7";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeNativeWindows10"] = "Windows 10";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeNativeWindows11"] = "Windows 11";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2015"] = "Visual Studio 2015";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2017"] = "Visual Studio 2017";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2019"] = "Visual Studio 2019";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2022"] = "Visual Studio 2022";
			ribbonVisualStyles["VALUE_VISUAL_THEME=telneriaThemeNone"] = "Default";
			// Choosing this marker label makes UpdateVisualStyles remove the switching,
			// visual-styles and theme keys.
			ribbonVisualStyles["__FORMAL_VISUAL_STYLES_DISABLED__"] = "<Disabled>";
			// Ribbon styles start active because the default frame command bars are Ribbon; the
			// command bar style list below stays inactive until UpdateCommandBarsSettings switches
			// to it.
			ribbonVisualStyles.Activate();

			// Initialize commandBarsVisualStyles
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeOffice2016"] = "Office 2016";
			// Unlike the ribbon list, this one also offers the two Visual Studio 2012 themes.
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeOffice2013"] = "Office 2013";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeResource?Office 2010"] = "Office 2010";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeResource?Office 2007"] = "Office 2007";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeResource?Windows 7"] = "Windows 7";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeNativeWindows10"] = "Windows 10";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeNativeWindows11"] = "Windows 11";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2012Light"] = "Visual Studio 2012 Light";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2012Dark"] = "Visual Studio 2012 Dark";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2015"] = "Visual Studio 2015";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2017"] = "Visual Studio 2017";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2019"] = "Visual Studio 2019";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeVisualStudio2022"] = "Visual Studio 2022";
			commandBarsVisualStyles["VALUE_VISUAL_THEME=telneriaThemeNone"] = "Default";
			commandBarsVisualStyles["__FORMAL_VISUAL_STYLES_DISABLED__"] = "<Disabled>";

			// Initialize settingsOffice2016
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016AccessColorful"] = "Access Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016ExcelColorful"] = "Excel Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OneNoteColorful"] = "OneNote Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OutlookColorful"] = "Outlook Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PowerPointColorful"] = "PowerPoint Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PublisherColorful"] = "Publisher Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016WordColorful"] = "Word Colorful";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016AccessWhite"] = "Access White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016ExcelWhite"] = "Excel White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OneNoteWhite"] = "OneNote White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OutlookWhite"] = "Outlook White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PowerPointWhite"] = "PowerPoint White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PublisherWhite"] = "Publisher White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016WordWhite"] = "Word White";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016AccessDarkGray"] = "Access Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016ExcelDarkGray"] = "Excel Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OneNoteDarkGray"] = "OneNote Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OutlookDarkGray"] = "Outlook Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PowerPointDarkGray"] = "PowerPoint Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PublisherDarkGray"] = "Publisher Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016WordDarkGray"] = "Word Dark Gray";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016AccessBlack"] = "Access Black";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016ExcelBlack"] = "Excel Black";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OneNoteBlack"] = "OneNote Black";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016OutlookBlack"] = "Outlook Black";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PowerPointBlack"] = "PowerPoint Black";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016PublisherBlack"] = "Publisher Black";
			settingsOffice2016["VALUE_THEME_SETTINGS=telneriaIniOffice2016WordBlack"] = "Word Black";
			// Activated because the default ribbon style is Office 2016; every other
			// theme-settings group waits for UpdateVisualStyles.
			settingsOffice2016.Activate();

			// Initialize settingsOffice2013
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013Access"] = "Access";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013Excel"] = "Excel";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013OneNote"] = "OneNote";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013Outlook"] = "Outlook";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013PowerPoint"] = "PowerPoint";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013Publisher"] = "Publisher";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013Word"] = "Word";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013AccessGrayLight"] = "Access Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013ExcelGrayLight"] = "Excel Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013OneNoteGrayLight"] = "OneNote Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013OutlookGrayLight"] = "Outlook Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013PowerPointGrayLight"] = "PowerPoint Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013PublisherGrayLight"] = "Publisher Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013WordGrayLight"] = "Word Light Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013AccessGrayDark"] = "Access Dark Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013ExcelGrayDark"] = "Excel Dark Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013OneNoteGrayDark"] = "OneNote Dark Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013OutlookGrayDark"] = "Outlook Dark Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013PowerPointGrayDark"] = "PowerPoint Dark Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013PublisherGrayDark"] = "Publisher Dark Gray";
			settingsOffice2013["VALUE_THEME_SETTINGS=telneriaIniOffice2013WordGrayDark"] = "Word Dark Gray";

			// Initialize settingsOffice2010
			settingsOffice2010["VALUE_THEME_SETTINGS=telneriaIniOffice2010Blue"] = "Blue";
			settingsOffice2010["VALUE_THEME_SETTINGS=telneriaIniOffice2010Silver"] = "Silver";
			settingsOffice2010["VALUE_THEME_SETTINGS=telneriaIniOffice2010Black"] = "Black";

			// Initialize settingsOffice2007
			settingsOffice2007["VALUE_THEME_SETTINGS=telneriaIniOffice2007Blue"] = "Blue";
			settingsOffice2007["VALUE_THEME_SETTINGS=telneriaIniOffice2007Silver"] = "Silver";
			settingsOffice2007["VALUE_THEME_SETTINGS=telneriaIniOffice2007Black"] = "Black";
			settingsOffice2007["VALUE_THEME_SETTINGS=telneriaIniOffice2007Aqua"] = "Aqua";

			// Initialize settingsWindows10
			settingsWindows10["VALUE_THEME_SETTINGS=telneriaIniWindows10Light"] = "Light";
			settingsWindows10["VALUE_THEME_SETTINGS=telneriaIniWindows10Dark"] = "Dark";

			// Initialize settingsWindows11
			settingsWindows11["VALUE_THEME_SETTINGS=telneriaIniWindows11Light"] = "Light";
			settingsWindows11["VALUE_THEME_SETTINGS=telneriaIniWindows11Dark"] = "Dark";

			// Initialize settingsWindows7
			settingsWindows7["VALUE_THEME_SETTINGS=telneriaIniWindows7Blue"] = "Blue";

			// Initialize settingsVisualStudio2022
			settingsVisualStudio2022["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2022Light"] = "Light";
			settingsVisualStudio2022["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2022Blue"] = "Blue";
			settingsVisualStudio2022["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2022BlueExtra"] = "Blue Extra";
			settingsVisualStudio2022["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2022Dark"] = "Dark";

			// Initialize settingsVisualStudio2019
			settingsVisualStudio2019["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2019Light"] = "Light";
			settingsVisualStudio2019["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2019Blue"] = "Blue";
			settingsVisualStudio2019["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2019BlueExtra"] = "Blue Extra";
			settingsVisualStudio2019["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2019Dark"] = "Dark";

			// Initialize settingsVisualStudio2017
			settingsVisualStudio2017["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2017Light"] = "Light";
			settingsVisualStudio2017["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2017Blue"] = "Blue";
			settingsVisualStudio2017["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2017BlueExtra"] = "Blue Extra";
			settingsVisualStudio2017["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2017Dark"] = "Dark";

			// Initialize settingsVisualStudio2015
			settingsVisualStudio2015["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2015Light"] = "Light";
			settingsVisualStudio2015["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2015Blue"] = "Blue";
			settingsVisualStudio2015["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2015Dark"] = "Dark";

			// Initialize settingsVisualStudio2012Light
			settingsVisualStudio2012Light["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2012Light"] = "Light";

			// Initialize settingsVisualStudio2012Dark
			settingsVisualStudio2012Dark["VALUE_THEME_SETTINGS=telneriaIniVisualStudio2012Dark"] = "Dark";

			// Initialize skins
			skins["__FORMAL_NO_SKINFRAMEWORK__"] = "None";
			// Every real skin carries ENABLE_SKINFRAMEWORK, which CommitOptions turns into
			// USE_SKINFRAMEWORK.
			skins["VALUE_SKIN_FILE=\"Windows10.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Windows 10";
			skins["VALUE_SKIN_FILE=\"Windows8.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Windows 8";
			skins["VALUE_SKIN_FILE=\"Vista.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Windows Vista";
			skins["VALUE_SKIN_FILE=\"WinXP.Luna.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Windows XP Luna";
			skins["VALUE_SKIN_FILE=\"WinXP.Royale.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Windows XP Royal";
			skins["VALUE_SKIN_FILE=\"Office2010.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Office 2010";
			skins["VALUE_SKIN_FILE=\"Office2007.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Office 2007";
			skins["VALUE_SKIN_FILE=\"Talterex.cjstyles\"", "ENABLE_SKINFRAMEWORK"] = "Talterex";
			// Skins start on None, so no skin-settings group is activated here.
			skins.Activate();

			// Initialize skinSettingsWindows10
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"NormalRed.ini\""] = "Red";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"NormalGold.ini\""] = "Gold";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"NormalGray.ini\""] = "Gray";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"NormalBlack.ini\""] = "Black";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"NormalWhite.ini\""] = "White";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office Access.ini\""] = "Microsoft Office Access";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office Excel.ini\""] = "Microsoft Office Excel";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office OneNote.ini\""] = "Microsoft Office OneNote";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office Outlook.ini\""] = "Microsoft Office Outlook";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office Publisher.ini\""] = "Microsoft Office Publisher";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office Word.ini\""] = "Microsoft Office Word";
			skinSettingsWindows10["VALUE_SKIN_SETTINGS=\"Normal Microsoft Office PowerPoint.ini\""] = "Microsoft Office PowerPoint";

			// Initialize skinSettingsWindows8
			skinSettingsWindows8["VALUE_SKIN_SETTINGS=\"NormalAero.ini\""] = "Aero";

			// Initialize skinSettingsVista
			skinSettingsVista["VALUE_SKIN_SETTINGS=\"NormalBlue.ini\""] = "Blue";
			skinSettingsVista["VALUE_SKIN_SETTINGS=\"NormalBlack.ini\""] = "Black";
			skinSettingsVista["VALUE_SKIN_SETTINGS=\"NormalSilver.ini\""] = "Silver";

			// Initialize skinSettingsXPLuna
			skinSettingsXPLuna["VALUE_SKIN_SETTINGS=\"NormalBlue.ini\""] = "Blue";
			skinSettingsXPLuna["VALUE_SKIN_SETTINGS=\"NormalHomeStead.ini\""] = "HomeStead";
			skinSettingsXPLuna["VALUE_SKIN_SETTINGS=\"NormalMetallic.ini\""] = "Metallic";

			// Initialize skinSettingsXPRoyal
			skinSettingsXPRoyal["VALUE_SKIN_SETTINGS=\"NormalRoyal.ini\""] = "NormalColor";

			// Initialize skinSettingsOffice2010
			skinSettingsOffice2010["VALUE_SKIN_SETTINGS=\"NormalBlue.ini\""] = "Blue";
			skinSettingsOffice2010["VALUE_SKIN_SETTINGS=\"NormalSilver.ini\""] = "Silver";
			skinSettingsOffice2010["VALUE_SKIN_SETTINGS=\"NormalBlack.ini\""] = "Black";

			// Initialize skinSettingsOffice2007
			skinSettingsOffice2007["VALUE_SKIN_SETTINGS=\"LightBlue.ini\""] = "LightBlue";
			skinSettingsOffice2007["VALUE_SKIN_SETTINGS=\"NormalBlue.ini\""] = "Blue";
			skinSettingsOffice2007["VALUE_SKIN_SETTINGS=\"NormalAqua.ini\""] = "Aqua";
			skinSettingsOffice2007["VALUE_SKIN_SETTINGS=\"NormalSilver.ini\""] = "Silver";
			skinSettingsOffice2007["VALUE_SKIN_SETTINGS=\"NormalBlack.ini\""] = "Black";

			// Initialize skinSettingsTalterex
			skinSettingsTalterex["VALUE_SKIN_SETTINGS=\"NormalBlue.ini\""] = "Blue";
			skinSettingsTalterex["VALUE_SKIN_SETTINGS=\"NormalBlack.ini\""] = "Black";

			// Default values
			Define("ENABLE_STYLES_SWITCHING");

			// Possible window button
			Define("MFSTYLES_RIBBON_BACKSTAGE");
			// Window-style defaults; Define replaces an existing key, so these overwrite any value
			// already in the dictionary with an empty one.
			Define("MFSTYLES_RIBBON_QUICKACCESS");
			Define("MFSTYLES_CUSTOMIZABLE");
			Define("MFSTYLES_MINIMIZEBOX");
			Define("MFSTYLES_MAXIMIZEBOX");
			Define("MFSTYLES_SYSMENU");
			Define("MFSTYLES_ABOUTBOX");
			Define("MFSTYLES_STATUSBAR");

			// Possible child window button
			Define("CFSTYLES_MINIMIZEBOX");
			Define("CFSTYLES_MAXIMIZEBOX");

			// Other Advanced Features
			Define("ADVFTR_MANIFEST");
			Define("ADVFTR_DPI_AWARE");

			// Stored as the string 10; NumberOfRecentFiles parses it back with Int32.Parse.
			Define("VALUE_NUMBER_OF_RECENT_FILES", defaultNumberOfRecentFiles.ToString());

			// Signal the update
			NotifyPropertyChanged();
		}

		#endregion

		#region Commit

		/// <summary>
		/// Derives implied framework keys from the final selections and must run once, after the
		/// user has finished, since each call wraps the dialog title in another pair of quotes. The
		/// checks build on each other: ADVPANES_PANES_ENABLED is defined in the first step and read
		/// in the second, so the steps must keep this order.
		/// </summary>
		public void CommitOptions()
		{
			// Any selected pane, the message bar included, marks panes as enabled.
			if (Any("ADVPANES_STRUCTURE", "ADVPANES_TOOLBOX", "ADVPANES_EXPLORER", "ADVPANES_RESOURCES", "ADVPANES_DYNHELP", "ADVPANES_OUTPUT", "ADVPANES_PROPERTIES", "ADVPANES_NAVIGATION", "ADVPANES_MESSAGEBAR"))
			{
				Define("ADVPANES_PANES_ENABLED");
			}

			// Example: with only the output pane chosen, the first step defines
			// ADVPANES_PANES_ENABLED and this step then defines USE_DOCKINGPANE.
			if (Any("ADVPANES_PANES_ENABLED"))
			{
				Define("USE_DOCKINGPANE");
			}

			if (Any("ADVPANES_PROPERTIES"))
			{
				Define("USE_PROPERTYGRID");
			}

			if (Any("ADVPANES_TOOLBOX"))
			{
				Define("USE_TASKPANEL");
			}

			// Frame types pull in command bars, controls and markup; USE_CONTROLS and USE_MARKUP
			// may be defined again by later steps, which Define tolerates by replacing the key.
			if (Any("APPTYPE_SDI", "APPTYPE_MDI", "APPTYPE_TABBED_MDI", "APPTYPE_MULTDOCS"))
			{
				Define("USE_COMMANDBARS");
				Define("USE_CONTROLS");
				Define("USE_MARKUP");
			}

			// Ribbon needs the same controls and markup support as frames, plus USE_RIBBON.
			if (Any("CMDBARS_RIBBON"))
			{
				Define("USE_RIBBON");
				Define("USE_CONTROLS");
				Define("USE_MARKUP");
			}

			if (Any("MFSTYLES_CUSTOMIZABLE"))
			{
				Define("USE_MARKUP");
				Define("USE_CONTROLS");
			}

			// The marker carried by every skin option except None.
			if (Any("ENABLE_SKINFRAMEWORK"))
			{
				Define("USE_SKINFRAMEWORK");
			}

			if (Any("VIEWBASE_CALENDARVIEW"))
			{
				Define("USE_CALENDAR");
			}

			if (Any("VIEWBASE_CHARTVIEW"))
			{
				Define("USE_CHART");
			}

			if (Any("VIEWBASE_FLOWGRAPHVIEW"))
			{
				Define("USE_FLOWGRAPH");
			}

			if (Any("VIEWBASE_GRIDVIEW"))
			{
				Define("USE_GRIDCONTROL");
			}

			if (Any("VIEWBASE_SYNTAXEDITVIEW"))
			{
				Define("USE_SYNTAXEDIT");
			}

			if (Any("VIEWBASE_BROWSERVIEW"))
			{
				Define("USE_BROWSER");
			}

			// VALUE_VISUAL_THEME is removed when the <Disabled> style is chosen, so in that case
			// ENABLE_VISUAL_STYLES is removed too; otherwise visual styles are enabled, and when
			// no theme settings key exists VALUE_THEME_SETTINGS gets the literal NULL.
			if (Any("VALUE_VISUAL_THEME"))
			{
				Define("ENABLE_VISUAL_STYLES");

				if (!Any("VALUE_THEME_SETTINGS"))
				{
					Define("VALUE_THEME_SETTINGS", "NULL");
				}
			}
			else
			{
				Undefine("ENABLE_VISUAL_STYLES");
			}

			if (Any("VALUE_DIALOG_TITLE"))
			{
				// Wraps the title in double quotes, so a title My App becomes "My App"; running
				// CommitOptions a second time would quote it again.
				replacementDictionary["VALUE_DIALOG_TITLE"] = "\"" + replacementDictionary["VALUE_DIALOG_TITLE"] + "\"";
			}
		}

		#endregion

		#region Configuration type based properties

		/// <summary>
		/// Type predicates read selections straight from the dictionary keys, so they are false
		/// before Initialize and follow each setter at once.
		/// </summary>
		public Boolean IsDialogConfiguration { get { return Any("APPTYPE_DLG", "APPTYPE_DHTML_DLG"); } }

		public Boolean IsFrameConfiguration { get { return Any("APPTYPE_SDI", "APPTYPE_MDI", "APPTYPE_TABBED_MDI", "APPTYPE_MULTDOCS"); } }

		public Boolean IsRibbonConfiguration { get { return Any("CMDBARS_RIBBON"); } }

		public Boolean IsCommandBarsConfiguration { get { return Any("CMDBARS_TOOLBAR", "CMDBARS_MENU"); } }

		/// <summary>
		/// True for any ribbon or command bar choice and false for None.
		/// </summary>
		public Boolean IsVisualStylesEnabled { get { return IsRibbonConfiguration || IsCommandBarsConfiguration; } }

		/// <summary>
		/// Each style predicate matches one exact theme key value.
		/// </summary>
		public Boolean IsOffice2016Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeOffice2016"); } }
		public Boolean IsOffice2013Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeOffice2013"); } }
		public Boolean IsWindows10Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeNativeWindows10"); } }
		public Boolean IsWindows11Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeNativeWindows11"); } }
		public Boolean IsVisualStudio2022Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeVisualStudio2022"); } }
		public Boolean IsVisualStudio2019Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeVisualStudio2019"); } }
		public Boolean IsVisualStudio2017Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeVisualStudio2017"); } }
		public Boolean IsVisualStudio2015Style { get { return Any("VALUE_VISUAL_THEME=telneriaThemeVisualStudio2015"); } }
		public Boolean IsVisualStudio2012LightStyle { get { return Any("VALUE_VISUAL_THEME=telneriaThemeVisualStudio2012Light"); } }
		public Boolean IsVisualStudio2012DarkStyle { get { return Any("VALUE_VISUAL_THEME=telneriaThemeVisualStudio2012Dark"); } }
		/// <summary>
		/// Its true case is where VisualStylesSettings and VisualStyleSettings fall back to the
		/// VisualStyle label to choose among the Office 2010, Office 2007 and Windows 7 settings.
		/// </summary>
		public Boolean IsResourceStyle { get { return Any("VALUE_VISUAL_THEME=telneriaThemeResource"); } }

		/// <summary>
		/// False for None command bars, after &lt;Disabled&gt; has removed the theme key, and for
		/// the Default theme, whose key value is the none theme; the Default label has no settings
		/// group.
		/// </summary>
		public Boolean IsVisualStyleSettingsEnabled { get { return IsVisualStylesEnabled && Any("VALUE_VISUAL_THEME") && !Any("VALUE_VISUAL_THEME=telneriaThemeNone"); } }

		/// <summary>
		/// True whenever the None marker is absent, including before Initialize, when Any returns
		/// false.
		/// </summary>
		public Boolean IsSkinSettingsEnabled { get { return !Any("__FORMAL_NO_SKINFRAMEWORK__"); } }

		/// <summary>
		/// True only for the Chart, FlowGraph and SyntaxEdit view bases, the ones with a sub-type
		/// list.
		/// </summary>
		public Boolean IsViewTypeEnabled { get { return ViewTypes != null; } }

		/// <summary>
		/// Hidden rather than Collapsed, so the hidden controls keep their layout space.
		/// </summary>
		public Visibility ChartSettingsVisibility { get { return Any("VIEWBASE_CHARTVIEW") ? Visibility.Visible : Visibility.Hidden; } }
		public Visibility EnableCustomizationVisibility { get { return (IsRibbonConfiguration || IsCommandBarsConfiguration) ? Visibility.Visible : Visibility.Hidden; } }
		public Visibility RibbonSettingsVisibility { get { return IsRibbonConfiguration ? Visibility.Visible : Visibility.Hidden; } }
		public Visibility VisualStyleSwitchingVisibility { get { return (IsFrameConfiguration && IsVisualStylesEnabled) ? Visibility.Visible : Visibility.Hidden; } }

		/// <summary>
		/// These four are always true, so UpdateUIFlags never clears the matching flags.
		/// </summary>
		public Boolean MinimizeBoxEnabled { get { return true; } }
		public Boolean MaximizeBoxEnabled { get { return true; } }
		public Boolean SystemMenuEnabled { get { return true; } }
		public Boolean AboutBoxEnabled { get { return true; } }
		/// <summary>
		/// Status bar and split window are unavailable for dialog types.
		/// </summary>
		public Boolean StatusBarEnabled { get { return !IsDialogConfiguration; } }
		public Boolean SplitWindowEnabled { get { return !IsDialogConfiguration; } }
		/// <summary>
		/// Child-window options apply only to the plain multiple-document type, not to the tabbed
		/// or top-level variants.
		/// </summary>
		public Boolean ChildMinimizeBoxEnabled { get { return Any("APPTYPE_MDI"); } }
		public Boolean ChildMaximizeBoxEnabled { get { return Any("APPTYPE_MDI"); } }
		public Boolean ChildMaximizedEnabled { get { return Any("APPTYPE_MDI"); } }
		/// <summary>
		/// Recovery depends on reopen, which depends on the restart manager and a frame type; the
		/// setters of those flags raise the matching notifications.
		/// </summary>
		public Boolean RestartManagerOptionsEnabled { get { return RestartManager && IsFrameConfiguration; } }
		public Boolean RestartManagerRecoveryEnabled { get { return RestartManagerOptionsEnabled && RestartManagerReopen; } }
		/// <summary>
		/// Layout serialization and the message bar need a frame with ribbon or command bars.
		/// </summary>
		public Boolean LayoutSerializationEnabled { get { return (IsCommandBarsConfiguration || IsRibbonConfiguration) && IsFrameConfiguration; } }
		public Boolean DialogResizerEnabled { get { return IsDialogConfiguration && IsCommandBarsConfiguration; } }
		public Boolean MessageBarEnabled { get { return (IsCommandBarsConfiguration || IsRibbonConfiguration) && IsFrameConfiguration; } }

		#endregion

		#region Active Configuration State: Application Type, Frame/Dlg CommandBars

		public List<StringObject> ApplicationTypes
		{
			get { return appType.Values; }
		}

		/// <summary>
		/// Changing the type resets the options that the new type cannot use, then re-derives
		/// command bars, view base and window flags, in that order.
		/// </summary>
		public StringObject ApplicationType
		{
			get { return appType.Current; }
			set
			{
				// Captured before anything changes, so UpdateCommandBarsSettings can tell whether
				// the earlier choice was None.
				var commandBarsWereNone = !IsRibbonConfiguration && !IsCommandBarsConfiguration;
				// Both command bar groups are switched off first; only the one matching the new
				// type is activated again in the branches below.
				dialogCommandBars.Deactivate();
				frameCommandBars.Deactivate();
				appType.Current = value;

				var previouslyNone = false;

				// IsDialogConfiguration reads the freshly set type.
				if (IsDialogConfiguration) // Dialog
				{
					// We only need to copy the single project name to the extended
					Debug.Assert(replacementDictionary.ContainsKey("$projectname$"));
					// Copies the project name as the default dialog title; if the key is missing,
					// the Debug.Assert fires only in debug builds and the indexer then throws
					// KeyNotFoundException.
					replacementDictionary["VALUE_DIALOG_TITLE"] = replacementDictionary["$projectname$"];

					// Unsupported on dialogs
					Undefine("VALUE_NUMBER_OF_RECENT_FILES");

					if (!IsRibbonConfiguration && !IsCommandBarsConfiguration)
						EnableVisualStyleSwitching = false;

					// Frame-only features are cleared through their setters, so each change also
					// updates the dictionary and raises its own notification.
					LayoutSerializationXml = false;
					LayoutSerializationIni = false;
					MessageBar = false;
					RestartManagerRecovery = false;
					RestartManagerReopen = false;
					Printing = false;
					StructurePane = false;
					ToolboxPane = false;
					PropertiesPane = false;
					OutputPane = false;
					DynamicHelpPane = false;
					ResourcesPane = false;
					ExplorerPane = false;
					EnableVisualStyleSwitching = false;

					// Update the dialog command bars
					dialogCommandBars.Activate();
				}
				else // Frame
				{
					// Only a frame passes on the earlier None state, so a dialog never triggers
					// the reset to default switching and customization in
					// UpdateCommandBarsSettings; keys already present, such as a recent-file count
					// the user changed, survive a switch back to a frame.
					previouslyNone = commandBarsWereNone;

					// Unsupported on frames only
					Undefine("VALUE_DIALOG_TITLE");

					// Set value only if new
					if (!replacementDictionary.ContainsKey("VALUE_NUMBER_OF_RECENT_FILES"))
						NumberOfRecentFiles = defaultNumberOfRecentFiles;

					// Set value only if new
					if (!replacementDictionary.ContainsKey("ENABLE_STYLES_SWITCHING"))
						EnableVisualStyleSwitching = true;

					// The resizer exists only for dialogs.
					DialogResizer = false;

					// Update the frame command bars
					frameCommandBars.Activate();
				}

				// Command bars are updated before the view base and window flags; UpdateUIFlags
				// reads the Enabled predicates, which depend on the new type.
				UpdateCommandBarsSettings(previouslyNone);
				UpdateViewBaseSettings();
				UpdateUIFlags();

				// These derived properties have no setter that would raise a change, so they are
				// announced here.
				NotifyPropertyChanged("DialogResizerEnabled");
				NotifyPropertyChanged("RestartManagerOptionsEnabled");
				NotifyPropertyChanged("LayoutSerializationEnabled");
				NotifyPropertyChanged("MessageBarEnabled");
				NotifyPropertyChanged("DialogTitle");
				NotifyPropertyChanged("NumberOfRecentFiles");
				NotifyPropertyChanged("EnableVisualStyleSwitching");
				NotifyPropertyChanged("VisualStyleSwitchingVisibility");
				NotifyPropertyChanged("ApplicationType");
			}
		}

		/// <summary>
		/// Customization, backstage and quick access toolbar flags are plain dictionary keys;
		/// UpdateCommandBarsSettings forces them on or off when the command bars change.
		/// </summary>
		public Boolean EnableCustomization
		{
			get { return Any("MFSTYLES_CUSTOMIZABLE"); }
			set { SetFlagProperty("MFSTYLES_CUSTOMIZABLE", value); }
		}

		public Boolean UseRibbonBackstage
		{
			get { return Any("MFSTYLES_RIBBON_BACKSTAGE"); }
			set { SetFlagProperty("MFSTYLES_RIBBON_BACKSTAGE", value); }
		}

		public Boolean UseRibbonQAT
		{
			get { return Any("MFSTYLES_RIBBON_QUICKACCESS"); }
			set { SetFlagProperty("MFSTYLES_RIBBON_QUICKACCESS", value); }
		}

		/// <summary>
		/// Clears every window flag whose Enabled predicate has become false, then announces all
		/// predicates. Example: switching from multiple documents to single document makes
		/// ChildMinimizeBoxEnabled false, so CFSTYLES_MINIMIZEBOX is removed; switching back does
		/// not restore it.
		/// </summary>
		private void UpdateUIFlags()
		{
			if (!MinimizeBoxEnabled)
				MinimizeBox = false;

			if (!MaximizeBoxEnabled)
				MaximizeBox = false;

			if (!SystemMenuEnabled)
				SystemMenu = false;

			if (!AboutBoxEnabled)
				AboutBox = false;

			if (!StatusBarEnabled)
				StatusBar = false;

			if (!SplitWindowEnabled)
				SplitWindow = false;

			if (!ChildMinimizeBoxEnabled)
				ChildMinimizeBox = false;

			if (!ChildMaximizeBoxEnabled)
				ChildMaximizeBox = false;

			if (!ChildMaximizedEnabled)
				ChildMaximized = false;

			// Announced even when unchanged, since this method does not track which predicates
			// moved.
			NotifyPropertyChanged("MinimizeBoxEnabled");
			NotifyPropertyChanged("MaximizeBoxEnabled");
			NotifyPropertyChanged("SystemMenuEnabled");
			NotifyPropertyChanged("AboutBoxEnabled");
			NotifyPropertyChanged("StatusBarEnabled");
			NotifyPropertyChanged("SplitWindowEnabled");
			NotifyPropertyChanged("ChildMinimizeBoxEnabled");
			NotifyPropertyChanged("ChildMaximizeBoxEnabled");
			NotifyPropertyChanged("ChildMaximizedEnabled");
		}

		#endregion

		#region Active Configuration State: viewBase, chartType, chartAppearance, chartPalette

		/// <summary>
		/// Re-derives which view sub-type group is active from the view base label. With self true,
		/// as from the ViewBase setter, the view base group is left as is so the choice just made
		/// is kept; otherwise it is deactivated and, for frames, activated again.
		/// </summary>
		private void UpdateViewBaseSettings(Boolean self = false)
		{
			if (!self)
				viewBase.Deactivate();

			flowGraphType.Deactivate();
			syntaxLanguage.Deactivate();
			chartType.Deactivate();
			chartAppearance.Deactivate();
			chartPalette.Deactivate();

			// Dialogs have no view base, so every dependent group stays off and ViewBase returns
			// null.
			if (!IsDialogConfiguration)
			{
				if (!self)
					viewBase.Activate();

				// Example: label Chart activates type, appearance and palette; Blank or any other
				// label outside the three cases activates nothing, which makes ViewTypes null.
				switch (ViewBase?.Data)
				{
					case "Chart":
						chartType.Activate();
						chartAppearance.Activate();
						chartPalette.Activate();
						break;

					case "FlowGraph":
						flowGraphType.Activate();
						break;

					case "SyntaxEdit":
						syntaxLanguage.Activate();
						break;
				}
			}

			// The lists and selections of every dependent group are announced, since any of them
			// may have become active or inactive.
			NotifyPropertyChanged("ChartSettingsVisibility");

			NotifyPropertyChanged("ChartAppearances");
			NotifyPropertyChanged("ChartAppearance");

			NotifyPropertyChanged("ChartPalettes");
			NotifyPropertyChanged("ChartPalette");

			NotifyPropertyChanged("ViewType");
			NotifyPropertyChanged("ViewTypes");
			NotifyPropertyChanged("IsViewTypeEnabled");

			NotifyPropertyChanged("ViewBase");
			NotifyPropertyChanged("ViewBases");
		}

		/// <summary>
		/// Null for dialogs, so a bound list shows nothing.
		/// </summary>
		public List<StringObject> ViewBases { get { return IsFrameConfiguration ? viewBase.Values : null; } }

		public StringObject ViewBase
		{
			get { return IsFrameConfiguration ? viewBase.Current : null; }
			set
			{
				// A null from the UI, as when the list is replaced, is ignored, but the dependent
				// groups are still re-derived.
				if (value != null)
					viewBase.Current = value;
				UpdateViewBaseSettings(true);
			}
		}

		/// <summary>
		/// Chooses the sub-type list from the view base label; null for dialogs and for view bases
		/// without sub-types.
		/// </summary>
		public List<StringObject> ViewTypes
		{
			get
			{
				switch (ViewBase?.Data)
				{
					case "Chart": return chartType.Values;
					case "FlowGraph": return flowGraphType.Values;
					case "SyntaxEdit": return syntaxLanguage.Values;
				}

				return null;
			}
		}

		public StringObject ViewType
		{
			get
			{
				switch (ViewBase?.Data)
				{
					case "Chart": return chartType.Current;
					case "FlowGraph": return flowGraphType.Current;
					case "SyntaxEdit": return syntaxLanguage.Current;
				}

				return null;
			}
			set
			{
				// Writes into the group that matches the current view base; the value is expected
				// to come from ViewTypes.
				if (value != null)
					switch (ViewBase.Data)
					{
						case "Chart": chartType.Current = value; break;
						case "FlowGraph": flowGraphType.Current = value; break;
						case "SyntaxEdit": syntaxLanguage.Current = value; break;
					}

				NotifyPropertyChanged("ViewType");
			}
		}

		/// <summary>
		/// Returned whether or not the chart group is active; ChartSettingsVisibility hides these
		/// controls for other view bases.
		/// </summary>
		public List<StringObject> ChartAppearances { get { return chartAppearance.Values; } }

		/// <summary>
		/// A null from the UI is ignored, but the change is still announced so the control re-reads
		/// the current choice.
		/// </summary>
		public StringObject ChartAppearance
		{
			get { return chartAppearance.Current; }
			set
			{
				if (value != null)
					chartAppearance.Current = value;
				NotifyPropertyChanged("ChartAppearance");
			}
		}

		public List<StringObject> ChartPalettes { get { return chartPalette.Values; } }

		public StringObject ChartPalette
		{
			get { return chartPalette.Current; }
			set
			{
				if (value != null)
					chartPalette.Current = value;
				NotifyPropertyChanged("ChartPalette");
			}
		}

		#endregion

		#region Active Configuration State: charset

		public List<StringObject> Charsets { get { return charset.Values; } }

		/// <summary>
		/// NotifyPropertyChanged without an argument raises the change for Charset through
		/// CallerMemberName.
		/// </summary>
		public StringObject Charset
		{
			get { return charset.Current; }
			set
			{
				charset.Current = value;
				NotifyPropertyChanged();
			}
		}

		#endregion

		#region Active Configuration State: use of MFC

		public List<StringObject> MfcUses { get { return useOfMfc.Values; } }

		/// <summary>
		/// Same pattern as Charset, announcing UseOfMfc.
		/// </summary>
		public StringObject UseOfMfc
		{
			get { return useOfMfc.Current; }
			set
			{
				useOfMfc.Current = value;
				NotifyPropertyChanged();
			}
		}

		#endregion

		#region Active Configuration State: visualStyles, visualStylesSettings

		/// <summary>
		/// Chooses the style list that matches the command bar type and applies the default flags
		/// for it. previouslyNone is true only when the earlier choice had no command bars; then
		/// switching and customization are turned back on, while a change between ribbon and
		/// command bars keeps the user's values.
		/// </summary>
		private void UpdateCommandBarsSettings(Boolean previouslyNone)
		{
			// Reset
			commandBarsVisualStyles.Deactivate();
			ribbonVisualStyles.Deactivate();

			// Backstage and quick access are forced on for ribbon and off otherwise, so the user's
			// earlier choice for them is not kept across a change.
			if (IsRibbonConfiguration)
			{
				// Use Ribbon Visual Styles
				ribbonVisualStyles.Activate();

				// These options are available only with Ribbon
				UseRibbonBackstage = true;
				UseRibbonQAT = true;

				// Reset to Defaults
				if (previouslyNone)
				{
					EnableVisualStyleSwitching = true;
					EnableCustomization = true;
				}
			}
			else
			{
				// These options are available only with Ribbon
				UseRibbonBackstage = false;
				UseRibbonQAT = false;

				if (IsCommandBarsConfiguration)
				{
					// Use Command Bars Visual Styles
					commandBarsVisualStyles.Activate();

					// Reset to Defaults
					if (previouslyNone)
					{
						EnableVisualStyleSwitching = true;
						EnableCustomization = true;
					}
				}
				else // None
				{
					// No Styles, no Customization
					EnableVisualStyleSwitching = false;
					EnableCustomization = false;
				}
			}

			// Runs after the style list is activated, since UpdateVisualStyles reads VisualStyle,
			// which picks its list from the command bar type.
			UpdateVisualStyles();

			NotifyPropertyChanged("IsDialogConfiguration");
			NotifyPropertyChanged("IsFrameConfiguration");
			NotifyPropertyChanged("VisualStyle");
			NotifyPropertyChanged("VisualStyles");
			NotifyPropertyChanged("IsVisualStyleSettingsEnabled");
			NotifyPropertyChanged("IsVisualStylesEnabled");

			NotifyPropertyChanged("CommandBarsType");
			NotifyPropertyChanged("CommandBarsTypes");

			NotifyPropertyChanged("EnableCustomizationVisibility");
			NotifyPropertyChanged("RibbonSettingsVisibility");
		}

		/// <summary>
		/// Dialogs and frames each keep their own command bar choice.
		/// </summary>
		public List<StringObject> CommandBarsTypes { get { return IsDialogConfiguration ? dialogCommandBars.Values : frameCommandBars.Values; } }

		public StringObject CommandBarsType
		{
			get { return IsDialogConfiguration ? dialogCommandBars.Current : frameCommandBars.Current; }
			set
			{
				if (value != null)
				{
					// Get if previously none
					var previouslyNone = !IsRibbonConfiguration && !IsCommandBarsConfiguration;

					// Update the command bars
					(IsDialogConfiguration ? dialogCommandBars : frameCommandBars).Current = value;

					// Example: a frame with None switched to Toolbar gives previouslyNone true, so
					// visual style switching and customization are turned on again; Ribbon to
					// Toolbar gives false and leaves them as they were.
					UpdateCommandBarsSettings(previouslyNone);
					UpdateUIFlags();
				}

				NotifyPropertyChanged("CommandBarsType");
			}
		}

		/// <summary>
		/// Null when command bars are None, which leaves VisualStyle null too.
		/// </summary>
		public List<StringObject> VisualStyles
		{
			get
			{
				if (IsRibbonConfiguration)
					return ribbonVisualStyles.Values;
				else if (IsCommandBarsConfiguration)
					return commandBarsVisualStyles.Values;
				else
					return null;
			}
		}

		/// <summary>
		/// Follows the command bar type in the same order as VisualStyles: ribbon first, then
		/// command bars, null for None.
		/// </summary>
		public StringObject VisualStyle
		{
			get
			{
				if (IsRibbonConfiguration)
					return ribbonVisualStyles.Current;
				else if (IsCommandBarsConfiguration)
					return commandBarsVisualStyles.Current;
				else
					return null;
			}
			set
			{
				if (value != null)
				{
					// Leaving Default or <Disabled> for any other style turns switching back on,
					// because <Disabled> removed ENABLE_STYLES_SWITCHING. Example: <Disabled> to
					// Office 2013 sets EnableVisualStyleSwitching true; Office 2013 to Default
					// leaves it as it was.
					var oldStyle = VisualStyle?.Data;

					// Unset disabled
					if (oldStyle != null
						&& ((oldStyle == "Default" && value.Data != "Default") 
							|| (oldStyle == "<Disabled>" && value.Data != "<Disabled>"))) EnableVisualStyleSwitching = true;

					// The value is written into whichever style group matches the command bar
					// type.
					if (IsRibbonConfiguration)
						ribbonVisualStyles.Current = value;
					if (IsCommandBarsConfiguration)
						commandBarsVisualStyles.Current = value;
					// Re-derives the theme-settings group for the new label.
					UpdateVisualStyles();
				}

				NotifyPropertyChanged("VisualStyle");
			}
		}

		/// <summary>
		/// Deactivates all theme-settings groups and activates the one named by the current style
		/// label; labels outside the switch leave all of them off.
		/// </summary>
		private void UpdateVisualStyles()
		{
			foreach (var m in visualStyleSettings)
				m.Deactivate();

			switch (VisualStyle?.Data)
			{
				case "Office 2016": settingsOffice2016.Activate(); break;
				case "Office 2013": settingsOffice2013.Activate(); break;
				case "Office 2010": settingsOffice2010.Activate(); break;
				case "Office 2007": settingsOffice2007.Activate(); break;
				case "Windows 10": settingsWindows10.Activate(); break;
				case "Windows 11": settingsWindows11.Activate(); break;
				case "Windows 7": settingsWindows7.Activate(); break;
				case "Visual Studio 2022": settingsVisualStudio2022.Activate(); break;
				case "Visual Studio 2019": settingsVisualStudio2019.Activate(); break;
				case "Visual Studio 2017": settingsVisualStudio2017.Activate(); break;
				case "Visual Studio 2015": settingsVisualStudio2015.Activate(); break;
				case "Visual Studio 2012 Light": settingsVisualStudio2012Light.Activate(); break;
				case "Visual Studio 2012 Dark": settingsVisualStudio2012Dark.Activate(); break;

				// Default uses no settings group, so VisualStylesSettings and VisualStyleSettings
				// return null for it.
				case "Default": // NOP
					break;

				// Removes the keys directly rather than through the setter, and announces
				// EnableVisualStyleSwitching itself; CommitOptions later sees no theme key and
				// removes ENABLE_VISUAL_STYLES.
				case "<Disabled>":
					Undefine("ENABLE_STYLES_SWITCHING");
					Undefine("ENABLE_VISUAL_STYLES");
					Undefine("VALUE_VISUAL_THEME");
					NotifyPropertyChanged("EnableVisualStyleSwitching");
					break;
			}

			NotifyPropertyChanged("IsVisualStyleSettingsEnabled");
			NotifyPropertyChanged("VisualStyleSettings");
			NotifyPropertyChanged("VisualStylesSettings");
		}

		/// <summary>
		/// Picks the settings list from the theme key, testing each theme in turn; null when no
		/// group applies.
		/// </summary>
		public List<StringObject> VisualStylesSettings
		{
			get
			{
				if (IsOffice2016Style)
					return settingsOffice2016.Values;
				else if (IsOffice2013Style)
					return settingsOffice2013.Values;
				else if (IsWindows10Style)
					return settingsWindows10.Values;
				else if (IsWindows11Style)
					return settingsWindows11.Values;
				else if (IsVisualStudio2022Style)
					return settingsVisualStudio2022.Values;
				else if (IsVisualStudio2019Style)
					return settingsVisualStudio2019.Values;
				else if (IsVisualStudio2017Style)
					return settingsVisualStudio2017.Values;
				else if (IsVisualStudio2015Style)
					return settingsVisualStudio2015.Values;
				else if (IsVisualStudio2012LightStyle)
					return settingsVisualStudio2012Light.Values;
				else if (IsVisualStudio2012DarkStyle)
					return settingsVisualStudio2012Dark.Values;
				else if (IsResourceStyle)
					switch (VisualStyle.Data)
					{
						// The resource-based themes are split by the visual style label.
						case "Office 2010": return settingsOffice2010.Values;
						case "Office 2007": return settingsOffice2007.Values;
						case "Windows 7": return settingsWindows7.Values;
					}

				return null;
			}
		}

		/// <summary>
		/// Getter and setter use the same theme tests as VisualStylesSettings, so they address the
		/// group that list was drawn from.
		/// </summary>
		public StringObject VisualStyleSettings
		{
			get
			{
				if (IsOffice2016Style)
					return settingsOffice2016.Current;
				else if (IsOffice2013Style)
					return settingsOffice2013.Current;
				else if (IsWindows10Style)
					return settingsWindows10.Current;
				else if (IsWindows11Style)
					return settingsWindows11.Current;
				else if (IsVisualStudio2022Style)
					return settingsVisualStudio2022.Current;
				else if (IsVisualStudio2019Style)
					return settingsVisualStudio2019.Current;
				else if (IsVisualStudio2017Style)
					return settingsVisualStudio2017.Current;
				else if (IsVisualStudio2015Style)
					return settingsVisualStudio2015.Current;
				else if (IsVisualStudio2012LightStyle)
					return settingsVisualStudio2012Light.Current;
				else if (IsVisualStudio2012DarkStyle)
					return settingsVisualStudio2012Dark.Current;
				else if (IsResourceStyle)
					switch (VisualStyle.Data)
					{
						case "Office 2010": return settingsOffice2010.Current;
						case "Office 2007": return settingsOffice2007.Current;
						case "Windows 7": return settingsWindows7.Current;
					}

				return null;
			}
			set
			{
				if (value != null)
				{
					if (IsOffice2016Style)
						settingsOffice2016.Current = value;
					if (IsOffice2013Style)
						settingsOffice2013.Current = value;
					if (IsWindows10Style)
						settingsWindows10.Current = value;
					if (IsWindows11Style)
						settingsWindows11.Current = value;
					if (IsVisualStudio2022Style)
						settingsVisualStudio2022.Current = value;
					if (IsVisualStudio2019Style)
						settingsVisualStudio2019.Current = value;
					if (IsVisualStudio2017Style)
						settingsVisualStudio2017.Current = value;
					if (IsVisualStudio2015Style)
						settingsVisualStudio2015.Current = value;
					if (IsVisualStudio2012LightStyle)
						settingsVisualStudio2012Light.Current = value;
					if (IsVisualStudio2012DarkStyle)
						settingsVisualStudio2012Dark.Current = value;
					if (IsResourceStyle)
						switch (VisualStyle.Data)
						{
							case "Office 2010": settingsOffice2010.Current = value; break;
							case "Office 2007": settingsOffice2007.Current = value; break;
							case "Windows 7": settingsWindows7.Current = value; break;
						}
				}

				NotifyPropertyChanged("VisualStyleSettings");
			}
		}

		/// <summary>
		/// Reads and writes ENABLE_STYLES_SWITCHING, which several setters and UpdateVisualStyles
		/// also change directly.
		/// </summary>
		public Boolean EnableVisualStyleSwitching
		{
			get { return Any("ENABLE_STYLES_SWITCHING"); }
			set { SetFlagProperty("ENABLE_STYLES_SWITCHING", value); }
		}

		#endregion

		#region Active Configuration State: skins, skinSettings

		public List<StringObject> Skins { get { return skins.Values; } }

		/// <summary>
		/// The value must not be null, since its Data is read before anything else.
		/// </summary>
		public StringObject Skin
		{
			get { return skins.Current; }
			set
			{
				// Set default
				if (value.Data != "None" && skins.Current.Data == "None")
				{
					// Going from None to a skin turns all four apply flags on; going from one skin
					// to another keeps the user's choices, because the old label is tested before
					// it is replaced.
					ApplySkinColors = true;
					ApplySkinFrame = true;
					ApplySkinMenus = true;
					ApplySkinMetrics = true;
				}

				skins.Current = value;

				// All skin-settings groups are reset first, so only the chosen skin's group stays
				// active.
				foreach (var m in skinSettings)
					m.Deactivate();

				switch (value.Data)
				{
					case "Windows 10": skinSettingsWindows10.Activate(); break;
					case "Windows 8": skinSettingsWindows8.Activate(); break;
					case "Windows Vista": skinSettingsVista.Activate(); break;
					case "Windows XP Luna": skinSettingsXPLuna.Activate(); break;
					case "Windows XP Royal": skinSettingsXPRoyal.Activate(); break;
					case "Office 2010": skinSettingsOffice2010.Activate(); break;
					case "Office 2007": skinSettingsOffice2007.Activate(); break;
					case "Talterex": skinSettingsTalterex.Activate(); break;

					// None turns the four apply flags off and leaves no settings group active.
					case "None":
						ApplySkinColors = false;
						ApplySkinFrame = false;
						ApplySkinMenus = false;
						ApplySkinMetrics = false;
						break;
				}

				NotifyPropertyChanged("IsSkinSettingsEnabled");
				NotifyPropertyChanged("SkinSettings");
				NotifyPropertyChanged("SkinsSettings");
				NotifyPropertyChanged("Skin");
			}
		}

		/// <summary>
		/// Null for None, so the bound settings list is empty.
		/// </summary>
		public List<StringObject> SkinsSettings
		{
			get
			{
				switch (Skin.Data)
				{
					case "Windows 10": return skinSettingsWindows10.Values;
					case "Windows 8": return skinSettingsWindows8.Values;
					case "Windows Vista": return skinSettingsVista.Values;
					case "Windows XP Luna": return skinSettingsXPLuna.Values;
					case "Windows XP Royal": return skinSettingsXPRoyal.Values;
					case "Office 2010": return skinSettingsOffice2010.Values;
					case "Office 2007": return skinSettingsOffice2007.Values;
					case "Talterex": return skinSettingsTalterex.Values;
				}

				return null;
			}
		}

		public StringObject SkinSettings
		{
			get
			{
				switch (Skin.Data)
				{
					case "Windows 10": return skinSettingsWindows10.Current;
					case "Windows 8": return skinSettingsWindows8.Current;
					case "Windows Vista": return skinSettingsVista.Current;
					case "Windows XP Luna": return skinSettingsXPLuna.Current;
					case "Windows XP Royal": return skinSettingsXPRoyal.Current;
					case "Office 2010": return skinSettingsOffice2010.Current;
					case "Office 2007": return skinSettingsOffice2007.Current;
					case "Talterex": return skinSettingsTalterex.Current;
				}

				return null;
			}
			set
			{
				// Writes into the group of the current skin; ignored for None.
				if (value != null)
					switch (Skin.Data)
					{
						case "Windows 10": skinSettingsWindows10.Current = value; break;
						case "Windows 8": skinSettingsWindows8.Current = value; break;
						case "Windows Vista": skinSettingsVista.Current = value; break;
						case "Windows XP Luna": skinSettingsXPLuna.Current = value; break;
						case "Windows XP Royal": skinSettingsXPRoyal.Current = value; break;
						case "Office 2010": skinSettingsOffice2010.Current = value; break;
						case "Office 2007": skinSettingsOffice2007.Current = value; break;
						case "Talterex": skinSettingsTalterex.Current = value; break;
					}

				NotifyPropertyChanged("SkinSettings");
			}
		}

		/// <summary>
		/// Apply flags are plain keys, set through SetFlagProperty by the Skin setter or the user.
		/// </summary>
		public Boolean ApplySkinMetrics
		{
			get { return Any("SKIN_APPLYMETRICS"); }
			set { SetFlagProperty("SKIN_APPLYMETRICS", value); }
		}

		public Boolean ApplySkinFrame
		{
			get { return Any("SKIN_APPLYFRAME"); }
			set { SetFlagProperty("SKIN_APPLYFRAME", value); }
		}

		public Boolean ApplySkinColors
		{
			get { return Any("SKIN_APPLYCOLORS"); }
			set { SetFlagProperty("SKIN_APPLYCOLORS", value); }
		}

		public Boolean ApplySkinMenus
		{
			get { return Any("SKIN_APPLYMENUS"); }
			set { SetFlagProperty("SKIN_APPLYMENUS", value); }
		}

		#endregion

		#region UI features and Replacement Dictionary values

		/// <summary>
		/// Window flags; each getter is true when its key is present, whatever its value.
		/// </summary>
		public Boolean MinimizeBox
		{
			get { return Any("MFSTYLES_MINIMIZEBOX"); }
			set { SetFlagProperty("MFSTYLES_MINIMIZEBOX", value); }
		}

		public Boolean MaximizeBox
		{
			get { return Any("MFSTYLES_MAXIMIZEBOX"); }
			set { SetFlagProperty("MFSTYLES_MAXIMIZEBOX", value); }
		}

		/// <summary>
		/// Minimized and Maximized exclude each other: setting one true clears the other. Example:
		/// Minimized = true defines MFSTYLES_MINIMIZED, then sets Maximized false, which removes
		/// MFSTYLES_MAXIMIZED and stops, since only a true value clears the partner.
		/// </summary>
		public Boolean Minimized
		{
			get { return Any("MFSTYLES_MINIMIZED"); }
			set
			{
				SetFlagProperty("MFSTYLES_MINIMIZED", value);
				if (value)
					Maximized = false;
			}
		}

		public Boolean Maximized
		{
			get { return Any("MFSTYLES_MAXIMIZED"); }
			set
			{
				SetFlagProperty("MFSTYLES_MAXIMIZED", value);
				if (value)
					Minimized = false;
			}
		}

		public Boolean SystemMenu
		{
			get { return Any("MFSTYLES_SYSMENU"); }
			set { SetFlagProperty("MFSTYLES_SYSMENU", value); }
		}

		public Boolean AboutBox
		{
			get { return Any("MFSTYLES_ABOUTBOX"); }
			set { SetFlagProperty("MFSTYLES_ABOUTBOX", value); }
		}

		public Boolean StatusBar
		{
			get { return Any("MFSTYLES_STATUSBAR"); }
			set { SetFlagProperty("MFSTYLES_STATUSBAR", value); }
		}

		public Boolean SplitWindow
		{
			get { return Any("MFSTYLES_SPLITWINDOW"); }
			set { SetFlagProperty("MFSTYLES_SPLITWINDOW", value); }
		}

		public Boolean ChildMinimizeBox
		{
			get { return Any("CFSTYLES_MINIMIZEBOX"); }
			set { SetFlagProperty("CFSTYLES_MINIMIZEBOX", value); }
		}

		public Boolean ChildMaximizeBox
		{
			get { return Any("CFSTYLES_MAXIMIZEBOX"); }
			set { SetFlagProperty("CFSTYLES_MAXIMIZEBOX", value); }
		}

		public Boolean ChildMaximized
		{
			get { return Any("CFSTYLES_MAXIMIZED"); }
			set { SetFlagProperty("CFSTYLES_MAXIMIZED", value); }
		}

		public String DialogTitle
		{
			// Empty when the key is absent, as for frame types.
			get { return Any("VALUE_DIALOG_TITLE") ? replacementDictionary["VALUE_DIALOG_TITLE"] : string.Empty; }
			set
			{
				// Stored unquoted; CommitOptions adds the quotes.
				replacementDictionary["VALUE_DIALOG_TITLE"] = value;
				NotifyPropertyChanged();
			}
		}

		public Int32 NumberOfRecentFiles
		{
			// Zero when the key is absent, as for dialog types; the value is parsed from the
			// decimal string written by the setter or Initialize.
			get { return Any("VALUE_NUMBER_OF_RECENT_FILES") ? Int32.Parse(replacementDictionary["VALUE_NUMBER_OF_RECENT_FILES"]) : 0; }
			set
			{
				replacementDictionary["VALUE_NUMBER_OF_RECENT_FILES"] = value.ToString();
				NotifyPropertyChanged();
			}
		}

		// Panes

		public Boolean StructurePane
		{
			// Pane flags are read by CommitOptions to derive ADVPANES_PANES_ENABLED and the
			// docking, property grid and task panel keys.
			get { return Any("ADVPANES_STRUCTURE"); }
			set { SetFlagProperty("ADVPANES_STRUCTURE", value); }
		}

		public Boolean ToolboxPane
		{
			get { return Any("ADVPANES_TOOLBOX"); }
			set { SetFlagProperty("ADVPANES_TOOLBOX", value); }
		}

		public Boolean ExplorerPane
		{
			get { return Any("ADVPANES_EXPLORER"); }
			set { SetFlagProperty("ADVPANES_EXPLORER", value); }
		}

		public Boolean ResourcesPane
		{
			get { return Any("ADVPANES_RESOURCES"); }
			set { SetFlagProperty("ADVPANES_RESOURCES", value); }
		}

		public Boolean DynamicHelpPane
		{
			get { return Any("ADVPANES_DYNHELP"); }
			set { SetFlagProperty("ADVPANES_DYNHELP", value); }
		}

		public Boolean OutputPane
		{
			get { return Any("ADVPANES_OUTPUT"); }
			set { SetFlagProperty("ADVPANES_OUTPUT", value); }
		}

		public Boolean PropertiesPane
		{
			get { return Any("ADVPANES_PROPERTIES"); }
			set { SetFlagProperty("ADVPANES_PROPERTIES", value); }
		}

		public Boolean MessageBar
		{
			// Counts as a pane for CommitOptions and is cleared when switching to a dialog type.
			get { return Any("ADVPANES_MESSAGEBAR"); }
			set { SetFlagProperty("ADVPANES_MESSAGEBAR", value); }
		}

		// Other Advanced Framework

		public Boolean DialogResizer
		{
			// Cleared whenever a frame type is chosen; DialogResizerEnabled limits it to dialogs
			// with command bars.
			get { return Any("ADVFTR_DLG_RESIZER"); }
			set { SetFlagProperty("ADVFTR_DLG_RESIZER", value); }
		}

		public Boolean Printing
		{
			get { return Any("ADVFTR_PRINTING"); }
			set { SetFlagProperty("ADVFTR_PRINTING", value); }
		}

		public Boolean RestartManager
		{
			get { return Any("ADVFTR_RESTARTMGR"); }
			set
			{
				SetFlagProperty("ADVFTR_RESTARTMGR", value);

				// Turning the restart manager off also clears reopen and recovery, so no dependent
				// key outlives it.
				if (!value)
				{
					RestartManagerRecovery = false;
					RestartManagerReopen = false;
				}

				NotifyPropertyChanged("RestartManagerOptionsEnabled");
			}
		}

		public Boolean RestartManagerReopen
		{
			get { return Any("ADVFTR_RESTARTMGR_REOPEN"); }
			set
			{
				SetFlagProperty("ADVFTR_RESTARTMGR_REOPEN", value);
				// Recovery becomes enabled or disabled together with reopen, so its predicate is
				// announced.
				NotifyPropertyChanged("RestartManagerRecoveryEnabled");
			}
		}

		public Boolean RestartManagerRecovery
		{
			get { return Any("ADVFTR_RESTARTMGR_RECOVERY"); }
			set { SetFlagProperty("ADVFTR_RESTARTMGR_RECOVERY", value); }
		}

		public Boolean LayoutSerializationIni
		{
			get { return Any("ADVFTR_LAYOUT_SERIALIZATION_INI"); }
			set
			{
				// The INI and XML serialization flags exclude each other; the other flag is
				// cleared before this one is set. Example: with XML on, setting INI true first
				// removes ADVFTR_LAYOUT_SERIALIZATION_XML and then defines the INI key.
				if (value)
					LayoutSerializationXml = false;
				SetFlagProperty("ADVFTR_LAYOUT_SERIALIZATION_INI", value);
			}
		}

		public Boolean LayoutSerializationXml
		{
			get { return Any("ADVFTR_LAYOUT_SERIALIZATION_XML"); }
			set
			{
				if (value)
					LayoutSerializationIni = false;
				SetFlagProperty("ADVFTR_LAYOUT_SERIALIZATION_XML", value);
			}
		}

		#endregion

		#region INotifyPropertyChanged impl

		/// <summary>
		/// Removes the flag and defines it again with an empty value only when value is true, then
		/// raises PropertyChanged under the calling property's name, for example
		/// EnableCustomization. Before Initialize the dictionary is null, so only the notification
		/// happens.
		/// </summary>
		private void SetFlagProperty(String flagName, Boolean value, [CallerMemberName] String propertyName = "")
		{
			if (replacementDictionary != null)
			{
				Undefine(flagName);

				if (value)
					Define(flagName);
			}

			NotifyPropertyChanged(propertyName);
		}

		/// <summary>
		/// CallerMemberName fills the name with the calling member when none is passed.
		/// </summary>
		private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// True when at least one key matches; an empty key list gives false. Each key is parsed
		/// into a name and an optional value: with no value the key matches whenever the name is
		/// present, and with a value it matches only when the stored value equals it. Example:
		/// Any("APPTYPE_SDI", "APPTYPE_MDI") is true when either key is stored.
		/// </summary>
		private Boolean Any(params String[] keys)
		{
			return replacementDictionary != null && keys.FirstOrDefault(key =>
			{
				var nv = ConfigurationState.ParseNameValueKey(key);
				return replacementDictionary.ContainsKey(nv.Name) && (!String.IsNullOrEmpty(nv.Value) ? replacementDictionary[nv.Name] == nv.Value : true);
			}) != null;
		}

		private Boolean None(params String[] keys)
		{
			return replacementDictionary == null && keys.FirstOrDefault(key =>
			{
				var nv = ConfigurationState.ParseNameValueKey(key);
				return replacementDictionary.ContainsKey(nv.Name) && (!String.IsNullOrEmpty(nv.Value) ? replacementDictionary[nv.Name] == nv.Value : true);
			}) != null;
		}

		/// <summary>
		/// Undefine first so a repeated Define replaces the entry instead of throwing from Add on a
		/// duplicate key; a null value is stored as an empty string, which Any still treats as
		/// present.
		/// </summary>
		private void Define(String key, String value = null)
		{
			Undefine(key);
			replacementDictionary.Add(key, value == null ? String.Empty : value);
		}

		/// <summary>
		/// Removing an absent key does nothing; this throws only when Initialize has not yet
		/// supplied the dictionary.
		/// </summary>
		private void Undefine(String key)
		{
			replacementDictionary.Remove(key);
		}

		#endregion
	}
}
