/*
 * Runs a Windows Forms diagnostic window for a Windows patch service. It checks that the service
 * is installed and running, connects to it over remoting, shows the overall status with a
 * recommendation, lists the installed games, and passes user actions such as uninstall, reinstall,
 * validate and settings changes on to the service. Two threads split the work: a background work
 * thread makes most service calls, and the UI thread, driven by a 100 ms Windows Forms timer,
 * updates the controls. Button handlers queue CWorkCommand items, which the work thread takes one
 * per pass. The work thread writes display values into a CUIItems object, which the timer draws
 * when it is dirty, and it queues CGraphicsCommand items for dialogs and closing, which the timer
 * runs one per tick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Zenlefen.Patcher;
using Zenlefen.Utilities;
using Microsoft.Win32;
using System.Diagnostics;
using System.Drawing;
using Zenlefen.DiagUI.Properties;
using Zenlefen.Launcher.Controls;
using System.Drawing.Text;
using Data = Zenlefen.Patcher.Data;


namespace Zenlefen.DiagUI
{
	/// <summary>
	/// Main form for user interface.
	/// </summary>
	/// <remarks>
	/// Multi-threaded class.
	/// </remarks>
	public class MainForm : Form
	{
		/// <summary>Home web site</summary>
		private const string ZENLEFEN_WEB = "http://www.hirezstudios.com";

		/// <summary>Remoting client connected to the ZenleFen service</summary>
		Zenlefen.Patcher.PatcherGUIRemotingClient Service = null;
		/// <summary>List of all ZenleFen products.</summary>
		List<Zenlefen.Patcher.Data.Product> AllProducts = null;
		/// <summary>Default = false. True if we need service.exe to launch to debug.</summary>
		private bool USE_SERVICE_EXE_FOR_DEBUG = false;
		/// <summary>Set when we get the Windows GUI mutex.  If we don't own it, we exit.</summary>
		private bool WeOwnMutex = false;
		/// <summary>True if launced to do an uninstall</summary>
		private bool UninstallMode = false;
		/// <summary>Hack to handle bad window init.</summary>
		private bool UninstallStarted = false;

		/// <summary>Product ID reported from command line for uninstall.</summary>
		private int UninstallProductID = -1;
		/// <summary>True if launched in fix mode.  Fix mode is like uninstall mode.  It runs the diagnostic tool on start then launches the game launcher again and exits.</summary>
		private bool FixMode = false;
		/// <summary>Product ID reported from command line for fix.  Fix mode is like uninstall mode.  It runs the diagnostic tool on start then launches the game launcher again and exits.</summary>
		private int FixProductID = -1;

		/// <summary>True if launched with the steam parameter.</summary>
		private bool SteamPassThru = false;

		/// <summary>Last time the dispatch time was checked, for comparison when told by service there is a new one.</summary>
		private System.DateTime LastDispatchCheck = DateTime.MinValue;

		/// <summary>Translation table for the UI strings.</summary>
		private Zenlefen.Patcher.Translator Translate = new Zenlefen.Patcher.Translator("English");

		/// <summary>
		/// The overall diagnostic states.
		/// </summary>
		private enum OVERALL_STATE
		{
			/// <summary>
			/// DisplayOverallState has a message for each of these values except MAX, which falls
			/// to its default branch and shows the enum name itself. The value chosen there decides
			/// the status text, the text colour, the recommendation and what the resolve button
			/// does.
			/// </summary>
			SERVICE_NOT_INSTALLED,
			SERVICE_WONT_START,
			SERVICE_NO_CONNECT,
			DISPATCH_WAIT_CONNECT,
			NO_DISPATCH_SERVER,
			DISPATCH_DOWN,
			PROXY_PROBLEMS,
			SSL_PROBLEMS,
			SPYWARE_PROBLEMS,
			DISPATCH_PROBLEMS_GENERAL,
			INTERNET_DOWN,
			/// <summary>
			/// GOOD is the only state that sets the status text back to white, replaces the
			/// recommendation through a full DisplayRecommendations pass, and starts the automatic
			/// uninstall when the program was launched in uninstall mode.
			/// </summary>
			GOOD,
			MAX
		};
		/// <summary>
		/// Work commands, can be dispatched from any thread.
		/// </summary>
		public enum WORK_CODE
		{
			/// <summary>Restart the ZenleFen service</summary>
			RESTART_SERVICE,
			/// <summary>Check for updates flag to the service</summary>
			CHECK_UPDATES,
			/// <summary>Set background thread true/false</summary>
			SET_BACKGROUND,
			/// <summary>Set throttle bandwidth true/false</summary>
			SET_THROTTLE,
			/// <summary>Set update check interval in minutes</summary>
			SET_UPDATE_INTERVAL,
			/// <summary>Set install directory</summary>
			SET_INSTALL_DIR,
			/// <summary>Validate an install caller responsible for ensuring installed</summary>
			VALIDATE,
			/// <summary>Uninstall</summary>
			UNINSTALL,
			/// <summary>Reinstall after uninstall</summary>
			REINSTALL,
			/// <summary>Run prereqs again</summary>
			PRE_REQS,
			/// <summary>Deprecated</summary>
			SET_AUTOPLAY,
			/// <summary>Make shortcut</summary>
			SHORTCUT,
			/// <summary>Launch</summary>
			LAUNCH,
			/// <summary>Install for dev</summary>
			INSTALL
			
		};
		/// <summary>
		/// Work GRAPHICS commands, can only be dispatched from the main UI thread.
		/// </summary>
		public enum GRAPHICS_CODE
		{
			/// <summary>Display an error popup</summary>
			ERROR_POPUP,
			/// <summary>Display a MessageBox.  Param is a string for the text.</summary>
			MESSAGE_BOX,
			/// <summary>Dispay a support dialog box</summary>
			SUPPORT_DIALOG,
			/// <summary>For uninstall and fix mode</summary>
			CLICK_UNINSTALL,
			/// <summary>For fix mode set the game by string name</summary>
			SET_GAME,
			/// <summary>Force closed the app</summary>
			CLOSE
		};
		/// <summary>
		/// Holds work commands.  This command holds param.
		/// </summary>
		public class CWorkCommand
		{
			/// <summary>Code</summary>
			public WORK_CODE Code = WORK_CODE.CHECK_UPDATES;
			/// <summary>Object can be anything.  Must be serializable for remoting.</summary>
			public object    Param = null;
			/// <summary>Helper for spin loop to know when it can exit.</summary>
			public bool      Finished = false;
			/// <summary>Creator</summary>
			/// <param name="code"></param>
			/// <param name="param"></param>
			public CWorkCommand(WORK_CODE code, object param)
			{
				// ProcessWorkCommands reads Param as a bool, a string or an int. A parameter of
				// any other type, or null, leaves all three at their defaults: false, an empty
				// string and 0.
				Code = code;
				Param = param;
				Finished = false;
			}
		}
		/// <summary>
		/// Default recursive work queue.
		/// </summary>
		private Queue<CWorkCommand> WorkCommands = new Queue<CWorkCommand>();
		/// <summary>
		/// Holds work commands.  This command holds param.
		/// </summary>
		public class CGraphicsCommand
		{
			/// <summary>Code</summary>
			public GRAPHICS_CODE Code = GRAPHICS_CODE.ERROR_POPUP;
			/// <summary>Object can be anything.  Must be serializable for remoting.</summary>
			public object        Param = null;
			/// <summary>Helper for spin loop to know when it can exit.</summary>
			public bool          Finished = false;
			/// <summary>Creator</summary>
			/// <param name="code"></param>
			/// <param name="param"></param>
			public CGraphicsCommand(GRAPHICS_CODE code, object param)
			{
				// ProcessGraphicsCommands sets Finished after the command has run. A CLOSE command
				// returns before reaching that point, so its Finished flag stays false.
				Code = code;
				Param = param;
				Finished = false;
			}
			/// <summary>
			/// To be used to see if a command is done.
			/// </summary>
			/// <param name="timeoutSeconds">Timeout, or -1 to wait forever.</param>
			public void WaitForFinish(int timeoutSeconds)
			{
				// The deadline is computed first and then replaced for -1. For example, a timeout
				// of 5 gives a deadline 5 s ahead, which means about 100 checks at 50 ms each.
				// Zero or any other negative value gives a deadline that has already passed, so
				// the method returns at once.
				System.DateTime stop = System.DateTime.Now.AddSeconds(timeoutSeconds);
				if (timeoutSeconds == -1)
				{
					stop = System.DateTime.MaxValue;
				}
				// Only the UI thread sets Finished on a graphics command. If the UI thread waited
				// here it would not tick, so it would block until the timeout ran out, or forever
				// with -1.
				while (Finished == false && DateTime.Now < stop)
				{
					Thread.Sleep(50);
				}
			}
		}
		/// <summary>Default recursive work queue.</summary>
		private Queue<CGraphicsCommand> GraphicsCommands = new Queue<CGraphicsCommand>();




		/// <summary>UI Thread speed in ts.Milliseconds</summary>
		private const int UI_THREAD_SPEED = 100;
		/// <summary>The count the UI thread has been running.</summary>
		private int UITickCount = 0;
		/// <summary>
		/// Copy of the UI values so that thread process can avoid deadlocks with the gui thread.
		/// </summary>
		/// <remarks>
		/// This is specifically an object rather than a struct so that it can be safetly queued.
		/// </remarks>
		private class CUIItems
		{
			/// <summary>
			/// The owning form is used only by Draw, which reaches into the form's controls. Draw
			/// must therefore run on the UI thread.
			/// </summary>
			private MainForm _Parent = null;
			/// <summary>
			/// Starts dirty, so the first timer tick draws these defaults even before the work
			/// thread has set anything.
			/// </summary>
			private bool _Dirty = true;
			private string _OverallMessage = "Initializing...";
			private Color _OverallColor = System.Drawing.Color.White;
			private string[] _InstalledGames = null;
			/// <summary>
			/// Must match _InstalledGames item for item. SET_GAME and lbGames_SelectedIndexChanged
			/// use a list box index to pick the entry at the same index in this array.
			/// </summary>
			private Zenlefen.Patcher.Data.Product[] _InstalledProductList = null;
			private bool _InstalledGamesDirty = false;
			private string _VersionString = "";
			private bool _IsTestClient = false;
			private bool _ErrorResolveButtonEnabled = false;
			private string _ErrorResolveButtonText = "";
			private bool _ForceUpdateButtonEnabled = false;
			private bool _ValidateButtonEnabled = false;
			private bool _UninstallButtonEnabled = false;
			private bool _PreReqButtonEnabled = false;
			private string _DefaultInstallDir = "";
			private bool _BackgroundCheckBox = false;
			private bool _ThrottleCheckBox = false;
			/// <summary>
			/// Stays -1 until the work thread reads the poll interval from the service after
			/// connecting.
			/// </summary>
			private int _RefreshMinutes = -1;
			private bool _GamesPanelVisible = false;
			private bool _OptionsPanelVisible = false;
			private bool _QuickInstallPanelVisible = false;
			private bool _LaunchButtonVisible = false;
			private string _GameDir = "";
			private bool _ShowPlacebo = false;
			private Color _RecColor = System.Drawing.Color.Green;
			private string _RecText = "";

			/// <summary>
			/// Normal creator.
			/// </summary>
			/// <param name="parent"></param>
			public CUIItems(MainForm parent)
			{
				_Parent = parent;
			}
			/// <summary>Show the placebo meter</summary>
			public bool ShowPlacebo
			{
				get { return _ShowPlacebo; }
				// The setter does not mark the object dirty, because UITimer_Tick reads
				// ShowPlacebo directly on every tick instead of waiting for a Draw.
				set { _ShowPlacebo = value; }
			}
			/// <summary>Indicates the UI items need to be marshalled back to the UI</summary>
			public bool IsDirty
			{
				get { return _Dirty; }
			}
			/// <summary>Game Install directory</summary>
			public string GameDir
			{
				get { return _GameDir; }
				set { _GameDir = value; _Dirty = true; }
			}
			/// <summary>Overall status message</summary>
			public string OverallMessage
			{
				get { return _OverallMessage; }
				set { _OverallMessage = value; _Dirty = true; }
			}
			/// <summary>Color of overall message</summary>
			public System.Drawing.Color OverallColor
			{
				get { return _OverallColor;}
				set { _OverallColor = value; _Dirty=true; }
			}
			/// <summary>Color of recommendation message</summary>
			public System.Drawing.Color RecColor
			{
				get { return _RecColor; }
				// Unlike most setters here, RecColor and RecText compare the new value with the
				// old one first. Writing the same colour or text again therefore does not force
				// another redraw.
				set { if (value != _RecColor) { _RecColor = value; _Dirty = true; } }
			}
			/// <summary>Recommendation message</summary>
			public string RecText
			{
				get { return _RecText; }
				set { if (value != _RecText) { _RecText = value; _Dirty = true; } }
			}
			/// <summary>Resolution button label</summary>
			public string ErrorResolveButtonText
			{
				get { return _ErrorResolveButtonText; }
				set { _ErrorResolveButtonText = value; _Dirty = true; }
			}
			/// <summary>Default install directory</summary>
			public string DefaultInstallDir
			{
				get { return _DefaultInstallDir; }
				set { _DefaultInstallDir = value; _Dirty=true; }
			}
			/// <summary>Update poll interval in minutes</summary>
			public int RefreshMinutes
			{
				get { return _RefreshMinutes; }
				set { _RefreshMinutes = value; _Dirty = true; }
			}
			/// <summary>
			/// Version string for label
			/// </summary>
			public string VersionString
			{
				get { return _VersionString; }
				set { _VersionString = value; _Dirty=true; }
			}
			/// <summary>
			/// Installed games strings
			/// </summary>
			public string[] InstalledGames
			{
				get {
					_Dirty = true;
					return _InstalledGames; }
				set
				{
					// isSame ends true only when both arrays are non-null, of equal length
					// and equal element by element, and only then is the assignment skipped. For
					// example, old {"A","B"} with new {"A","B"} leaves the list alone, while new
					// {"A","C"} replaces it. Null replacing null still marks the list dirty.
					// Skipping equal lists keeps the listbox from being cleared on every status
					// pass.
					bool isSame = (_InstalledGames != null && value != null && value.Length == _InstalledGames.Length);
					for (int k = 0; isSame == true && k < value.Length; k++)
					{
						isSame = value[k] == _InstalledGames[k];
					}
					if (isSame == false)
					{
						_InstalledGames = value;
						_InstalledGamesDirty = true;
						_Dirty = true;
					}
				}
			}
			/// <summary>
			/// Array of purposefully duplicated products instead of adding an extra change handler to the UI thread.  Whevever InstalledGames changes InstalledProductList must change.
			/// </summary>
			public Zenlefen.Patcher.Data.Product[] InstalledProductList
			{
				get { return _InstalledProductList; }
				// The setter does not mark the object dirty. UpdateServiceStatus sets this array
				// just before InstalledGames, and the dirty flag that InstalledGames sets covers
				// both.
				set { _InstalledProductList = value; }
			}
			/// <summary>Mark this client as a test client</summary>
			public bool IsTestClient
			{
				get { return _IsTestClient; }
				set { _IsTestClient = value; _Dirty = true; }
			}
			/// <summary>Resolution button enabled</summary>
			public bool ErrorResolveButtonEnabled
			{
				get { return _ErrorResolveButtonEnabled; }
				set { _ErrorResolveButtonEnabled = value; _Dirty = true; }
			}
			/// <summary>Force update button enabled</summary>
			public bool ForceUpdateButtonEnabled
			{
				get { return _ForceUpdateButtonEnabled; }
				set { _ForceUpdateButtonEnabled = value; _Dirty = true; }
			}
			/// <summary>Validate button enabled</summary>
			public bool ValidateButtonEnabled
			{
				get { return _ValidateButtonEnabled; }
				set { _ValidateButtonEnabled = value; _Dirty = true; }
			}
			/// <summary>Uninstall button enabled</summary>
			public bool UninstallButtonEnabled
			{
				get { return _UninstallButtonEnabled; }
				set { _UninstallButtonEnabled = value; _Dirty = true; }
			}
			/// <summary>Pre-req button enabled</summary>
			public bool PreReqButtonEnabled
			{
				get { return _PreReqButtonEnabled; }
				set { _PreReqButtonEnabled = value; _Dirty = true; }
			}

			/// <summary>Background checkbox state</summary>
			public bool BackgroundCheckBox
			{
				get { return _BackgroundCheckBox; }
				set { _BackgroundCheckBox = value; _Dirty = true; }
			}
			/// <summary>Throttle checkbox state</summary>
			public bool ThrottleCheckBox
			{
				get { return _ThrottleCheckBox; }
				set { _ThrottleCheckBox = value; _Dirty = true; }
			}
			/// <summary>Games panel state</summary>
			public bool GamesPanelVisible
			{
				get { return _GamesPanelVisible; }
				set { _GamesPanelVisible = value; _Dirty = true; }
			}
			/// <summary>Options panel state</summary>
			public bool OptionsPanelVisible
			{
				get { return _OptionsPanelVisible; }
				set { _OptionsPanelVisible = value; _Dirty = true; }
			}

			/// <summary>Quick install panel state</summary>
			public bool QuickInstallPanelVisible
			{
				get { return _QuickInstallPanelVisible; }
				set { _QuickInstallPanelVisible = value; _Dirty = true; }
			}
			/// <summary>Launch button visiblity state.  Launch button only shows in quick install mode.</summary>
			public bool LaunchButtonVisible
			{
				get { return _LaunchButtonVisible; }
				set { _LaunchButtonVisible = value; _Dirty = true; }
			}
			/// <summary>
			/// Called from the UI thread to marshall over the command.  Marshalling needs to call this in a try catch.
			/// </summary>
			public void Draw()
			{
				// The selection is read before the list is cleared, because clearing the list box
				// resets its selection. For example, if item 3 was selected and the new list has 2
				// items, item 0 is selected. If the new list is empty, the selection becomes -1.
				int installedGamesIndex = _Parent.lbGames.SelectedIndex;
				// Cleared before the values are read, so a change the work thread makes meanwhile
				// is drawn on the next tick.
				_Dirty = false;

				_Parent.labTestClient.Visible = _IsTestClient;
				_Parent.tbStatus.ForeColor = _OverallColor;
				_Parent.tbStatus.Text = _OverallMessage;
				_Parent.labVer.Text = _VersionString;
				_Parent.panelGames.Visible = _GamesPanelVisible;
				_Parent.panelOptions.Visible = _OptionsPanelVisible;
				_Parent.panelQuickInstall.Visible = _QuickInstallPanelVisible;

				// A null list empties the box on every Draw. The work thread sets the list to null
				// at the start of each reconnect pass.
				if (_InstalledGames == null)
				{
					_Parent.lbGames.Items.Clear();
				}
				else if (_InstalledGamesDirty == true)
				{
					_InstalledGamesDirty = false;
					_Parent.lbGames.Items.Clear();
					_Parent.lbGames.Items.AddRange(_InstalledGames);
					if (_InstalledGames.Length == 0)
					{
						installedGamesIndex = -1;
					}
					else if (installedGamesIndex == -1 || installedGamesIndex >= _InstalledGames.Length)
					{
						installedGamesIndex = 0;
					}
					// Setting SelectedIndex raises lbGames_SelectedIndexChanged. That handler
					// writes button states and GameDir back into this object, which marks it dirty
					// again, so those changes are drawn on the next tick.
					_Parent.lbGames.SelectedIndex = installedGamesIndex;
				}

				_Parent.btnErrorResolve.Caption = _ErrorResolveButtonText;
				// In uninstall mode the resolve and update buttons stay disabled whatever the work
				// thread asks for. Once DisplayOverallState clears UninstallMode, they follow
				// their flags again.
				_Parent.btnErrorResolve.Enabled = _ErrorResolveButtonEnabled && !_Parent.UninstallMode;
				_Parent.btnValidate.Enabled = _ValidateButtonEnabled;
				_Parent.btnUninstall.Enabled = _UninstallButtonEnabled;
				// The shortcut button has no flag of its own and is enabled whenever the uninstall
				// button is.
				_Parent.btnShortcut.Enabled = _UninstallButtonEnabled;
				_Parent.btnPreReqs.Enabled = _PreReqButtonEnabled;
				_Parent.btnCheckForUpdates.Enabled = _ForceUpdateButtonEnabled && !_Parent.UninstallMode;
				_Parent.tbDefaultDir.Text = _DefaultInstallDir;
				_Parent.cbBackground.Checked = _BackgroundCheckBox;
				_Parent.cbThrottle.Checked = _ThrottleCheckBox;

				_Parent.btnLaunch.Visible = _LaunchButtonVisible;

				_Parent.tbGameDir.Text = _GameDir;

				_Parent.tbRec.ForeColor = _RecColor;
				_Parent.tbRec.Text = _RecText;
			}
		};
		/// <summary>
		/// Glocal for passing data back to the UI thread.
		/// </summary>
		/// <remarks>
		/// Because this setup it means that the UI thread can be marked as Background.
		/// </remarks>
		private CUIItems UIItems;
		/// <summary>
		/// Normal default UI thread timer - calls the ui thread main loop
		/// </summary>
		private System.Windows.Forms.Timer UITimer;

		/// <summary>
		/// Single instance launcher mutex.
		/// </summary>
		private Mutex SingleLauncherMutex = null;
		/// <summary>
		/// Thread that spins for ZENLEFEN service.
		/// </summary>
		Thread WorkThread = null;

		/// <summary>
		/// The dispatch URL
		/// </summary>
		private string DispatchURL = "";
		private string OurEXEPath = "";
		/// <summary>
		/// Error string to re-launch the launcher
		/// </summary>
		private string ErrorLaunchString;
		/// <summary>The selected product</summary>
		private Zenlefen.Patcher.Data.Product SelectedProduct = null;
		private Zenlefen.Patcher.Data.Product.LOCAL_STATUS FixInputStatus;
		/// <summary>
		/// Filled in Init from the two font files written to the temp folder. FixupFont uses only
		/// the first family in it and falls back to other fonts if the collection is missing or
		/// empty.
		/// </summary>
		private PrivateFontCollection PrivateFonts;
		private string OpenSansRegular;
		private string OpenSansBold;
		/// <summary>
		/// Holds the previous key pressed in the default-directory box, so that F10 followed by F11
		/// can be detected.
		/// </summary>
		private Keys LastKey = Keys.A;

		/// <summary>
		/// Main form constructor.
		/// </summary>
		/// <param name="args">Command line</param>
		public MainForm(string[] args)
		{
			// The translator is chosen before InitializeComponent and Init run, because Init may
			// show a translated message and starts the work thread, which reads Translate. The
			// designer captions are translated afterwards, using their English text as lookup
			// keys.
			try
			{
				// add a handler for any exceptions thrown when rendering or in message pump for any thread in app domain
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(BadExceptionHandler);
			}
			catch
			{
			}

			try
			{
				// Try to override the translation based on the last install language.  If nothing was set 
				// default back to the OS.  This may still not work because of btDownloader class pre-patching by the UI
				string language = PatchNetworkClient.StaticGetGameLanguage(200);
				// Each lookup is tried only while the result is still "English", stopping at the
				// first other language. For example, if 200 gives "English" and 300 gives
				// "French", French is used and 100 is not asked. Any exception falls back to
				// English.
				if (language == "English")
				{
					language = PatchNetworkClient.StaticGetGameLanguage(300);
				}
				if (language == "English")
				{
					language = PatchNetworkClient.StaticGetGameLanguage(100);
				}
				Translate = new Zenlefen.Patcher.Translator(language);
			}
			catch
			{
				Translate = new Translator("English");
			}

			InitializeComponent();
			Init(args);

			// fix strings for translation
			btnChangeGamesDir.Caption = Translate[btnChangeGamesDir.Caption];
			btnCheckForUpdates.Caption = Translate[btnCheckForUpdates.Caption];
			btnErrorResolve.Caption = Translate[btnErrorResolve.Caption];
			btnPreReqs.Caption = Translate[btnPreReqs.Caption];
			btnReinstall.Caption = Translate[btnReinstall.Caption];
			btnLaunch.Caption = Translate[btnLaunch.Caption];
			btnShortcut.Caption = Translate[btnShortcut.Caption];
			btnSupport.Caption = Translate[btnSupport.Caption];
			btnUninstall.Caption = Translate[btnUninstall.Caption];
			// The Validate caption is built from two separate keys joined by a slash, instead of
			// translating the designer caption.
			btnValidate.Caption = Translate["Validate"] + "/" + Translate["Repair"];
			label1.Text = Translate[label1.Text].ToUpper();
			label2.Text = Translate[label2.Text].ToUpper();
			label3.Text = Translate[label3.Text];
			// Produces a capitalised heading with a colon. For example, if the translation is
			// "OPTIONS", it becomes "options", then "Options", and the label reads "Options:".
			string txt = Translate["OPTIONS"].ToLower();
			txt = txt.Substring(0, 1).ToUpper() + txt.Substring(1);
			label4.Text = txt + ":";
			label5.Text = Translate[label5.Text];
			labThrottle.Text = Translate[labThrottle.Text];
			labBackground.Text = Translate[labBackground.Text];
			label7.Text = Translate[label7.Text];
			label8.Text = Translate[label8.Text];
			label9.Text = Translate[label9.Text].ToUpper();



		}

		/// <summary>Returns the translator in use.</summary>
		public Zenlefen.Patcher.Translator GetTranslator()
		{
			return Translate;
		}

		/// <summary>Handler for unhandled exceptions in the app domain.</summary>
		public void BadExceptionHandler(object sender, UnhandledExceptionEventArgs args)
		{
			// Runs on whichever thread raised the exception, and shows the full exception text in
			// a modal error box.
			Exception ex = (Exception)args.ExceptionObject;
			MessageBox.Show("Fatal error - Unhandled exception" + Environment.NewLine + ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Init the UI and start the work thread.
		/// </summary>
		private void Init(string[] args)
		{
			// Created before anything else in Init, because the timer tick and the work thread
			// both read and write it from their first run.
			UIItems = new CUIItems(this);

			// Fonts
			try
			{
				// Extract the embedded fonts to the temp folder so they can be loaded
				OpenSansRegular = Path.Combine(Path.GetTempPath(), "HULFont001.ttf");
				// Each font file is written only when it is missing, so a file of the same name
				// already in the temp folder is reused as it is. A failure anywhere in this block
				// is swallowed, which leaves PrivateFonts null or partly filled.
				OpenSansBold = Path.Combine(Path.GetTempPath(), "HULFont002.ttf");
				if (!File.Exists(OpenSansRegular))
				{
					ZenlefenUtils.WriteBytesToFile(OpenSansRegular, global::Zenlefen.DiagUI.Properties.Resources.OpenSans_Regular);
				}
				if (!File.Exists(OpenSansBold))
				{
					ZenlefenUtils.WriteBytesToFile(OpenSansBold, global::Zenlefen.DiagUI.Properties.Resources.OpenSans_Bold);
				}

				PrivateFonts = new PrivateFontCollection();
				PrivateFonts.AddFontFile(OpenSansRegular);
				PrivateFonts.AddFontFile(OpenSansBold);
			}
			catch
			{
			}
			// Layout is suspended while FixupFont walks every control, so the form is laid out
			// once, after all the fonts have been replaced.
			this.SuspendLayout();
			FixupFont(this);
			this.ResumeLayout();

			try
			{
				OurEXEPath = ZenlefenUtils.GetExecutingPath();
			}
			catch
			{
				OurEXEPath = Environment.CurrentDirectory;
			}

			// setup UI thread timer.
			UITimer = new System.Windows.Forms.Timer();
			UITimer.Tick += new System.EventHandler(UITimer_Tick);
			// 100 ms between ticks. The Windows Forms timer raises Tick on the UI thread, which is
			// why Draw and the graphics commands may touch controls there.
			UITimer.Interval = UI_THREAD_SPEED;
			UITimer.Enabled = true;

			// Each argument is parsed inside its own try, so a bad value skips only that argument.
			// For example, "Uninstall=12" becomes "uninstall=12" and sets product 12. "fix=abc"
			// throws in Int32.Parse before FixMode is set, so fix mode stays off.
			foreach (string arg in args)
			{
				try
				{
					string lower = arg.ToLower();
					if (lower.StartsWith("uninstall="))
					{
						// Any uninstall value that ends in "all" selects the uninstall-all path
						// instead of a numeric product ID.
						if (lower.EndsWith("all"))
						{
							// attmepts to recover the system from a disaster and enables a Programs and Features uninstall entry
							AppLibrary.RestoreFinalUninstallEntryToInstallShield();

							UninstallProductID = PatcherConstants.UNINSTALL_ALL;
						}
						else
						{
							UninstallProductID = Int32.Parse(lower.Replace("uninstall=", ""));
						}
						UninstallMode = true;
						btnSupport.Enabled = false;
					}
					if (lower.StartsWith("fix="))
					{
						FixProductID = Int32.Parse(lower.Replace("fix=", ""));
						FixMode = true;
					}
					if (lower.StartsWith("status="))
					{
						// The enum is parsed without regard to case, from whatever follows
						// "status=".
						FixInputStatus = (Data.Product.LOCAL_STATUS)System.Enum.Parse(typeof(Data.Product.LOCAL_STATUS), lower.Replace("status=", ""), true);
					}
					// This is a prefix test, so any argument that begins with "steam" turns the
					// flag on.
					if (lower.StartsWith("steam"))
					{
						SteamPassThru = true;
					}

					// for debugging
					if (lower.StartsWith("noservice"))
					{
						// With this flag ZenleFenServiceIsRunning always reports true, so the work
						// thread never stops or starts the Windows service.
						USE_SERVICE_EXE_FOR_DEBUG = true;
					}
				}
				catch
				{
				}
			}


			// See if we are the only launcher
			// The mutex is created already owned. WeOwnMutex comes back false when another process
			// created it first. It is kept in a field so it lives as long as the form.
			SingleLauncherMutex = new Mutex(true, PatcherConstants.DIAG_EXE, out WeOwnMutex);

			// If we are not the owner of the mutex we exit immediately
			if (!WeOwnMutex)
			{
				// This runs inside the constructor, before the form is shown. CLOSE is queued
				// instead of called directly, and the timer, which is already enabled, closes the
				// form on its first tick. The work thread is never started in this case.
				ShowMessageBox(Translate["Another copy of this diagnostic utility is running"], null, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
				return;
			}

			// Now make sure other programs are not running
			ZenlefenUtils.CloseProcessesByName(PatcherConstants.LAUNCHER_EXE);
			ZenlefenUtils.CloseProcessesByName(PatcherConstants.STEAM_LAUNCHER_EXE);
			ZenlefenUtils.CloseProcessesByName(PatcherConstants.TRAY_EXE);

			// Launch worker thread
			WorkThread = new Thread(new ThreadStart(WorkThreadMain));
			// A background thread does not keep the process alive, so closing the form ends the
			// program even though WorkThreadMain never returns.
			WorkThread.IsBackground = true;
			WorkThread.Start();
		}

		/// <summary>Public method to restart the HiPatchService</summary>
		public void HandleUserRestartService()
		{
			// Runs on the work thread through RESTART_SERVICE. An administrator restarts the
			// service in this process. Anyone else gets a helper started with the "runas" verb,
			// which asks Windows for elevation.
			bool result = false;
			if (ZenlefenUtils.IsAdmin)
			{
				result = RestartService();
			}
			else
			{
				try
				{
					ProcessStartInfo pi = new ProcessStartInfo("HiPatchInstHelper.exe", "restart");
					pi.Verb = "runas";
					Process p = Process.Start(pi);
					// The result is whether the helper exited within 60 s, not its exit code. A
					// refused elevation prompt throws, which is logged and leaves the result
					// false.
					result = p.WaitForExit(60 * 1000);
				}
				catch (Exception ex)
				{
					Log("Restart : " + ex.ToString());
				}
			}

			if (result == true)
			{
				EnqueueGraphicsCommand(GRAPHICS_CODE.MESSAGE_BOX, "The service was successfully restarted");
			}
			else
			{
				EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, "The service failed to restart");
			}
		}

		/// <summary>Restarts ZenleFen service</summary>
		private bool RestartService()
		{
			bool ret = false;
			try
			{
				// Stop, pause 3 s, then start. The pause gives the service time to finish stopping
				// before StartService asks it to run.
				StopService();
				Thread.Sleep(3000);
				ret = StartService();
			}
			catch
			{
				try
				{
					ret = StartService();
				}
				catch
				{
				}
				return false;
			}
			return ret;
		}

		/// <summary>Stops the ZenleFen service and waits for it to stop.</summary>
		private void StopService()
		{
			ServiceController sc = null;
			try
			{
				sc = new ServiceController("HiPatchService");
				sc.Stop();
				// Waits at most 10 s. WaitForStatus throws a timeout if the service has not
				// stopped by then; that exception is logged here and not passed on.
				sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
			}
			catch (Exception ex)
			{
				Log(ex);
			}
			finally
			{
				if (sc != null) sc.Dispose();
			}
		}

		/// <summary>Starts the ZenleFen service and waits for it to run.</summary>
		/// <returns>True if the service is running.</returns>
		private bool StartService()
		{
			ServiceController sc = null;
			try
			{
				sc = new ServiceController("HiPatchService");
				sc.Start();
				sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
				if (sc.Status == ServiceControllerStatus.Running)
				{
					// After a successful start it pauses an extra 2000 to 2999 ms, since
					// Random.Next(1000) returns 0 to 999, before reporting the status.
					Thread.Sleep(2000 + new Random().Next(1000));
				}
				return sc.Status == ServiceControllerStatus.Running;
			}
			catch (Exception ex)
			{
				Log(ex);
				return false;
			}
			finally
			{
				if (sc != null) sc.Dispose();
			}
		}

		/// <summary>Reads the ZenleFen service status, waiting a while for pending states to settle.</summary>
		/// <param name="status">Service status</param>
		/// <returns>True if the status could be read.</returns>
		private bool GetZenleFenServiceStatus(out ServiceControllerStatus status)
		{
			// Paused is only a placeholder. Callers look at the status only when the method
			// returns true.
			status = ServiceControllerStatus.Paused;
			bool ok;
			ServiceController sc = null;
			try
			{
				sc = new ServiceController("HiPatchService");
				status = sc.Status;
				DateTime stop = DateTime.Now.AddSeconds(10);
				// While the service is starting or stopping, the status is re-read every 200 ms
				// for up to 10 s. The loop ends early once the status settles.
				while (DateTime.Now < stop && (status == ServiceControllerStatus.StartPending || status == ServiceControllerStatus.StopPending))
				{
					sc.Refresh();
					status = sc.Status;
					Thread.Sleep(200);
				}
				ok = true;
			}
			catch (Exception ex)
			{
				Log(ex);
				ok = false;
			}
			finally
			{
				if (sc != null) sc.Dispose();
			}
			return ok;
		}

		/// <summary>True if the ZenleFen service is running.</summary>
		private bool ZenleFenServiceIsRunning
		{
			get
			{
				if (USE_SERVICE_EXE_FOR_DEBUG)
				{
					return true;
				}
				ServiceControllerStatus status;
				// A status that could not be read counts as not running. A paused service counts
				// as running.
				return GetZenleFenServiceStatus(out status) && (status == ServiceControllerStatus.Running || status == ServiceControllerStatus.Paused);
			}
		}

		/// <summary>True if the ZenleFen service is stopped.</summary>
		private bool ZenleFenServiceIsStopped
		{
			get
			{
				ServiceControllerStatus status;
				return GetZenleFenServiceStatus(out status) && status == ServiceControllerStatus.Stopped;
			}
		}

		/// <summary>True if the ZenleFen service is installed.</summary>
		private bool ZenleFenServiceIsInstalled
		{
			get
			{
				ServiceController sc = null;
				try
				{
					// Creating the controller does not query Windows. Reading Status does, and for
					// a service that does not exist it raises InvalidOperationException, which
					// means not installed. Any other error is treated as installed.
					sc = new ServiceController("HiPatchService");
					ServiceControllerStatus status = sc.Status;
					return true;
				}
				catch (InvalidOperationException)
				{
					return false;
				}
				catch
				{
					return true;
				}
				finally
				{
					if (sc != null) sc.Dispose();
				}
			}
		}

		/// <summary>True if we hold a connection to the ZenleFen service.</summary>
		private bool ConnectedToZenleFenService
		{
			get { return Service != null; }
		}

		/// <summary>
		/// Loop that handles starting the UI or redoing the service in case it is restarted.
		/// </summary>
		private void WorkThreadMain()
		{
			// Loops forever. Each pass makes sure the service is running, connects, waits for the
			// update server and the product list, shows the good state, and then polls until
			// something sets Service to null. Clearing Service anywhere sends the thread back to
			// the top of the loop.
			UIItems.OverallColor = System.Drawing.Color.White;
			UIItems.OverallMessage = Translate["Initializing diagnostics"] + "....";
			UIItems.ShowPlacebo = true;

			while (true)
			{
				// Each pass starts with the panels hidden and the product list cleared. They
				// return only after a connection succeeds.
				UIItems.GamesPanelVisible = false;
				UIItems.OptionsPanelVisible = false;
				UIItems.ForceUpdateButtonEnabled = false;
				UIItems.InstalledProductList = null;
				UIItems.InstalledGames = null;
				UIItems.ErrorResolveButtonText = Translate["Restart Service"];
				UIItems.ErrorResolveButtonEnabled = false;

				try
				{
					// 22-MAR-2013 - Changed from infinite to timeout for better error reporting.
					DateTime restartTimeout = DateTime.Now.AddMinutes(0.5);

					// Queued commands are still handled while the service is down, so a restart
					// request from the resolve button can run. The service is stopped, checked
					// once a second until it has stopped, and then started. After 30 s a timeout
					// is thrown; the catch below shows the problem, waits 10 s and starts a new 30
					// s window.
					while (ZenleFenServiceIsRunning == false)
					{
						ProcessWorkCommands();
						Service = null;
						while (this.ZenleFenServiceIsStopped == false)
						{
							Thread.Sleep(1000);
							StopService();
							if (DateTime.Now > restartTimeout)
							{
								throw new System.TimeoutException("Zenlefen service stop");
							}
						}
						StartService();

						if (DateTime.Now > restartTimeout)
						{
							throw new System.TimeoutException("Zenlefen service start");
						}
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (Exception ex)
				{
					Log(ex);
					// The state depends on whether the service can be found: not installed if it
					// cannot, won't start if it can.
					DisplayOverallState(ZenleFenServiceIsInstalled == false ? OVERALL_STATE.SERVICE_NOT_INSTALLED : OVERALL_STATE.SERVICE_WONT_START, null);
					Thread.Sleep(10000);
					continue;
				}

				if (ConnectedToZenleFenService == false)
				{
					try
					{
						// A ServiceNotFoundException shows the no-connect state and tries again
						// after 10 s. Other exceptions from Connect are not caught here.
						Service = Zenlefen.Patcher.PatcherGUIRemotingClient.Connect();
					}
					catch (PatcherGUIRemotingClient.ServiceNotFoundException)
					{
						Service = null;
						DisplayOverallState(OVERALL_STATE.SERVICE_NO_CONNECT, null);
						Thread.Sleep(10000);
						continue;
					}

					try
					{
						// The OS report is tagged with whether this UI runs as an administrator or
						// as a standard user.
						string login = " [UI=" + (ZenlefenUtils.IsAdmin ? "Admin" : "StandardUser") + "]";
						Service.API.ReportOSInfo(login);
						Service.API.ReportStartup(0, false, null);

						Log("***Diagnostic utility***");
						Thread.Sleep(100);
						DispatchURL = Service.API.ActiveServerURL;

						// Dropping Service when there is no Internet makes the next pass connect
						// again from the start, after a 10 s wait.
						if (ZenlefenUtils.InternetIsUp == false)
						{
							DisplayOverallState(OVERALL_STATE.INTERNET_DOWN, null);
							Service = null;
							Thread.Sleep(10000);
							continue;
						}

						UIItems.IsTestClient = Service.API.IsTestClient;
						UIItems.VersionString = "Launcher v" + Service.API.VersionString;
						if (Service.API.IsZenleFenDevelopment == true)
						{
							UIItems.VersionString += " (DEV)";
						}
						DisplayOverallState(OVERALL_STATE.DISPATCH_WAIT_CONNECT, null);

						// wait a while for a response from the service
						// added check for good AllProducts state
						System.DateTime stop = System.DateTime.Now.AddSeconds(60);
						// The product list is cleared so that the wait below ends only after a
						// fresh list has arrived over the new connection.
						AllProducts = null;
						string exResult = null;
						// added check for good AllProducts state
						while ((Service.API.IsRemotingConnected == false || AllProducts == null) && System.DateTime.Now < stop)
						{
							// Queued commands keep being handled while waiting, so button clicks
							// are not held up. The loop polls every 200 ms for up to 60 s, about
							// 300 polls, and stops once remoting is connected and a product list
							// has arrived.
							ProcessWorkCommands();
							if (Service.API.IsRemotingConnected == true)
							{
								AllProducts = Service.API.GetAllProducts();
							}
							Thread.Sleep(200);
						}
						DispatchURL = Service.API.ActiveServerURL;
						// Reached when remoting never connected within the 60 s. Whatever state is
						// shown, Service is cleared and the thread waits 10 s. With Service null,
						// the good-state block and the polling loop below are skipped, so the
						// outer loop starts over.
						if (Service.API.IsRemotingConnected == false)
						{
							Exception e = null;

							bool handled = false;
							if (e == null || exResult == null)
							{
								DisplayOverallState(OVERALL_STATE.NO_DISPATCH_SERVER, null);
								handled = true;
							}
							else if (e.ToString().Contains("SocketException"))
							{
								SocketException se = null;
								WebException we = null;
								if (e is WebException)
								{
									we = e as WebException;
									if (we.InnerException != null && we.InnerException is SocketException)
									{
										se = we.InnerException as SocketException;
									}
								}

								int errorCode = 0;
								if (we != null && se != null && se.ErrorCode == (int)SocketError.ConnectionRefused)
								{
									int index = exResult.IndexOf("127.0.0.1:");
									errorCode = se.ErrorCode;

									if (index > 0)
									{
										string port = exResult.Substring(index + 10).Split(new char[0])[0]; //"HTTP://127.0.0.1:51030/PatcherNET/FAKE/" instead
										int value = 0;
										if (Int32.TryParse(port, out value))
										{
											switch (value)
											{
												case 6522:		// Gator eGuide
												case 59274:
												case 5643:		// Ask Search Toolbar 1.0
												case 51030:		// Lots of links for Bandoo, Facemoods etc
													handled = true;
													DisplayOverallState(OVERALL_STATE.SPYWARE_PROBLEMS, port);
													break;
											}
										}
										if (handled == false)
										{
											// well at least we know it is a proxy
											handled = true;
											DisplayOverallState(OVERALL_STATE.PROXY_PROBLEMS, port);
										}
									}
								}


								if (handled == false)
								{
									DisplayOverallState(OVERALL_STATE.DISPATCH_PROBLEMS_GENERAL, e.Message + " (" + errorCode + ")");
									handled = true;
								}
							}
							else if (e.ToString().Contains("WebException"))
							{
								Uri uri = new Uri(DispatchURL);
								string test = DispatchURL.Replace(uri.Segments[uri.Segments.Length - 1], "test.htm");
								if (test.ToLower().Contains("qaserver01") || test.ToLower().Contains("devserver")) test = test.Replace("https:", "http:");
								try
								{
									WebClient wc = new WebClient();
									wc.DownloadString(test);
									wc.Dispose();
								}
								catch
								{
									DisplayOverallState(OVERALL_STATE.DISPATCH_DOWN, "https://" + uri.Host);
									Thread.Sleep(10000);
									handled = true;
								}

								if (handled == false)
								{
									if (e.Message.Contains(" SSL"))
									{
										DisplayOverallState(OVERALL_STATE.SSL_PROBLEMS, null);
										handled = true;
									}
									else
									{
										DisplayOverallState(OVERALL_STATE.DISPATCH_PROBLEMS_GENERAL, (e as WebException).Status.ToString() + ": " + e.Message);
										handled = true;
									}
								}
							}

							if (handled == false)
							{
								DisplayOverallState(OVERALL_STATE.DISPATCH_PROBLEMS_GENERAL, e.Message);
								handled = true;
							}
							Service = null;
							Thread.Sleep(10000);
						}
					}
					catch (QuitNowException qex)
					{
						// The close is only queued, and the loop goes on until the form closes.
						// HandleQuitNowException also clears FixMode, so closing does not start
						// the launcher again.
						this.HandleQuitNowException(qex);
					}
					catch (ThreadAbortException)
					{
					}
					catch (Exception ex)
					{
						// Any other failure while connecting drops the connection, so after a 1 s
						// pause the outer loop starts over.
						Service = null;
						Log(ex);
						Thread.Sleep(1000);
					}
				}

				// fix mode product check
				string restrictToProductName = null;
				if (ConnectedToZenleFenService == true)
				{
					try
					{
						DisplayOverallState(OVERALL_STATE.GOOD, null);
						// Runs once for each successful connection, before the option values are
						// read back into the UI.
						Service.API.CheckForUpdatesNow(-2);
						UIItems.BackgroundCheckBox = Service.API.BackgroundAllowed;
						UIItems.ThrottleCheckBox = Service.API.ThrottleBandwidth;
						UIItems.DefaultInstallDir = Service.API.InstallDirectory;
						UIItems.RefreshMinutes = Service.API.GetPollMinutes();
						UIItems.OptionsPanelVisible = !UninstallMode;
						// The quick-install panel is shown for development builds, or when the
						// dispatch URL starts with the development server prefix. It can also be
						// shown by pressing F10 then F11 in the directory box. In uninstall mode
						// the options and games panels stay hidden.
						UIItems.QuickInstallPanelVisible = !UninstallMode && (Service.API.IsZenleFenDevelopment || DispatchURL.StartsWith("https://devserver"));
						UIItems.LaunchButtonVisible = !UninstallMode && Service.API.IsZenleFenDevelopment;
						UIItems.GamesPanelVisible = !UninstallMode;
						UIItems.ForceUpdateButtonEnabled = true;

						Thread.Sleep(200);
						// In fix mode, the name of the product to fix is kept, so that it can be
						// selected once the list box has been filled.
						if (FixMode == true && AllProducts.Count > 0)
						{
							Data.Product p = Data.Product.FindByID(FixProductID, AllProducts);
							if (p != null)
							{
								restrictToProductName = p.Name;
							}
						}
					}
					catch (QuitNowException qex)
					{
						this.HandleQuitNowException(qex);
					}
					catch (ThreadAbortException)
					{
					}
					catch (Exception ex)
					{
						// A drop right after connecting restarts the outer sequence.
						Log(ex);
						Service = null;
					}
				}

				// While things are up and good we stay here
				while (ConnectedToZenleFenService == true)
				{
					try
					{
						// Each pass handles at most one queued command, refreshes the status and
						// then sleeps 500 ms. For example, three quick clicks take three passes,
						// about 1.5 s, to be handled.
						ProcessWorkCommands();
						UpdateServiceStatus();
						// The fix-mode selection is sent after the first status refresh, so the
						// list it searches has usually been drawn by then. It is sent only once,
						// because the name is cleared afterwards.
						if (restrictToProductName != null)
						{
							Thread.Sleep(200);
							EnqueueGraphicsCommand(GRAPHICS_CODE.SET_GAME, restrictToProductName);
							restrictToProductName = null;
						}

						Thread.Sleep(500);
					}
					catch (QuitNowException qex)
					{
						this.HandleQuitNowException(qex);
					}
					catch (ThreadAbortException)
					{
					}
					catch (Exception ex)
					{
						Log(ex);
						Service = null;
					}
				}
			}
		}

		/// <summary>Handler for when the service update thread demands we quit.</summary>
		/// <param name="qex">Exception</param>
		private void HandleQuitNowException(QuitNowException qex)
		{
			// FixMode is cleared before the close is queued, so MainForm_FormClosing does not
			// start the launcher for the fix product.
			FixMode = false;
			EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
		}

		/// <summary>
		/// Process all work commands from the queue.
		/// </summary>
		private void ProcessWorkCommands()
		{
			// Count is read without taking the lock, as a quick check. Only the dequeue itself
			// happens inside the lock.
			if (WorkCommands.Count == 0)
			{
				return;
			}
			// The lock is held only to take the command, so an EnqueueWorkCommand from the UI
			// thread does not wait for the running command, with its service calls and sleeps.
			CWorkCommand wc;
			lock (WorkCommands)
			{
				wc = WorkCommands.Dequeue();
			}
			// Exactly one of these is set from Param, depending on its type. The cases below read
			// whichever one they expect.
			bool boolVal = false;
			string stringVal = "";
			int intVal = 0;
			if (wc.Param != null)
			{
				if (wc.Param is bool) boolVal = (bool)wc.Param;
				else if (wc.Param is string) stringVal = (string)wc.Param;
				else if (wc.Param is int) intVal = (int)wc.Param;
			}

			switch (wc.Code)
			{
				case WORK_CODE.SET_BACKGROUND:
					// Each setting is compared with the service's current value before it is
					// written. When Draw sets a checkbox, CheckedChanged fires and queues the same
					// value again, and this comparison turns that command into a no-op.
					if (Service != null && Service.API.BackgroundAllowed != boolVal)
					{
						Log("Background question = " + boolVal);
						Service.API.BackgroundAllowed = boolVal;
						UIItems.BackgroundCheckBox = boolVal;
					}
					break;
				case WORK_CODE.SET_AUTOPLAY:
					// The exception reaches the caller's catch. In the main polling loop, that
					// catch logs it and drops the connection, so the thread reconnects.
					throw new NotSupportedException("WORK_CODE.SET_AUTOPLAY");
				case WORK_CODE.UNINSTALL:
					// Fix mode is cleared so that closing after an uninstall does not start the
					// launcher again.
					FixMode = false;
					// The uninstall-all path runs in this order: read the complete uninstall
					// entry, unsubscribe each subscribed product with a positive ID, send the
					// uninstall-all request to the service, refresh the desktop, start an
					// uninstaller, and close the form.
					if (intVal == PatcherConstants.UNINSTALL_ALL) // special value
					{
						Log("Uninstall ALL");
						// get complete uninstall entry, if any
						string completeUninstall = null;

						try
						{
							// this will both get it and recreate it                                
							completeUninstall = AppLibrary.GetCompleteUninstallEntry();
						}
						catch (System.Security.SecurityException)
						{
							EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, Translate["You need administrator permissions to continue"]);
							break;
						}

						//Unsubscribe all products
						if (AllProducts != null)
						{
							// The 200 ms pause between products spaces out the unsubscribe
							// requests sent to the service.
							foreach (Data.Product p in AllProducts)
							{
								if (p.Subscribed == true && p.ProductID > 0)
								{
									Log("Uninstall ALL #" + p.ProductID);
									Service.API.SetSubscribe(p.ProductID, false, null, true);
									Thread.Sleep(200);
								}
							}
						}
						if (Service != null)
						{
							Service.API.SetSubscribe(PatcherConstants.UNINSTALL_ALL, false, "all", true);
						}

						Thread.Sleep(1000);
						ZenlefenUtils.RefreshDesktop();

						// Launch the Add Remove Control Panel program at this point
						ProcessStartInfo launch = new ProcessStartInfo();
						// When an entry was found, it is split into a program path and its
						// arguments and started. If that fails, completeUninstall is set to null
						// so that the Programs and Features panel opens instead.
						if (completeUninstall != null)
						{
							try
							{
								// if we have a complete uninstall entry, use it to launch the zenlefen.exe
								string split = "\"";
								// Only an entry that starts with a quoted path is split. For
								// example, "\"C:\\x\\setup.exe\" /remove" has its closing quote at
								// 15, so loc is 17. That gives the file C:\x\setup.exe and the
								// arguments "/remove". An unquoted entry leaves FileName empty,
								// Process.Start throws, and the control panel is used instead.
								if (completeUninstall.StartsWith(split))
								{
									int loc = completeUninstall.IndexOf(split + " ") + 2;
									launch.FileName = completeUninstall.Substring(0, loc - 1);
									if (launch.FileName.StartsWith(split)) launch.FileName = launch.FileName.Substring(1);
									if (launch.FileName.EndsWith(split)) launch.FileName = launch.FileName.Substring(0, launch.FileName.Length - 1);
									launch.Arguments = completeUninstall.Substring(loc, completeUninstall.Length - loc);
								}
								Log("Complete uninstall file=" + launch.FileName);
								Log("Complete uninstall args=" + launch.Arguments);
								if (Process.Start(launch) == null)
								{
									completeUninstall = null;
								}
							}
							catch
							{
								completeUninstall = null;
							}
						}
						// other wise launch the native add-remove programs control panel
						if (completeUninstall == null)
						{
							// appwiz.cpl is started through the shell, which opens the Windows
							// Programs and Features panel.
							Process.Start(new ProcessStartInfo("appwiz.cpl"));
						}

						EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
					}
					else // go find the product that needs to be unsubscribed
					{
						// A single product is looked up in the last list received. If the service
						// refuses to unsubscribe, an error is shown. On success the thread waits 1
						// s, refreshes the desktop, asks for an update check, shows a message, and
						// closes if launched in uninstall mode.
						Data.Product p = Data.Product.FindByID(intVal, AllProducts);
						if (p != null)
						{
							Log("Uninstall " + p.ProductID);
							if (Service.API.SetSubscribe(intVal, false, null, true) == false)
							{
								EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, Translate["Cannot unsubscribe, the game may be already running"]);
							}
							else
							{
								Thread.Sleep(1000);
								ZenlefenUtils.RefreshDesktop();
								Service.API.CheckForUpdatesNow(0);
								EnqueueGraphicsCommand(GRAPHICS_CODE.MESSAGE_BOX, Translate["XXX has been uninstalled"].Replace("XXX", p.Name));
								if (UninstallMode == true)
								{
									EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
								}
							}
						}
					}
					break;
				case WORK_CODE.REINSTALL:
					Log("Reinstall " + intVal);
					// Reinstall goes on only if the unsubscribe succeeds. The product is then
					// subscribed again after 1 s, a shortcut is made, and an update check starts
					// the download.
					if (Service.API.SetSubscribe(intVal, false, null, true) == false)
					{
						EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, Translate["Cannot reinstall, the game may be already running"]);
					}
					else
					{
						Thread.Sleep(1000);
						Service.API.SetSubscribe(intVal, true, null, false);
						MakeShortcut(intVal);
						Thread.Sleep(1000);
						ZenlefenUtils.RefreshDesktop();
						Service.API.CheckForUpdatesNow(0);
					}
					break;
				case WORK_CODE.INSTALL:	// for quick install, dev use only
					Log("Dev mode quick install " + intVal);
					// The ID comes from the quick-install text box. It is subscribed only if it is
					// unknown or not yet subscribed, so an installed product is left alone.
					Data.Product p2 = Data.Product.FindByID(intVal, AllProducts);
					if (p2 == null || p2.Subscribed == false)
					{
						Service.API.SetSubscribe(intVal, true, null, false);
						MakeShortcut(intVal);
						Thread.Sleep(1000);
						Service.API.CheckForUpdatesNow(intVal);
					}
					break;
				case WORK_CODE.CHECK_UPDATES:
					// Same call as after connecting, but with -1 instead of -2.
					Service.API.CheckForUpdatesNow(-1);
					break;
				case WORK_CODE.SHORTCUT:
					// Uses the product selected on the UI thread. The shortcut button is enabled
					// only when lbGames_SelectedIndexChanged has found a product.
					if (MakeShortcut(SelectedProduct.ProductID))
					{
						EnqueueGraphicsCommand(GRAPHICS_CODE.MESSAGE_BOX, Translate["Shortcut created for XXX"].Replace("XXX", SelectedProduct.Name));
					}
					break;
				case WORK_CODE.LAUNCH:
					if (RunLauncher(SelectedProduct))
					{
						EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
					}
					break;

				case WORK_CODE.PRE_REQS:
					// If prerequisites are already pending, a message is shown and nothing else
					// happens. Otherwise they are queued again and the launcher is started, and
					// the form closes. Any exception along the way, or a launcher that cannot be
					// found, shows the internal-error message instead.
					bool launched = false;
					try
					{
						if (Service.API.AreAnyPrereqsPending == true)
						{
							EnqueueGraphicsCommand(GRAPHICS_CODE.MESSAGE_BOX, Translate["Prereqs are already queued to run"]);
							break;
						}
						Log("Redo prereqs " + SelectedProduct.ProductID);
						Service.API.ReRunPreReqs(SelectedProduct.ProductID);
						launched = RunLauncher(SelectedProduct);
					}
					catch
					{
						launched = false;
					}
					if (launched)
					{
						EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
					}
					else
					{
						EnqueueGraphicsCommand(GRAPHICS_CODE.MESSAGE_BOX, Translate["Internal error restarting prereqs"]);
					}
					break;
				case WORK_CODE.RESTART_SERVICE:
					HandleUserRestartService();
					break;
				case WORK_CODE.SET_INSTALL_DIR:
					// The service's own value is compared first, so pressing Change without
					// editing the path does nothing. An ArgumentException means the path has
					// repeated sub-directory names. Any other exception is reported as downloads
					// being in progress.
					if (Service != null && Service.API.InstallDirectory != stringVal)
					{
						Log("set install dir = " + stringVal);
						try
						{
							Service.API.InstallDirectory = stringVal;
						}
						catch (ArgumentException)
						{
							// bad install path
							EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, Translate["The directory XXX cannot be used because it contains sub-directory names that are duplicates."].Replace("XXX", stringVal));
						}
						catch
						{
							// it woulda been null
							EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, Translate["The install directory cannot be changed at this time because downloads are in progress."]);
						}
						// Whether the change succeeded or failed, the box is refreshed from the
						// service, so a rejected path goes back to the one in use.
						UIItems.DefaultInstallDir = Service.API.InstallDirectory;
					}
					break;
				case WORK_CODE.SET_THROTTLE:
					if (Service != null && Service.API.ThrottleBandwidth != boolVal)
					{
						Log("Set throttle bandwidth = " + boolVal);
						Service.API.ThrottleBandwidth = boolVal;
						UIItems.ThrottleCheckBox = boolVal;
					}
					break;
				case WORK_CODE.SET_UPDATE_INTERVAL:
					// The interval is written only when it differs from the service's, and the new
					// value is kept in UIItems.
					if (Service != null && Service.API.GetPollMinutes() != intVal)
					{
						Log("Set update poll minutes = " + intVal);
						Service.API.SetPollMinutes(intVal);
						UIItems.RefreshMinutes = intVal;
					}
					break;
				case WORK_CODE.VALIDATE:
					Log("Validate " + SelectedProduct.ProductID);
					// Validates the product ID that was captured in Param when the button was
					// clicked.
					Service.API.StartValidation((int)wc.Param);
					break;
			}
		}

		// added this so we have a shared function to launch the launcher
		/// <summary>Helper to launch the launcher</summary>
		/// <param name="p">Product</param>
		/// <returns>True if the launch worked.</returns>
		private bool RunLauncher(Data.Product p)
		{
			// Builds the launcher arguments. For example, product 5, game 3, with steam set gives
			// "product=5 game=3 steam". The steam flag is added if either the command line asked
			// for it or the product itself is a Steam product.
			string args = "product=" + p.ProductID + " game=" + p.GameID;
			if (SteamPassThru == true || p.IsSteam == true)
			{
				args += " steam";
			}

			string launchPath = PatcherConstants.LAUNCHER_EXE;

			// The launcher is looked for under its bare name first, relative to the current
			// directory, and then beside this program's executable.
			if (File.Exists(launchPath) == false)
			{
				launchPath = Path.Combine(ZenlefenUtils.GetExecutingPath(), launchPath);
			}

			if (File.Exists(launchPath) == true)
			{
				// Fix mode is cleared before starting the launcher, so MainForm_FormClosing does
				// not start a second copy.
				FixMode = false;
				return Process.Start(new ProcessStartInfo(launchPath, args)) != null;
			}
			return false;
		}

		/// <summary>Sets up a shortcut for a product</summary>
		/// <param name="productID">Product</param>
		/// <returns>True if the shortcut was created.</returns>
		private bool MakeShortcut(int productID)
		{
			// Returns false when the ID is not in the last product list, or when the product is a
			// Steam product, which also gets a message. Otherwise it makes two shortcuts, one on
			// the public desktop and one in the programs folder.
			Data.Product p = Data.Product.FindByID(productID, AllProducts);
			if (p != null)
			{
				if (p.IsSteam)
				{
					EnqueueGraphicsCommand(GRAPHICS_CODE.MESSAGE_BOX, Translate["Cannot make a shortcut for a Steam game"]);
					return false;
				}

				string launchPath = System.IO.Path.Combine(ZenlefenUtils.GetExecutingPath(), PatcherConstants.LAUNCHER_EXE);
				// The icon is chosen by game ID. For example, game 7 uses Skins\Icon7.ico under
				// the executable's folder.
				string iconPath = ZenlefenUtils.GetExecutingPath() + @"\Skins\Icon" + p.GameID.ToString() + ".ico";

				Service.API.CreateShortcut(launchPath, ZenlefenUtils.GetPublicDesktopDir(), productID, iconPath);
				Service.API.CreateShortcut(launchPath, ZenlefenUtils.GetProgramsDir("ZenleFen Studios"), productID, iconPath);
				ZenlefenUtils.RefreshDesktop();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Periodically called to refresh the UI from the service.  Fills the UI Items object.
		/// </summary>
		private void UpdateServiceStatus()
		{
			PatchNetworkClient.UIStatus uiStatus = null;

			// late binding
			AllProducts = Service.API.GetAllProducts();
			// The product list is refreshed first, so that the lookups below and the handlers on
			// the UI thread see the products as of this pass.
			uiStatus = Service.API.GetStatus(0, 0);

			// refresh dispatch time last checked
			System.DateTime lastDispatchCheck = Service.API.TimeOfLastDispatchCheck;
			// The overall state is rebuilt only when the service reports a new dispatch check
			// time, not on every 500 ms pass. A time of MinValue is shown without a timestamp.
			if (lastDispatchCheck != this.LastDispatchCheck)
			{
				this.LastDispatchCheck = lastDispatchCheck;
				this.DisplayOverallState(OVERALL_STATE.GOOD, this.LastDispatchCheck == DateTime.MinValue ? null : this.LastDispatchCheck.ToString());
			}

			List<string> all = new List<string>();
			List<Data.Product> allProducts = new List<Data.Product>();

			foreach (KeyValuePair<int, PatchNetworkClient.UIProductStatus> pair in uiStatus.ProductStatus)
			{
				string s = "";
				int prodID = pair.Key;
				PatchNetworkClient.UIProductStatus ps = pair.Value;// late binding

				Zenlefen.Patcher.Data.Product.SERVER_STATUS ss = default(Data.Product.SERVER_STATUS);
				string ssMessage = null;

				// fix for uninstalled products
				Data.Product p = Service.API.GetSingleProduct(prodID, ref ss, ref ssMessage);
				// Only subscribed products with a non-zero ID are listed. Each product added here
				// gets one line in the same position of the names list.
				if (p != null && p.Subscribed == true && p.ProductID != 0)
				{
					string localState = ss.ToString();

					// A line is built in steps. For example, with an empty work message, name
					// "Game", version "1.2", message "updating", progress 42.5 and 2,500,000,000
					// bytes left, and if the translations return their keys unchanged, the line is
					// "Game 1.2 is updating, 42.5% complete - 2.50 GB remaining".
					s = ps.WorkMessage;
					if (string.IsNullOrEmpty(s))
						s = p.Name + " " + Translate["is"] + " " + ps.Message;

					string nameVer = p.Name;
					if (p.InstalledVersion != null)
					{
						nameVer += " " + p.InstalledVersion.VersionString;
						s = s.Replace(p.Name, nameVer);
					}

					if (ps.ShowPauseButton == true && ps.IsPaused == true)
					{
						s += " <" + Translate["paused"].ToUpper() + ">";
					}
					if (ps.Progress > 0 || ps.ShowDownloadPanel)
					{
						s += ", " + ps.Progress.ToString("0.0") + Translate["% complete"];
					}

					string rem = "";
					// Sizes use 1000-based units. More than 1e9 bytes shows GB with two decimals.
					// More than 100 MB shows whole MB, for example 150,000,000 gives "150 MB".
					// Smaller amounts show one decimal, for example 5,500,000 gives "5.5 MB". Zero
					// bytes adds no remaining part.
					if (ps.BytesRemaining > 1000000000)
					{
						double gb = ps.BytesRemaining / (1000.0 * 1000.0 * 1000.0);
						rem = gb.ToString("0.00 GB ") + Translate["remaining"];

					}
					else if (ps.BytesRemaining > 0)
					{
						double mb = ps.BytesRemaining / (1000.0 * 1000.0);
						if (mb > 100)
						{
							rem = mb.ToString("0 MB ") + Translate["remaining"];
						}
						else
						{
							rem = mb.ToString("0.0 MB ") + Translate["remaining"];
						}
					}
					else
					{
						rem = null;
					}



					if (rem != null)
					{
						s += " - " + rem;
					}

					// The server status is added only while the product is in the PLAY_GRACE local
					// state.
					if (localState != null && ps.LocalStatus == Data.Product.LOCAL_STATUS.PLAY_GRACE)
					{
						s += ",  " + Translate["game servers are"] + " " + Translate[localState];
					}

					// The Steam tag is added last, and it replaces every place the product name
					// appears in the line.
					if (p.IsSteam)
					{
						s = s.Replace(p.Name, p.Name + "(Steam)");
					}

					all.Add(s);
					allProducts.Add(p);
				}
			}
			// The products are set before the names on purpose: the names setter raises the dirty
			// flag that Draw uses to redraw both.
			UIItems.InstalledProductList = allProducts.ToArray();
			UIItems.InstalledGames = all.ToArray();
		}

		/// <summary>Helper to log something from any thread.</summary>
		/// <param name="item">The object to log</param>
		private void Log(Object item)
		{
			try
			{
				// Logging is skipped when there is no connection. Only strings and exceptions are
				// sent, and any failure is swallowed so that logging cannot break the caller.
				if (Service != null)
				{
					// this check was added later for debugging, nothing should send log data from the UI thread.
					if (System.Windows.Forms.Application.MessageLoop)
					{
						ShowMessageBox("Internal error: log from UI loop " + item.ToString());
						throw new InvalidProgramException("Calling service from message loop");
					}
					if (item is string)
					{
						Service.API.LogMessage(0, (string)item);
					}
					else if (item is Exception)
					{
						Service.API.LogException(0, (Exception)item);
					}
				}
			}
			catch
			{
				// external exception
			}
		}

		/// <summary>
		/// Shows a message box.
		/// </summary>
		/// <param name="msg">Message text.</param>
		/// <returns>Message box return code.</returns>
		private DialogResult ShowMessageBox(string msg)
		{
			return MessageBox.Show(msg);
		}
		/// <summary>
		/// Shows a message box.
		/// </summary>
		/// <param name="msg">Text of message box.</param>
		/// <param name="title">Title of message box.</param>
		/// <param name="buttons">OK or YesNo</param>
		/// <param name="icon">Icon</param>
		/// <returns></returns>
		public DialogResult ShowMessageBox(string msg, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			if (title == null) title = "ZenleFen Diagnostic Utility";
			return MessageBox.Show(msg, title, buttons, icon);
		}

		/// <summary>Queues a work command for the work thread.</summary>
		/// <param name="code">Code</param>
		/// <param name="param">Parameter</param>
		/// <returns>The queued command.</returns>
		public CWorkCommand EnqueueWorkCommand(WORK_CODE code, object param)
		{
			// The queue is locked while adding, so either thread may enqueue. The command is
			// returned in case the caller wants to keep it.
			CWorkCommand wc = new CWorkCommand(code, param);
			lock (WorkCommands)
			{
				WorkCommands.Enqueue(wc);
			}
			return wc;
		}

		/// <summary>Queues a graphics command for the UI thread.</summary>
		/// <param name="code">Code</param>
		/// <param name="param">Parameter</param>
		/// <returns>The queued command.</returns>
		public CGraphicsCommand EnqueueGraphicsCommand(GRAPHICS_CODE code, object param)
		{
			CGraphicsCommand gc = new CGraphicsCommand(code, param);
			lock (GraphicsCommands)
			{
				GraphicsCommands.Enqueue(gc);
			}
			return gc;
		}

		/// <summary>Processes any graphics commands waiting to be actioned.  UI Thread only.</summary>
		private void ProcessGraphicsCommands()
		{
			// Runs one command per tick. The lock is held for the whole command, so while a dialog
			// is open, a work-thread call to EnqueueGraphicsCommand waits until the dialog is
			// closed.
			if (GraphicsCommands.Count == 0)
			{
				return;
			}
			lock (GraphicsCommands)
			{
				// The timer is stopped while a command runs, because a message box's modal loop
				// still delivers timer ticks. Without this, a tick could start another command or
				// a Draw inside the open dialog.
				UITimer.Enabled = false;

				CGraphicsCommand gc = GraphicsCommands.Dequeue();
				string stringVal = "";

				switch (gc.Code)
				{
					case GRAPHICS_CODE.CLOSE:
						// Returns at once, leaving the timer stopped and Finished unset, since the
						// form is going away.
						Close();
						return;
					case GRAPHICS_CODE.MESSAGE_BOX:
						ShowMessageBox((string)gc.Param, null, MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case GRAPHICS_CODE.ERROR_POPUP:
						ShowMessageBox((string)gc.Param, null, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						break;
					case GRAPHICS_CODE.SUPPORT_DIALOG:
						SupportForm form = new SupportForm(this);
						if (form.ShowDialog() == DialogResult.OK)
						{
							MakeSupportCase(form);
						}
						form.Dispose();
						break;
					case GRAPHICS_CODE.CLICK_UNINSTALL:
						btnUninstall_Click(null, null);
						break;
					case GRAPHICS_CODE.SET_GAME:
						stringVal = (string)gc.Param;
						// Selects the list row whose product has the given name, using the product
						// array that runs alongside the list box. A null name selects the first
						// row, and an empty list is left as it is.
						if (lbGames.Items.Count > 0)
						{
							if (stringVal == null)
							{
								lbGames.SelectedIndex = 0;
							}
							else
							{
								for (int k = 0; k < lbGames.Items.Count; k++)
								{
									if (UIItems.InstalledProductList[k].Name == stringVal)
									{
										lbGames.SelectedIndex = k;
										break;
									}
								}
							}
						}
						break;
				}
				gc.Finished = true;
				UITimer.Enabled = true;
			}
		}

		/// <summary>
		/// Helper for making support cases...
		/// </summary>
		/// <param name="sf"></param>
		private void MakeSupportCase(SupportForm sf)
		{
			bool ok = false;

			// The whole support case is built on the UI thread, so the window does not respond
			// until the zip file is finished.
			this.Cursor = Cursors.WaitCursor;

			// collect all the OS crumbs
			string file = "";
			try
			{
				// List of files to toss in zip.
				List<string> filelist = new List<string>();
				string svcAppDataPath = ZenlefenConfigSettings.GetAppDataPath("HiPatchService");
				string svcLogPath = Path.Combine(svcAppDataPath, "log");

				// The OS report is deleted and then built up by appending lines. ipconfig and
				// netsh also append to it later, through cmd redirection.
				file = Path.Combine(svcLogPath, "Support_OS.txt");
				ZenlefenUtils.DeleteFileIgnoreRO(file);

				try
				{
					File.AppendAllText(file, "Patcher version = " + UIItems.VersionString + Environment.NewLine);
					File.AppendAllText(file, "OS: " + OSVersionInfo.FullString + Environment.NewLine);

					// Duplicating IP information after extracting it from Patcher debug info function is bankrupt.
					string strRawIPAddressResult = null;
					// If no public IP address could be found, the raw lookup result is written
					// instead.
					IPAddress outboundIP = ZenlefenUtils.FindPublicIP(ref strRawIPAddressResult);
					if (outboundIP != IPAddress.None)
					{
						File.AppendAllText(file, "IP: " + outboundIP.ToString() + Environment.NewLine);
					}
					else
					{
						File.AppendAllText(file, "IP Raw: " + strRawIPAddressResult + Environment.NewLine);
					}

					// ipconfig
					// The ipconfig output and the WinHTTP proxy settings are appended by cmd
					// redirection. Each gets at most 5 s, and a slow one is not killed.
					ProcessStartInfo cmdLine = new ProcessStartInfo("cmd.exe", "/c ipconfig /all >>\"" + file + "\"");
					Process p = Process.Start(cmdLine);
					p.WaitForExit(5000);

					// winhttp proxy
					cmdLine = new ProcessStartInfo("cmd.exe", "/c netsh winhttp show proxy >>\"" + file + "\"");
					p = Process.Start(cmdLine);
					p.WaitForExit(5000);
				}
				catch
				{
				}

				// registry
				List<string> list = new List<string>();
				file = Path.Combine(svcLogPath, "Support_RegDump.txt");
				try
				{
					// Each registry key is dumped in turn into one list. An exception stops the
					// remaining keys, but whatever was collected is still written below.
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, "SOFTWARE\\ZenleFen Studios"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\ZenleFen Studios"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, "SOFTWARE\\Valve"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, "SOFTWARE\\Wow6432Node\\Valve"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{A5BF718F-A208-4641-9652-BDC7A6CFF7B4}"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{A5BF718F-A208-4641-9652-BDC7A6CFF7B4}"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{3C87E0FF-BC0A-4F5E-951B-68DC3F8DF1FC}"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{3C87E0FF-BC0A-4F5E-951B-68DC3F8DF1FC}"));
					// The loop adds three-digit suffixes 001 to 099 to a fixed key prefix, and
					// reads each one in both the normal and the Wow6432Node registry view, 198
					// reads in all.
					for (int k = 1; k < 100; k++)
					{
						list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{3C87E0FF-BC0A-4F5E-951B-68DC3F8DF" + k.ToString("000") + "}"));
						list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{3C87E0FF-BC0A-4F5E-951B-68DC3F8DF" + k.ToString("000") + "}"));
					}
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\9E0FA227BAB96554A96A5B42D0644E3B"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{722AF0E9-9BAB-4556-9AA6-B5240D46E4B3}"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{722AF0E9-9BAB-4556-9AA6-B5240D46E4B3}"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Services\HiPatchService"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SYSTEM\CurrentControlSet\Enum\Root\LEGACY_HIPATCHSERVICE"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Classes\Installer\Products\9E0FA227BAB96554A96A5B42D0644E3B"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SOFTWARE\Classes\Installer\Features\9E0FA227BAB96554A96A5B42D0644E3B"));
					list.AddRange(ZenlefenUtils.DumpRegistryKeyRecursive(Registry.LocalMachine, @"SYSTEM\ControlSet001\Services\Eventlog\Application\HiPatchService"));
				}
				catch
				{
				}
				// The file is written even when the list is empty, so each support file exists in
				// the zip.
				ZenlefenUtils.DeleteFileIgnoreRO(file);
				File.WriteAllLines(file, list.ToArray());

				// File system
				list.Clear();
				file = Path.Combine(svcLogPath, "Support_DirDump.txt");
				try
				{
					list.AddRange(ZenlefenUtils.DumpDirectory(ZenlefenConfigSettings.GetAppDataPath("HiPatchService"), true));
					list.AddRange(ZenlefenUtils.DumpDirectory("C:/Program Files (x86)/ZenleFen Studios", true));
					// Only subscribed Steam products with a known install folder have their
					// folders listed here.
					foreach (Data.Product p in AllProducts)
					{
						if (p.Subscribed == true && p.ProductID > 0)
						{
							if (p.IsSteam)
							{
								if (p.InstalledVersion != null)
								{
									list.AddRange(ZenlefenUtils.DumpDirectory(p.InstalledVersion.LocalInstallDirectory, true));
								}
							}
						}
					}
					// The executable folder and the default games folder are listed only when they
					// lie outside the standard folder dumped above. Both slash styles are checked,
					// without regard to case. "D:\Games" is dumped, but "C:\Program Files
					// (x86)\ZenleFen Studios\x" is not.
					if (ZenlefenUtils.GetExecutingPath().ToLower().StartsWith(@"c:/program files (x86)/zenlefen studios") == false && ZenlefenUtils.GetExecutingPath().ToLower().StartsWith(@"c:\program files (x86)\zenlefen studios") == false)
					{
						list.AddRange(ZenlefenUtils.DumpDirectory(ZenlefenUtils.GetExecutingPath(), true));
					}

					string lower = UIItems.DefaultInstallDir.ToLower();
					if (lower.StartsWith(@"c:/program files (x86)/zenlefen studios") == false && lower.StartsWith(@"c:\program files (x86)\zenlefen studios") == false)
					{
						list.AddRange(ZenlefenUtils.DumpDirectory(lower, true));
					}
				}
				catch
				{
				}
				ZenlefenUtils.DeleteFileIgnoreRO(file);
				File.WriteAllLines(file, list.ToArray());


				// Windows error log
				list.Clear();
				file = Path.Combine(svcLogPath, "Support_WinError.txt");
				try
				{
					list.AddRange(ZenlefenUtils.DumpWindowsErrorLog("Application", new string[1], new string[] { "zenlefen", "zenlefen" }));
					list.AddRange(ZenlefenUtils.DumpWindowsErrorLog("System", new string[] { "Service Control Manager" }, new string[] { "zenlefen", "zenlefen" }));
				}
				catch
				{
				}
				ZenlefenUtils.DeleteFileIgnoreRO(file);
				File.WriteAllLines(file, list.ToArray());
				
				// log files
				file = Path.Combine(svcLogPath, "Support_InstallLog.txt");
				try
				{
					// Both possible install logs are copied to the same target file. If both
					// exist, the copy from TEMP overwrites the one from the fixed path.
					string install = @"c:\temp\ZenleFenUpdateInstallLog.txt";
					if (File.Exists(install) == true)
					{
						File.Copy(install, file, true);
					}
					// If the TEMP variable is not set, this second search is skipped.
					install = Environment.GetEnvironmentVariable("TEMP");
					if (install != null)
					{
						install += @"\ZenleFenUpdateInstallLog.txt";
						if (File.Exists(install) == true)
						{
							File.Copy(install, file, true);
						}
					}
				}
				catch
				{
				}
				// These are the folders to be zipped. Folders that do not exist are skipped in the
				// loop below.
				filelist.Add(svcAppDataPath);
				filelist.Add(svcLogPath);
				filelist.Add(Path.Combine(svcAppDataPath, "state"));
				string myGamesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"My Games\");
				filelist.Add(myGamesPath + "Smite\\BattleGame\\Logs");
				filelist.Add(myGamesPath + "Global Agenda\\TgGame\\Logs");
				filelist.Add(myGamesPath + "Tribes Ascend\\TribesGame\\Logs");
				filelist.Add(myGamesPath + "paladinslive\\ChaosGame\\Logs");
				if (AllProducts != null) // information collected from memory locations that probably need updating
				{
					foreach (Data.Product p in AllProducts)
					{
						Data.VersionInfo vi = p.InstalledVersion; // late binding
						if (vi != null && (string.IsNullOrEmpty(vi.LocalInstallDirectory) == false))
						{
							filelist.Add(vi.LocalInstallDirectory + @"\Binaries\Logs");
						}
					}
				}

				List<string> filesToZip = new List<string>();
				foreach (string dir in filelist)
				{
					if (Directory.Exists(dir) == true)
					{
						try
						{
							// Folders whose names end in "log" or "logs" give only their top-level
							// .log and .txt files. Other folders give all their top-level files.
							// The service log folder ends in "log", so the Support_*.txt files
							// written above are included this way.
							if (dir.ToLower().EndsWith("logs") || dir.ToLower().EndsWith("log"))
							{
								string[] fl = Directory.GetFiles(dir, "*.log", SearchOption.TopDirectoryOnly);
								filesToZip.AddRange(fl);
								fl = Directory.GetFiles(dir, "*.txt", SearchOption.TopDirectoryOnly);
								filesToZip.AddRange(fl);
							}
							else
							{
								string[] fl = Directory.GetFiles(dir, "*.*", SearchOption.TopDirectoryOnly);
								filesToZip.AddRange(fl);
							}
						}
						catch
						{
						}
					}
				}
				// The zip goes on the user's desktop. The service data folder is passed as the
				// base path for the entries in the zip.
				file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ZenleFenSupport.zip");
				ZenlefenZip.CreateZipFile(file, filesToZip.ToArray(), ZenlefenConfigSettings.GetAppDataPath("HiPatchService"));
				ok = true;
			}
			catch (Exception ex)
			{
				// The cursor is reset before the error box appears, so the user does not see a
				// wait cursor over it.
				this.Cursor = Cursors.Default;
				MessageBox.Show("Sorry we could not create the file\n" + ex.ToString());
			}

			if (ok == true)
			{
				// The ticket subject joins the OS string, the status text, the recommendation text
				// and the product IDs, each separated by a dashed line. With subscribed products 3
				// and 7, the last line is "Products: 3,7,".
				string subject = "---\r\n" + OSVersionInfo.FullString + "\r\n---\r\n" + tbStatus.Text + "\r\n---\r\n" + tbRec.Text + "\r\n---\r\nProducts: ";
				if (AllProducts != null)
				{
					foreach (Zenlefen.Patcher.Data.Product p in AllProducts)
					{
						if (p.Subscribed == true && p.ProductID > 0)
						{
							subject += "" + p.ProductID + ",";
						}
					}
					subject += "\r\n";
				}
				else
				{
					try
					{
						string configFile = ZenlefenConfigSettings.GetConfigFilePath("HiPatchService");
						object valIDs = ZenlefenConfigSettings.ReadSetting(configFile, "SubscribedProducts");
						subject += ":" + (valIDs == null ? "" : valIDs.ToString()) + "\r\n";
					}
					catch
					{
						subject += "?\r\n";
					}
				}

				bool result = false;
				// With ZipOnly, the user is only told where the zip is. Otherwise a ticket is
				// created with the zip attached, and a failure is reported as a warning that names
				// the zip on the desktop.
				if (sf.ZipOnly == true)
				{
					MessageBox.Show("The file " + Path.GetFileName(file) + " has been created on your desktop.");
				}
				else
				{
					result = sf.CreateTicketWithAttachment(file, subject);
					if (result == false)
					{
						string txt = "Sorry we could not send the support case. The file " + Path.GetFileName(file) + " has been created on your desktop.  Please visit hirezstudios.com for more help.";
						this.Cursor = Cursors.Default;
						MessageBox.Show(txt, "Support Case", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			this.Cursor = Cursors.Default;
		}

		#region UI Events

		#region Labels
		private void DisplayOverallState(OVERALL_STATE err, string extraInfo)
		{
			// Runs on the work thread. It writes UIItems and fields and queues graphics commands,
			// but does not touch controls. The defaults are a red status, the restart action and
			// no placebo bar; each case then changes what it needs.
			UIItems.OverallColor = System.Drawing.Color.Red;
			UIItems.ErrorResolveButtonText = Translate["Restart Service"];
			ErrorLaunchString = "restart";
			UIItems.ErrorResolveButtonEnabled = true;
			UIItems.ShowPlacebo = false;
			// Serious diagnostics are checked first. If one is found, some cases keep its
			// recommendation instead of writing their own. For example, NEED_SYSTEM_REBOOT during
			// SERVICE_NO_CONNECT keeps the reboot text, while SERVICE_NOT_INSTALLED overwrites it.
			bool alreadyHandled = DisplayRecommendations(true);

			switch (err)
			{
				case OVERALL_STATE.SERVICE_NOT_INSTALLED:
					UIItems.OverallMessage = Translate["ZenleFen Studios Authenticate and Update Service is not installed on this machine."];
					UIItems.RecText = Translate["You must do a complete uninstall of the ZenleFen Studios Authenticate and Update Service from the windows control panel and reinstall from http://www.hirezstudios.com"] + "\r\n" + Translate["Press the [Launch Control Panel] button to start the uninstall process."];
					UIItems.RecColor = System.Drawing.Color.Red;
					UIItems.ErrorResolveButtonText = Translate["Launch Control Panel"];
					ErrorLaunchString = "appwiz.cpl";
					break;
				case OVERALL_STATE.SERVICE_WONT_START:
					UIItems.OverallMessage = Translate["ZenleFen Studios Authenticate and Update Service will not start on this machine."];
					UIItems.RecText = Translate["You can try to reboot this computer or run this program as an administrator.  If the problem still persists, you may need to uninstall ZenleFen Studios Authenticate and Update Service from the windows control panel and reinstall from http://www.hirezstudios.com"];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case OVERALL_STATE.SERVICE_NO_CONNECT:
					UIItems.OverallMessage = Translate["This system cannot connect to the ZenleFen Studios Authenticate and Update Service"];
					if (alreadyHandled == false)
					{
						UIItems.RecText = Translate["You can try to reboot this computer or run this program as an administrator.  If the problem still persists, you may need to uninstall ZenleFen Studios Authenticate and Update Service from the windows control panel and reinstall from http://www.hirezstudios.com"];
						UIItems.RecColor = System.Drawing.Color.Red;
					}
					break;
				case OVERALL_STATE.INTERNET_DOWN:
					UIItems.OverallMessage = Translate["Your Internet connection appears to be down."] + "\r\n";
					UIItems.RecText = Translate["You must fix your PC's Internet connection before using ZenleFen Games"];
					UIItems.RecColor = System.Drawing.Color.Yellow;
					break;
				case OVERALL_STATE.DISPATCH_WAIT_CONNECT:
					UIItems.OverallColor = System.Drawing.Color.Yellow;
					UIItems.OverallMessage = Translate["Connecting to update server"] + " " + DispatchURL + " .....";
					if (alreadyHandled == false)
					{
						UIItems.RecText = "";
					}

					UIItems.ShowPlacebo = true;
					break;
				case OVERALL_STATE.NO_DISPATCH_SERVER:
				case OVERALL_STATE.DISPATCH_PROBLEMS_GENERAL:
					UIItems.OverallMessage = Translate["The system is unable to connect to the update server"] + " " + DispatchURL;
					if (alreadyHandled == false)
					{
						UIItems.RecText = Translate["You can click the [Restart Service] button and also try to reboot. ZenleFen servers may also be down.  If problem persists create a support case below."];
						UIItems.RecColor = System.Drawing.Color.Yellow;
					}

					// A missing dispatch server with no other detail still adds a tag to the
					// message, so support can tell it apart from general dispatch problems.
					if (extraInfo == null && err == OVERALL_STATE.NO_DISPATCH_SERVER)
					{
						extraInfo = "NO_DISPATCH_SERVER";
					}

					if (extraInfo != null)
					{
						UIItems.OverallMessage += " Technical details <" + extraInfo + ">";
					}
					break;
				case OVERALL_STATE.DISPATCH_DOWN:
					UIItems.OverallMessage = Translate["The Internet on this machine is up but there is a connectivity problem to"] + " " + extraInfo;
					if (alreadyHandled == false)
					{
						UIItems.RecText = Translate["ZenleFen servers could be down or you may have an Internet Service Provider problem.  If this problem persists you may have a connectivity or firewall issue."];
						UIItems.RecColor = System.Drawing.Color.Yellow;
					}
					break;
				case OVERALL_STATE.PROXY_PROBLEMS:
					if (extraInfo == null) extraInfo = "?";
					UIItems.OverallMessage = Translate["The system is unable to connect to the update server"] + " " + DispatchURL + ". " +
						Translate["The Windows operating system has a proxy redirecting port 80 to your local machine port"] + " " + extraInfo;
					UIItems.RecText = Translate["If you have a real proxy, make sure it is configured to allow port 80 .NET remoting traffic.  If you do not have a proxy, you may have leftover problems from malware in which case you will have to disable the proxy on your machine."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case OVERALL_STATE.SPYWARE_PROBLEMS:
					if (extraInfo == null) extraInfo = "?";
					UIItems.OverallMessage = Translate["The system is unable to connect to the update server"] + " " + DispatchURL + " " +
						Translate["due to a likely spyware/malware infection on port XXX"].Replace("XXX", extraInfo);
					UIItems.RecText = Translate["Google 'spyware port 123' or '127.0.0.1:123 malware' for more information"].Replace("123", extraInfo);
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case OVERALL_STATE.SSL_PROBLEMS:
					UIItems.OverallMessage = Translate["The system is unable to connect to the update server"] + " " + DispatchURL + " " +
						Translate["due to a SSL (secure sockets) error."];
					UIItems.RecText = Translate["Attempt to open the web page https://patchera.zenlefen.net/test.htm in your web browser.  Add it to the trusted sites and import the certificates from the site."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case OVERALL_STATE.GOOD:
					UIItems.OverallColor = System.Drawing.Color.White;

					// Due to localization the meaning of "GOOD" changes.
					UIItems.OverallMessage = "The ZenleFen Studios Authenticate and Update Service is working normally";
					if (Translate.IsEnglish == false)
					{
						UIItems.OverallMessage = Translate["XXX is working normally"].Replace("XXX", "ZenleFen Studios Authenticate and Update Service");
					}
					// Only the scheme and host of the dispatch URL are shown, together with the
					// last-contact time passed in from UpdateServiceStatus.
					if (DispatchURL != null && extraInfo != null)
					{
						Uri uri = new Uri(DispatchURL);
						UIItems.OverallMessage += "\r\n\r\n" + Translate["Update server XXX last contacted at YYY"].Replace("XXX", uri.GetLeftPart(UriPartial.Authority)).Replace("YYY", extraInfo) + ")";
					}

					// In uninstall mode, the first time a good state is reached an uninstall click
					// is queued. UninstallStarted makes sure it is queued only once.
					if (UninstallMode == true && UninstallStarted == false)
					{
						EnqueueGraphicsCommand(GRAPHICS_CODE.CLICK_UNINSTALL, null);
						UninstallStarted = true;
					}

					DisplayRecommendations(false);
					break;
				default:
					UIItems.OverallMessage = err.ToString();
					break;
			}

			// Any red state in uninstall mode ends uninstall mode and shows a popup. After that,
			// Draw enables the resolve and update buttons again.
			if (UIItems.OverallColor == System.Drawing.Color.Red && UninstallMode == true)
			{
				UninstallMode = false;
				EnqueueGraphicsCommand(GRAPHICS_CODE.ERROR_POPUP, Translate["Not able to uninstall automatically at this time"]);
			}
		}
		private bool DisplayRecommendations(bool onlySerious)
		{
			// If the service cannot be asked, because there is no connection or the call fails,
			// the diagnosis counts as NO_ERROR.
			PATCHER_DIAG_ERROR diag = PATCHER_DIAG_ERROR.NO_ERROR;
			int gameProdID = -1;
			string gameName = Translate["The game"].ToLower();
			try
			{
				diag = (PATCHER_DIAG_ERROR)Service.API.CurrentDiagError;
				gameProdID = Service.API.CurrentDiagErrorProductID;
			}
			catch
			{
				diag = PATCHER_DIAG_ERROR.NO_ERROR;
			}

			// The game name is looked up only for a positive product ID found in the last list.
			// Otherwise it stays the lower-cased translation of "The game".
			if (gameProdID > 0 && AllProducts != null)
			{
				Data.Product foundCurrent = Data.Product.FindByID(gameProdID, AllProducts);
				if (foundCurrent != null)
				{
					gameName = foundCurrent.Name;
				}
			}



			// With onlySerious, only four diagnoses get through. For example, HDFULL returns false
			// and leaves the recommendation alone, while NEED_SYSTEM_REBOOT sets the reboot text
			// and returns true.
			if (onlySerious == true && diag != PATCHER_DIAG_ERROR.SERVER_IN_PATH && diag != PATCHER_DIAG_ERROR.INSTALLDIR_SUBDIR_DUPLICATES && 
				diag != PATCHER_DIAG_ERROR.SSL_CONNECTION_ERROR && diag != PATCHER_DIAG_ERROR.NEED_SYSTEM_REBOOT) return false;

			switch (diag)
			{
				case PATCHER_DIAG_ERROR.NO_ERROR:
					UIItems.RecText = Translate["There are no recommendations at this time."];
					UIItems.RecColor = System.Drawing.Color.LightGreen;
					break;
				case PATCHER_DIAG_ERROR.HDFULL:
					UIItems.RecText = Translate["There is not enough disk space to proceed with a game installation.  Free up space to proceed."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.SERVER_IN_PATH:
					UIItems.RecText = Translate["You cannot install your games to a FAT32 partitioned drive.  Choose a different drive in the Default Games Directory box below and press Change."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.INSTALLDIR_SUBDIR_DUPLICATES:
					UIItems.RecText = Translate["The path for your games directory is not allowed because it has subdirectory names that are duplicates (example c:\\aaa\\bbb\\ccc\\bbb).  Choose a different path in the Default Games Directory box below and press Change."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.BAD_INSTALL_REPAIR:
					UIItems.RecText = Translate["You must reinstall XXX using the button at the bottom of this window.  Make sure XXX is highlighted in the Installed Games box."].Replace("XXX", gameName);
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.FAST_REPAIR_NO_SERVER:
					UIItems.RecText = Translate["ZenleFen repair servers are down for XXX. You can press Validate/Repair to check again for the servers or you can reinstall using the button at the bottom of this window.  Make sure XXX is highlighted in the Installed Games box."].Replace("XXX", gameName);
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.SLOW_REPAIR_NO_SERVER:
					UIItems.RecText = Translate["ZenleFen repair servers are down for XXX. You can press Validate/Repair to check again for the servers or you can reinstall using the button at the bottom of this window.  Make sure XXX is highlighted in the Installed Games box."].Replace("XXX", gameName);
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.SSL_CONNECTION_ERROR:
					UIItems.RecText = Translate["If you have a proxy server for your Internet, make sure it is configured to allow traffic to https://patchera.zenlefen.net.  Otherwise, you may have a spyware or malware problem."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.NEED_SYSTEM_REBOOT:
					UIItems.RecText = Translate["ZenleFen Games needs a reboot of this PC to continue."];
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
				case PATCHER_DIAG_ERROR.STEAM_NEEDS_UPDATE:
					UIItems.RecText = Translate["Steam needs to update XXX to the latest version.  Please wait for Steam to download and install the new files. If this problem persists for several hours, you may need to repair through Steam."].Replace("XXX", gameName);
					UIItems.RecColor = System.Drawing.Color.Red;
					break;
			}
			// Any diagnosis that gets this far returns true, including one that the switch does
			// not list, which leaves the text unchanged.
			return true;
		}
		public void FixupFont(Control c)
		{
			// Child controls are handled before their parent, so every control in the tree gets
			// its font replaced.
			if (c.Controls != null && c.Controls.Count > 0)
			{
				foreach (Control cc in c.Controls)
				{
					FixupFont(cc);
				}
			}
			if (c.Font != null)
			{
				Font oldFont = c.Font;
				float size = 11.0f;
				FontStyle style = FontStyle.Regular;
				try
				{
					size = c.Font.Size;
					if (c.Font.Bold == true) style |= FontStyle.Bold;
					if (c.Font.Underline == true) style |= FontStyle.Underline;
					if (c.Font.Italic == true) style |= FontStyle.Italic;

					// The size and the bold, underline and italic styles are kept, and only the
					// family changes to the first private font. If that fails, the old font is put
					// back. If even that fails, Arial is used.
					c.Font = new Font(PrivateFonts.Families[0], size, style);
				}
				catch
				{
					try
					{
						c.Font = oldFont;
					}
					catch
					{
						try
						{
							c.Font = new Font("Arial", size, style);
						}
						catch
						{
						}
					}
				}
			}

		}
		#endregion
		#region Timer and form
		private void UITimer_Tick(object sender, EventArgs e)
		{
			// Each tick draws pending UI changes first, then runs one graphics command, then moves
			// the placebo bar.
			UITickCount++;
			if (UIItems.IsDirty)
			{
				UIItems.Draw();
			}
			ProcessGraphicsCommands();
			if (UIItems.ShowPlacebo)
			{
				// The bar moves 5 per tick and wraps around: 95 becomes 100, which % 100 turns
				// into 0. A full sweep takes 20 ticks, about 2 s.
				progressPlacebo.Value = (progressPlacebo.Value + 5.0) % 100.0;
				progressPlacebo.Visible = true;
				return;
			}
			progressPlacebo.Visible = false;
		}
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// This call is made from the UI thread. Errors, including having no connection,
				// are ignored so the form can always close.
				Service.API.ReportClose(0, false, false);
			}
			catch
			{
			}
			// Fix mode is still on only when the form is closed by something that did not clear
			// it. In that case the launcher is started for the fix product, and any error is
			// ignored.
			if (FixMode)
			{
				try
				{
					RunLauncher(Data.Product.FindByID(FixProductID, AllProducts));
				}
				catch
				{
				}
			}
		}
		#endregion
		#region Buttons
		private void btnErrorResolve_Click(object sender, EventArgs e)
		{
			// The "restart" action asks the user first and then queues the restart for the work
			// thread. Any other action string is started through the shell, for example the
			// Programs and Features panel.
			if (ErrorLaunchString == "restart")
			{
				if (ShowMessageBox(Translate["Do you want to restart the  ZenleFen Studios Authenticate and Update Service?"], "Restart", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					EnqueueWorkCommand(WORK_CODE.RESTART_SERVICE, null);
				}
				return;
			}
			if (ErrorLaunchString != null)
			{
				Process.Start(new ProcessStartInfo(ErrorLaunchString));
			}
		}
		private void btnCheckForUpdates_Click(object sender, EventArgs e)
		{
			EnqueueWorkCommand(WORK_CODE.CHECK_UPDATES, null);
		}
		private void btnSupport_Click(object sender, EventArgs e)
		{
			EnqueueGraphicsCommand(GRAPHICS_CODE.SUPPORT_DIALOG, null);
		}
		private void btnValidate_Click(object sender, EventArgs e)
		{
			// The validate button is enabled only after a product is selected, so SelectedProduct
			// is set when this runs.
			if (SelectedProduct.IsSteam == true)
			{
				MessageBox.Show(Translate["XXX can be redownloaded from Steam."].Replace("XXX", SelectedProduct.Name), Translate["Validate"], MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string msg = Translate["Do you want to validate the installation of XXX?  This may take several minutes."].Replace("XXX", SelectedProduct.Name);
			if (MessageBox.Show(msg, Translate["Validate"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				EnqueueWorkCommand(WORK_CODE.VALIDATE, SelectedProduct.ProductID);
			}
		}
		private void btnUninstall_Click(object sender, EventArgs e)
		{
			string msg;
			// Runs for a real click and for the automatic uninstall queued by DisplayOverallState.
			// Without a product list, it does nothing.
			if (AllProducts == null) return;

			// If this is fix mode and we get this message we need to do an uninstall first instead
			if (UninstallProductID > 0)
			{
				SelectedProduct = Zenlefen.Patcher.Data.Product.FindByID(UninstallProductID, AllProducts);
				if (SelectedProduct == null || SelectedProduct.Subscribed == false)
				{
					msg = Translate["The game XXX is not installed."].Replace("XXX", SelectedProduct == null ? "" : SelectedProduct.Name);
					MessageBox.Show(msg, Translate["Uninstall"], MessageBoxButtons.OK, MessageBoxIcon.Information);
					EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
					return;
				}
			}

			// The uninstall-all path is taken when the command line asked for it, or when only one
			// subscribed product is left.
			bool uninstAll = UninstallProductID == PatcherConstants.UNINSTALL_ALL;
			if (uninstAll == false && SelectedProduct.Subscribed == false) return;
			if (SelectedProduct != null && SelectedProduct.IsSteam == true)
			{
				MessageBox.Show(Translate["XXX was downloaded by Steam.  You must uninstall it from the Steam application."].Replace("XXX", SelectedProduct.Name), Translate["Uninstall"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Counts subscribed products with positive IDs. For example, with two left the
			// selected game alone is uninstalled; with one left everything is removed.
			int subscribedCount = 0;
			foreach (Data.Product p in AllProducts)
			{
				if (p.ProductID > 0 && p.Subscribed) subscribedCount++;
			}
			if (subscribedCount == 1)
			{
				uninstAll = true;
			}
			msg = uninstAll ?
				Translate["Do you want to completely uninstall all ZenleFen Games and software from your system?"] :
				Translate["Do you want to uninstall XXX?"].Replace("XXX", SelectedProduct.Name);
			if (uninstAll == true && ZenlefenUtils.IsAdmin == false && ZenlefenUtils.IsVistaOrHigher == true)
			{
				msg = Translate["Warning - the system has detected you might not be running as administrator and this may cause problems with the uninstall."] + "\r\n\r\n" + msg;
			}
			if (MessageBox.Show(msg, Translate["Uninstall"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (uninstAll == true) this.Cursor = Cursors.WaitCursor;
				EnqueueWorkCommand(WORK_CODE.UNINSTALL, uninstAll ? PatcherConstants.UNINSTALL_ALL : SelectedProduct.ProductID);
				return;
			}
			// In uninstall mode, answering No closes the form, because uninstalling was the only
			// reason it was started.
			if (UninstallMode == true)
			{
				EnqueueGraphicsCommand(GRAPHICS_CODE.CLOSE, null);
			}
		}
		private void lbGames_SelectedIndexChanged(object sender, EventArgs e)
		{
			int sel = lbGames.SelectedIndex;
			// Everything is reset first, so the buttons stay disabled when nothing is selected or
			// no products have arrived yet.
			UIItems.ValidateButtonEnabled = false;
			UIItems.PreReqButtonEnabled = false;
			UIItems.UninstallButtonEnabled = false;
			UIItems.GameDir = "";
			SelectedProduct = null;
			if (sel == -1 || AllProducts == null) return;
			// We set this in the thread for a reason i.e. we walk a list on the main thread - deadlock
			SelectedProduct = UIItems.InstalledProductList[sel];
			if (SelectedProduct != null)
			{
				UIItems.ValidateButtonEnabled = true;
				UIItems.PreReqButtonEnabled = true;
				UIItems.UninstallButtonEnabled = true;
				if (SelectedProduct.InstalledVersion != null)
				{
					UIItems.GameDir = SelectedProduct.InstalledVersion.LocalInstallDirectory;
				}
				else
				{
					UIItems.GameDir = "";
				}
			}
		}
		private void btnPreReqs_Click(object sender, EventArgs e)
		{
			// The product ID is captured now, so a later change of selection does not change which
			// product has its prerequisites run again.
			string msg = Translate["Do you want to re-run the prerequisite programs for XXX?  This will take you back to the launcher to complete this request."].Replace("XXX", SelectedProduct.Name);
			if (MessageBox.Show(msg, "Pre-requisite", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				EnqueueWorkCommand(WORK_CODE.PRE_REQS, SelectedProduct.ProductID);
			}
		}
		private void cbBackground_CheckedChanged(object sender, EventArgs e)
		{
			// This also fires when Draw sets the checkbox. ProcessWorkCommands drops the command
			// when the value matches the service's.
			EnqueueWorkCommand(WORK_CODE.SET_BACKGROUND, cbBackground.Checked);
		}
		private void cbThrottle_CheckedChanged(object sender, EventArgs e)
		{
			EnqueueWorkCommand(WORK_CODE.SET_THROTTLE, cbThrottle.Checked);
		}
		private void btnChangeGamesDir_Click(object sender, EventArgs e)
		{
			// Sends whatever text the directory box holds when Change is pressed. The work thread
			// checks and applies it.
			EnqueueWorkCommand(WORK_CODE.SET_INSTALL_DIR, tbDefaultDir.Text);
		}
		private void btnQuickInstall_Click(object sender, EventArgs e)
		{
			int prodID = 0;
			// Only a number is queued. Any other text in the quick-install box is ignored.
			if (Int32.TryParse(tbQuickInstall.Text, out prodID))
			{
				EnqueueWorkCommand(WORK_CODE.INSTALL, prodID);
			}
		}
		private void btnShortcut_Click(object sender, EventArgs e)
		{
			EnqueueWorkCommand(WORK_CODE.SHORTCUT, null);
		}
		private void btnLaunch_Click(object sender, EventArgs e)
		{
			EnqueueWorkCommand(WORK_CODE.LAUNCH, null);
		}
		private void btnReinstall_Click(object sender, EventArgs e)
		{
			// Steam products are turned away with a message. Other products are confirmed first,
			// because a reinstall starts a full download.
			if (SelectedProduct == null) return;
			if (SelectedProduct.IsSteam == true)
			{
				MessageBox.Show(Translate["XXX was downloaded by Steam.  You must uninstall/reinstall it from the Steam application."].Replace("XXX", SelectedProduct.Name), Translate["Reinstall"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string msg = Translate["Do you want to reinstall XXX?  This will start a full download."].Replace("XXX", SelectedProduct.Name);

			if (MessageBox.Show(msg, Translate["Reinstall"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				EnqueueWorkCommand(WORK_CODE.REINSTALL, SelectedProduct.ProductID);
			}
		}


		#endregion

		#region Keyboard
		private void tbDefaultDir_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			// Only F10 immediately followed by F11 shows the quick-install panel, because LastKey
			// holds just the previous key.
			if (e.KeyCode == Keys.F11 && LastKey == Keys.F10)
			{
				UIItems.QuickInstallPanelVisible = true;
			}
			LastKey = e.KeyCode;
		}
		#endregion
		#endregion

		#region Windows Form Designer generated code

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Required method for Designer support.</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panelGames = new System.Windows.Forms.Panel();
			this.btnReinstall = new Zenlefen.Launcher.Controls.ImageButton();
			this.btnLaunch = new Zenlefen.Launcher.Controls.ImageButton();
			this.btnShortcut = new Zenlefen.Launcher.Controls.ImageButton();
			this.tbGameDir = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.btnPreReqs = new Zenlefen.Launcher.Controls.ImageButton();
			this.lbGames = new System.Windows.Forms.ListBox();
			this.btnUninstall = new Zenlefen.Launcher.Controls.ImageButton();
			this.btnValidate = new Zenlefen.Launcher.Controls.ImageButton();
			this.labVer = new System.Windows.Forms.Label();
			this.tbStatus = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbBackground = new System.Windows.Forms.CheckBox();
			this.cbThrottle = new System.Windows.Forms.CheckBox();
			this.panelOptions = new System.Windows.Forms.Panel();
			this.panelQuickInstall = new System.Windows.Forms.Panel();
			this.btnQuickInstall = new Zenlefen.Launcher.Controls.ImageButton();
			this.label8 = new System.Windows.Forms.Label();
			this.tbQuickInstall = new System.Windows.Forms.TextBox();
			this.btnChangeGamesDir = new Zenlefen.Launcher.Controls.ImageButton();
			this.labBackground = new System.Windows.Forms.Label();
			this.labThrottle = new System.Windows.Forms.Label();
			this.tbDefaultDir = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labTestClient = new System.Windows.Forms.Label();
			this.tbRec = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.progressPlacebo = new Zenlefen.Launcher.Controls.ImageProgressBar();
			this.btnCheckForUpdates = new Zenlefen.Launcher.Controls.ImageButton();
			this.btnSupport = new Zenlefen.Launcher.Controls.ImageButton();
			this.btnErrorResolve = new Zenlefen.Launcher.Controls.ImageButton();
			this.panelGames.SuspendLayout();
			this.panelOptions.SuspendLayout();
			this.panelQuickInstall.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(9, 425);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(121, 18);
			this.label2.TabIndex = 2;
			this.label2.Text = "Installed Games";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(10, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(355, 18);
			this.label1.TabIndex = 5;
			this.label1.Text = "Overall Status for ZenleFen Studios Game Software";
			// 
			// panelGames
			// 
			this.panelGames.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.panelGames.Controls.Add(this.btnReinstall);
			this.panelGames.Controls.Add(this.btnLaunch);
			this.panelGames.Controls.Add(this.btnShortcut);
			this.panelGames.Controls.Add(this.tbGameDir);
			this.panelGames.Controls.Add(this.label7);
			this.panelGames.Controls.Add(this.btnPreReqs);
			this.panelGames.Controls.Add(this.lbGames);
			this.panelGames.Controls.Add(this.btnUninstall);
			this.panelGames.Controls.Add(this.btnValidate);
			this.panelGames.Location = new System.Drawing.Point(11, 446);
			this.panelGames.Name = "panelGames";
			this.panelGames.Size = new System.Drawing.Size(931, 245);
			this.panelGames.TabIndex = 7;
			// 
			// btnReinstall
			// 
			this.btnReinstall.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnReinstall.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnReinstall.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnReinstall.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnReinstall.BlackIsTransparent = true;
			this.btnReinstall.Caption = "Reinstall";
			this.btnReinstall.Font = new System.Drawing.Font("Arial", 12F);
			this.btnReinstall.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnReinstall.HighlightColor = System.Drawing.Color.White;
			this.btnReinstall.Location = new System.Drawing.Point(365, 191);
			this.btnReinstall.Name = "btnReinstall";
			this.btnReinstall.Size = new System.Drawing.Size(175, 35);
			this.btnReinstall.TabIndex = 97;
			this.btnReinstall.Click += new System.EventHandler(this.btnReinstall_Click);
			// 
			// btnLaunch
			// 
			this.btnLaunch.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnLaunch.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnLaunch.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnLaunch.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnLaunch.BlackIsTransparent = true;
			this.btnLaunch.Caption = "Launch";
			this.btnLaunch.Font = new System.Drawing.Font("Arial", 10F);
			this.btnLaunch.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnLaunch.HighlightColor = System.Drawing.Color.White;
			this.btnLaunch.Location = new System.Drawing.Point(624, 153);
			this.btnLaunch.Name = "btnLaunch";
			this.btnLaunch.Size = new System.Drawing.Size(76, 22);
			this.btnLaunch.TabIndex = 95;
			this.btnLaunch.Visible = false;
			this.btnLaunch.Click += new System.EventHandler(this.btnLaunch_Click);
			// 
			// btnShortcut
			// 
			this.btnShortcut.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnShortcut.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnShortcut.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnShortcut.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnShortcut.BlackIsTransparent = true;
			this.btnShortcut.Caption = "Create Shortcut";
			this.btnShortcut.Font = new System.Drawing.Font("Arial", 12F);
			this.btnShortcut.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnShortcut.HighlightColor = System.Drawing.Color.White;
			this.btnShortcut.Location = new System.Drawing.Point(730, 191);
			this.btnShortcut.Name = "btnShortcut";
			this.btnShortcut.Size = new System.Drawing.Size(187, 35);
			this.btnShortcut.TabIndex = 92;
			this.btnShortcut.Click += new System.EventHandler(this.btnShortcut_Click);
			// 
			// tbGameDir
			// 
			this.tbGameDir.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbGameDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbGameDir.Font = new System.Drawing.Font("Arial", 9F);
			this.tbGameDir.ForeColor = System.Drawing.Color.White;
			this.tbGameDir.Location = new System.Drawing.Point(0, 154);
			this.tbGameDir.Name = "tbGameDir";
			this.tbGameDir.Size = new System.Drawing.Size(618, 21);
			this.tbGameDir.TabIndex = 91;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Location = new System.Drawing.Point(-2, 134);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(203, 18);
			this.label7.TabIndex = 90;
			this.label7.Text = "Game Installation Directory:";
			// 
			// btnPreReqs
			// 
			this.btnPreReqs.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnPreReqs.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnPreReqs.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnPreReqs.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnPreReqs.BlackIsTransparent = true;
			this.btnPreReqs.Caption = "Re-run Prerequisites";
			this.btnPreReqs.Font = new System.Drawing.Font("Arial", 12F);
			this.btnPreReqs.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnPreReqs.HighlightColor = System.Drawing.Color.White;
			this.btnPreReqs.Location = new System.Drawing.Point(548, 191);
			this.btnPreReqs.Name = "btnPreReqs";
			this.btnPreReqs.Size = new System.Drawing.Size(175, 35);
			this.btnPreReqs.TabIndex = 10;
			this.btnPreReqs.Click += new System.EventHandler(this.btnPreReqs_Click);
			// 
			// lbGames
			// 
			this.lbGames.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.lbGames.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbGames.CausesValidation = false;
			this.lbGames.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbGames.ForeColor = System.Drawing.Color.White;
			this.lbGames.ItemHeight = 16;
			this.lbGames.Location = new System.Drawing.Point(2, 0);
			this.lbGames.Name = "lbGames";
			this.lbGames.Size = new System.Drawing.Size(916, 130);
			this.lbGames.TabIndex = 8;
			this.lbGames.TabStop = false;
			this.lbGames.SelectedIndexChanged += new System.EventHandler(this.lbGames_SelectedIndexChanged);
			// 
			// btnUninstall
			// 
			this.btnUninstall.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnUninstall.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnUninstall.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnUninstall.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnUninstall.BlackIsTransparent = true;
			this.btnUninstall.Caption = "Uninstall";
			this.btnUninstall.Font = new System.Drawing.Font("Arial", 12F);
			this.btnUninstall.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnUninstall.HighlightColor = System.Drawing.Color.White;
			this.btnUninstall.Location = new System.Drawing.Point(182, 191);
			this.btnUninstall.Name = "btnUninstall";
			this.btnUninstall.Size = new System.Drawing.Size(175, 35);
			this.btnUninstall.TabIndex = 9;
			this.btnUninstall.Click += new System.EventHandler(this.btnUninstall_Click);
			// 
			// btnValidate
			// 
			this.btnValidate.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnValidate.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnValidate.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnValidate.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnValidate.BlackIsTransparent = true;
			this.btnValidate.Caption = "Validate/Repair";
			this.btnValidate.Font = new System.Drawing.Font("Arial", 12F);
			this.btnValidate.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnValidate.HighlightColor = System.Drawing.Color.White;
			this.btnValidate.Location = new System.Drawing.Point(0, 191);
			this.btnValidate.Name = "btnValidate";
			this.btnValidate.Size = new System.Drawing.Size(175, 35);
			this.btnValidate.TabIndex = 8;
			this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
			// 
			// labVer
			// 
			this.labVer.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.labVer.Font = new System.Drawing.Font("Arial", 9F);
			this.labVer.ForeColor = System.Drawing.Color.Silver;
			this.labVer.Location = new System.Drawing.Point(780, 50);
			this.labVer.Name = "labVer";
			this.labVer.Size = new System.Drawing.Size(153, 22);
			this.labVer.TabIndex = 96;
			this.labVer.Text = "-";
			this.labVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbStatus
			// 
			this.tbStatus.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbStatus.ForeColor = System.Drawing.Color.White;
			this.tbStatus.Location = new System.Drawing.Point(12, 75);
			this.tbStatus.Multiline = true;
			this.tbStatus.Name = "tbStatus";
			this.tbStatus.ReadOnly = true;
			this.tbStatus.Size = new System.Drawing.Size(916, 58);
			this.tbStatus.TabIndex = 8;
			this.tbStatus.TabStop = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(-2, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 18);
			this.label4.TabIndex = 82;
			this.label4.Text = "Options:";
			// 
			// cbBackground
			// 
			this.cbBackground.AutoSize = true;
			this.cbBackground.ForeColor = System.Drawing.Color.White;
			this.cbBackground.Location = new System.Drawing.Point(10, 29);
			this.cbBackground.Name = "cbBackground";
			this.cbBackground.Size = new System.Drawing.Size(15, 14);
			this.cbBackground.TabIndex = 4;
			this.cbBackground.UseVisualStyleBackColor = true;
			this.cbBackground.CheckedChanged += new System.EventHandler(this.cbBackground_CheckedChanged);
			// 
			// cbThrottle
			// 
			this.cbThrottle.AutoSize = true;
			this.cbThrottle.ForeColor = System.Drawing.Color.White;
			this.cbThrottle.Location = new System.Drawing.Point(10, 59);
			this.cbThrottle.Name = "cbThrottle";
			this.cbThrottle.Size = new System.Drawing.Size(15, 14);
			this.cbThrottle.TabIndex = 5;
			this.cbThrottle.UseVisualStyleBackColor = true;
			this.cbThrottle.CheckedChanged += new System.EventHandler(this.cbThrottle_CheckedChanged);
			// 
			// panelOptions
			// 
			this.panelOptions.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.panelOptions.Controls.Add(this.btnChangeGamesDir);
			this.panelOptions.Controls.Add(this.labBackground);
			this.panelOptions.Controls.Add(this.labThrottle);
			this.panelOptions.Controls.Add(this.tbDefaultDir);
			this.panelOptions.Controls.Add(this.label3);
			this.panelOptions.Controls.Add(this.label4);
			this.panelOptions.Controls.Add(this.cbThrottle);
			this.panelOptions.Controls.Add(this.cbBackground);
			this.panelOptions.Location = new System.Drawing.Point(11, 325);
			this.panelOptions.Name = "panelOptions";
			this.panelOptions.Size = new System.Drawing.Size(917, 90);
			this.panelOptions.TabIndex = 86;
			// 
			// panelQuickInstall
			// 
			this.panelQuickInstall.Controls.Add(this.label8);
			this.panelQuickInstall.Controls.Add(this.btnQuickInstall);
			this.panelQuickInstall.Controls.Add(this.tbQuickInstall);
			this.panelQuickInstall.Location = new System.Drawing.Point(694, 177);
			this.panelQuickInstall.Name = "panelQuickInstall";
			this.panelQuickInstall.Size = new System.Drawing.Size(196, 54);
			this.panelQuickInstall.TabIndex = 94;
			this.panelQuickInstall.Visible = false;
			// 
			// btnQuickInstall
			// 
			this.btnQuickInstall.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnQuickInstall.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnQuickInstall.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnQuickInstall.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnQuickInstall.BlackIsTransparent = true;
			this.btnQuickInstall.Caption = "Install";
			this.btnQuickInstall.Font = new System.Drawing.Font("Arial", 10F);
			this.btnQuickInstall.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnQuickInstall.HighlightColor = System.Drawing.Color.White;
			this.btnQuickInstall.Location = new System.Drawing.Point(69, 22);
			this.btnQuickInstall.Name = "btnQuickInstall";
			this.btnQuickInstall.Size = new System.Drawing.Size(96, 23);
			this.btnQuickInstall.TabIndex = 93;
			this.btnQuickInstall.Click += new System.EventHandler(this.btnQuickInstall_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label8.ForeColor = System.Drawing.Color.White;
			this.label8.Location = new System.Drawing.Point(-4, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(176, 18);
			this.label8.TabIndex = 91;
			this.label8.Text = "Dev Mode Quick Install:";
			// 
			// tbQuickInstall
			// 
			this.tbQuickInstall.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbQuickInstall.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbQuickInstall.ForeColor = System.Drawing.Color.White;
			this.tbQuickInstall.Location = new System.Drawing.Point(0, 22);
			this.tbQuickInstall.Name = "tbQuickInstall";
			this.tbQuickInstall.Size = new System.Drawing.Size(52, 23);
			this.tbQuickInstall.TabIndex = 92;
			// 
			// btnChangeGamesDir
			// 
			this.btnChangeGamesDir.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnChangeGamesDir.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnChangeGamesDir.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnChangeGamesDir.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnChangeGamesDir.BlackIsTransparent = true;
			this.btnChangeGamesDir.Caption = "Change";
			this.btnChangeGamesDir.Font = new System.Drawing.Font("Arial", 10F);
			this.btnChangeGamesDir.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnChangeGamesDir.HighlightColor = System.Drawing.Color.White;
			this.btnChangeGamesDir.Location = new System.Drawing.Point(806, 31);
			this.btnChangeGamesDir.Name = "btnChangeGamesDir";
			this.btnChangeGamesDir.Size = new System.Drawing.Size(91, 22);
			this.btnChangeGamesDir.TabIndex = 90;
			this.btnChangeGamesDir.Click += new System.EventHandler(this.btnChangeGamesDir_Click);
			// 
			// labBackground
			// 
			this.labBackground.AutoSize = true;
			this.labBackground.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labBackground.ForeColor = System.Drawing.Color.White;
			this.labBackground.Location = new System.Drawing.Point(40, 26);
			this.labBackground.Name = "labBackground";
			this.labBackground.Size = new System.Drawing.Size(197, 17);
			this.labBackground.TabIndex = 89;
			this.labBackground.Text = "Allow updates in background:";
			// 
			// labThrottle
			// 
			this.labThrottle.AutoSize = true;
			this.labThrottle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labThrottle.ForeColor = System.Drawing.Color.White;
			this.labThrottle.Location = new System.Drawing.Point(40, 56);
			this.labThrottle.Name = "labThrottle";
			this.labThrottle.Size = new System.Drawing.Size(182, 17);
			this.labThrottle.TabIndex = 88;
			this.labThrottle.Text = "Throttle Bandwidth to 50%:";
			// 
			// tbDefaultDir
			// 
			this.tbDefaultDir.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbDefaultDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbDefaultDir.ForeColor = System.Drawing.Color.White;
			this.tbDefaultDir.Location = new System.Drawing.Point(320, 31);
			this.tbDefaultDir.Name = "tbDefaultDir";
			this.tbDefaultDir.Size = new System.Drawing.Size(466, 23);
			this.tbDefaultDir.TabIndex = 7;
			this.tbDefaultDir.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tbDefaultDir_PreviewKeyDown);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(319, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(185, 18);
			this.label3.TabIndex = 86;
			this.label3.Text = "Default Games Directory:";
			// 
			// labTestClient
			// 
			this.labTestClient.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.labTestClient.Font = new System.Drawing.Font("Arial", 9F);
			this.labTestClient.ForeColor = System.Drawing.Color.Red;
			this.labTestClient.Location = new System.Drawing.Point(516, 49);
			this.labTestClient.Name = "labTestClient";
			this.labTestClient.Size = new System.Drawing.Size(73, 22);
			this.labTestClient.TabIndex = 88;
			this.labTestClient.Text = "Test Client";
			this.labTestClient.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labTestClient.Visible = false;
			// 
			// tbRec
			// 
			this.tbRec.BackColor = System.Drawing.Color.FromArgb(32, 35, 50);
			this.tbRec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbRec.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbRec.ForeColor = System.Drawing.Color.White;
			this.tbRec.Location = new System.Drawing.Point(12, 161);
			this.tbRec.Multiline = true;
			this.tbRec.Name = "tbRec";
			this.tbRec.ReadOnly = true;
			this.tbRec.Size = new System.Drawing.Size(916, 98);
			this.tbRec.TabIndex = 91;
			this.tbRec.TabStop = false;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label9.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.ForeColor = System.Drawing.Color.White;
			this.label9.Location = new System.Drawing.Point(10, 139);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(135, 18);
			this.label9.TabIndex = 92;
			this.label9.Text = "Recommendation:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.label5.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(255, 17);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(422, 22);
			this.label5.TabIndex = 97;
			this.label5.Text = "ZENLEFEN GAME SUPPORT & DIAGNOSTIC TOOL";
			// 
			// progressPlacebo
			// 
			this.progressPlacebo.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.progressPlacebo.BackColor = System.Drawing.Color.LightGray;
			this.progressPlacebo.BitmapOff = global::Zenlefen.DiagUI.Properties.Resources.Progress_bar_unfilled;
			this.progressPlacebo.BitmapOn = global::Zenlefen.DiagUI.Properties.Resources.Progress_bar_filled;
			this.progressPlacebo.CausesValidation = false;
			this.progressPlacebo.ForeColor = System.Drawing.SystemColors.Control;
			this.progressPlacebo.Location = new System.Drawing.Point(626, 57);
			this.progressPlacebo.Name = "progressPlacebo";
			this.progressPlacebo.Size = new System.Drawing.Size(171, 12);
			this.progressPlacebo.TabIndex = 89;
			this.progressPlacebo.Value = 0D;
			this.progressPlacebo.Visible = false;
			// 
			// btnCheckForUpdates
			// 
			this.btnCheckForUpdates.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnCheckForUpdates.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnCheckForUpdates.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnCheckForUpdates.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnCheckForUpdates.BlackIsTransparent = true;
			this.btnCheckForUpdates.Caption = "Check For Updates";
			this.btnCheckForUpdates.Font = new System.Drawing.Font("Arial", 12F);
			this.btnCheckForUpdates.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnCheckForUpdates.HighlightColor = System.Drawing.Color.White;
			this.btnCheckForUpdates.Location = new System.Drawing.Point(331, 274);
			this.btnCheckForUpdates.Name = "btnCheckForUpdates";
			this.btnCheckForUpdates.Size = new System.Drawing.Size(280, 40);
			this.btnCheckForUpdates.TabIndex = 2;
			this.btnCheckForUpdates.Click += new System.EventHandler(this.btnCheckForUpdates_Click);
			// 
			// btnSupport
			// 
			this.btnSupport.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnSupport.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnSupport.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnSupport.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnSupport.BlackIsTransparent = true;
			this.btnSupport.Caption = "Create Support Case";
			this.btnSupport.Font = new System.Drawing.Font("Arial", 12F);
			this.btnSupport.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnSupport.HighlightColor = System.Drawing.Color.White;
			this.btnSupport.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.btnSupport.Location = new System.Drawing.Point(647, 274);
			this.btnSupport.Name = "btnSupport";
			this.btnSupport.Size = new System.Drawing.Size(280, 40);
			this.btnSupport.TabIndex = 3;
			this.btnSupport.Click += new System.EventHandler(this.btnSupport_Click);
			// 
			// btnErrorResolve
			// 
			this.btnErrorResolve.BitmapDisabled = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Disabled;
			this.btnErrorResolve.BitmapHighlight = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_Mouseover;
			this.btnErrorResolve.BitmapNormal = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_normal;
			this.btnErrorResolve.BitmapPressed = global::Zenlefen.DiagUI.Properties.Resources.Button_PlayNow_PRESSED;
			this.btnErrorResolve.BlackIsTransparent = true;
			this.btnErrorResolve.Caption = "Restart ZenleFen Service";
			this.btnErrorResolve.Font = new System.Drawing.Font("Arial", 12F);
			this.btnErrorResolve.ForeColor = System.Drawing.Color.FromArgb(88, 143, 199);
			this.btnErrorResolve.HighlightColor = System.Drawing.Color.White;
			this.btnErrorResolve.Location = new System.Drawing.Point(12, 274);
			this.btnErrorResolve.Name = "btnErrorResolve";
			this.btnErrorResolve.Size = new System.Drawing.Size(280, 40);
			this.btnErrorResolve.TabIndex = 1;
			this.btnErrorResolve.Click += new System.EventHandler(this.btnErrorResolve_Click);
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(51, 56, 78);
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(964, 692);
			this.Controls.Add(this.panelQuickInstall);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.labVer);
			this.Controls.Add(this.tbRec);
			this.Controls.Add(this.progressPlacebo);
			this.Controls.Add(this.labTestClient);
			this.Controls.Add(this.btnCheckForUpdates);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.panelOptions);
			this.Controls.Add(this.btnSupport);
			this.Controls.Add(this.btnErrorResolve);
			this.Controls.Add(this.tbStatus);
			this.Controls.Add(this.panelGames);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Arial", 10F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ZenleFen Studios Game Support and Diagnostic Utility";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.panelGames.ResumeLayout(false);
			this.panelGames.PerformLayout();
			this.panelOptions.ResumeLayout(false);
			this.panelOptions.PerformLayout();
			this.panelQuickInstall.ResumeLayout(false);
			this.panelQuickInstall.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// These controls are created in InitializeComponent. CUIItems.Draw sets their display
		/// values from the UI thread.
		/// </summary>
		private System.Windows.Forms.Label label2;
		private Zenlefen.Launcher.Controls.ImageButton btnValidate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panelGames;
		private Zenlefen.Launcher.Controls.ImageButton btnUninstall;
		private System.Windows.Forms.TextBox tbStatus;
		private Zenlefen.Launcher.Controls.ImageButton btnErrorResolve;
		private System.Windows.Forms.ListBox lbGames;
		private Zenlefen.Launcher.Controls.ImageButton btnSupport;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox cbBackground;
		private System.Windows.Forms.CheckBox cbThrottle;
		private System.Windows.Forms.Panel panelOptions;
		private Zenlefen.Launcher.Controls.ImageButton btnPreReqs;
		private System.Windows.Forms.TextBox tbDefaultDir;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labBackground;
		private System.Windows.Forms.Label labThrottle;
		private Zenlefen.Launcher.Controls.ImageButton btnCheckForUpdates;
		private System.Windows.Forms.Label labTestClient;
		private Zenlefen.Launcher.Controls.ImageProgressBar progressPlacebo;
		private System.Windows.Forms.TextBox tbGameDir;
		private System.Windows.Forms.Label label7;
		private Zenlefen.Launcher.Controls.ImageButton btnChangeGamesDir;
		private Zenlefen.Launcher.Controls.ImageButton btnQuickInstall;
		private System.Windows.Forms.TextBox tbQuickInstall;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Panel panelQuickInstall;
		private Zenlefen.Launcher.Controls.ImageButton btnShortcut;
		private Zenlefen.Launcher.Controls.ImageButton btnLaunch;
		private System.Windows.Forms.Label labVer;
		private System.Windows.Forms.TextBox tbRec;
		private Zenlefen.Launcher.Controls.ImageButton btnReinstall;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label5;

		#endregion
	}
}
