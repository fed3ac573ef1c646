// ----------------------------------------------------------
// LVPwmRectifierModuleForm
// ----------------------------------------------------------

using System;
using System.Resources;
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

using RaltaLia;
using RaltaLia.Settings;
using RaltaLia.AcqInterfaces;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Windows.GuiComponents;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.Instruments.LVPwmRectifier
{
	/// <summary>
	/// Runs the window for a three-phase PWM rectifier module and links its menus, docked panels,
	/// status strip and refresh timer to one LVPwmRectifierSettings object. On Load it fetches the
	/// EMS controller from the acquisition factory by module9063Index, shows the diagram panel and
	/// opens the rectifier. It then runs the Initialize override, which builds the settings grid
	/// and writes every setting starting from the Chopper function. Changes to the PwmRectifierType
	/// and StartStop settings start or stop a 500 ms timer, and each tick writes the "Refresh"
	/// setting. GetTableSetting and GetTableData build matching header and value lists for
	/// recording, and the connection-state methods move their work onto the UI thread before
	/// touching state.
	/// </summary>
	public class LVPwmRectifierModuleForm : LVModuleForm, ITranslatableContainer
	{
		// Constantes pour le positionnement de la fenetre.
		private const int		HWND_TOPMOST		= -1;
		private const int		HWND_NOTOPMOST		= -2;
		/// <summary>
		/// Win32 SetWindowPos flags; combined with NOSIZE and NOMOVE, the 50, 50, 0, 0 position and
		/// size arguments in the activation handlers are ignored, so only z-order and visibility
		/// change.
		/// </summary>
		private const uint		SWP_NOSIZE			= 0x0001;
		private const uint		SWP_NOMOVE			= 0x0002;
		private const uint		SWP_SHOWWINDOW		= 0x0040;

		// Members.
		protected LVPwmRectifierSettingsPanel		settingsPanel;
		/// <summary>
		/// Created in the constructor and docked as a document in dockPanelMeters; its Meter1 and
		/// Meter2 feed both table methods, and its ContRefreshButton mirrors the continuous refresh
		/// menu check.
		/// </summary>
		protected LVPwmRectifierGraphicPanel		pwmRectifierGraphic;

		private RaltaLia.Windows.Forms.LVModuleMenu		mainMenu;
		private System.Windows.Forms.MenuItem		fileMenu;
		private System.Windows.Forms.MenuItem		fileCloseMenu;
		private System.Windows.Forms.MenuItem		viewMenu;
		private System.Windows.Forms.MenuItem		settingsMenu;
		private System.Windows.Forms.MenuItem		helpMenu;
		private System.Windows.Forms.MenuItem		contentsMenu;
		private RaltaLia.Windows.Forms.LVLanguagePropertyProvider staticPropertyProvider;
		private RaltaLia.Windows.Forms.LVIdPropertyProvider idProvider;
		private System.Windows.Forms.MenuItem viewRefreshMenu;
		private System.Windows.Forms.MenuItem viewContinuousRefreshMenu;

		/// <summary>
		/// Created in the constructor before any subscription; values are looked up by string key,
		/// and the same keys must match across OnSettingsChanged, GetTableSetting and GetTableData.
		/// </summary>
		private LVPwmRectifierSettings				settings;
		private LVPwmRectifierConnectionsForm		connectionsForm;
		private LVPwmRectifierControllerForm		controllerForm;
		
		/// <summary>
		/// Stays null until OnLoad, so SetACNetwork and the zoom commands can only run after the
		/// form has loaded.
		/// </summary>
		private LVPwmRectifierDiagramPanel			diagramPanel;
		/// <summary>
		/// Holds 0 until SetModule9063Index runs; OnLoad and OnClosing both use it to fetch the
		/// controller instance from the factory.
		/// </summary>
		private int									module9063Index;

		/// <summary>
		/// Written only on the UI thread inside SetConnectionState and read through
		/// GetConnectionState, which marshals to that same thread.
		/// </summary>
		private LVEmsGlobal.ConnectionState connectionState;

		/// <summary>
		/// A System.Timers.Timer with no SynchronizingObject raises Elapsed on a thread-pool
		/// thread, so OnRefreshTick does not run on the UI thread.
		/// </summary>
		private System.Timers.Timer				timerRefresh;
		private IEmsDaiController				moduleEms;
		/// <summary>
		/// Set by SetModule9063Index; SetConnectionState compares incoming serial numbers against
		/// it to ignore other modules' notifications.
		/// </summary>
		private string							serialNumber = "";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSerialNumber;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanelMeters;
		private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuZoomIn;
		private System.Windows.Forms.MenuItem menuZoomOut;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConnectState;
		
		// Constructor.
		public LVPwmRectifierModuleForm(IntPtr hParent)
		{
			#region INITIALIZE_COMPONENTS
			// Must come first because it creates mainMenu, staticPropertyProvider and the dock
			// panels that the following lines use.
			this.InitializeComponent();
			#endregion

			settings = new LVPwmRectifierSettings();

			// Registers this form's translation provider so later language switches can find its
			// translation IDs.
			LVLanguage.LanguagePropertyProviderHashtable.Add(this, staticPropertyProvider);
			mainMenu.EnableItemEvents();
			// Calls the base class Initialize, not the override in this class; the override needs
			// moduleEms and is run from OnLoad instead.
			base.Initialize();

			// Se collecte la reference de la fenetre parent pour la proprietee 'Owner' de cette 
			// fenetre non-modale.
			Win32.SetWindowLong(this.Handle, Win32.GWW_HWNDPARENT, hParent);

			// Abonnement aux changements de configurations.
			settings["PwmRectifierType"].SettingsChanged	+= new SettingsHandler(this.OnSettingsChanged);
			// Both settings share one handler, which picks its action by the setting's Name.
			settings["StartStop"].SettingsChanged			+= new SettingsHandler(this.OnSettingsChanged);

			// Pannels.
			pwmRectifierGraphic = new LVPwmRectifierGraphicPanel();
			pwmRectifierGraphic.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			pwmRectifierGraphic.Show(this.dockPanelMeters, WeifenLuo.WinFormsUI.Docking.DockState.Document);

			// Minuteur pour le rafraichissement.
			timerRefresh					= new System.Timers.Timer();
			// The timer is only configured here and is not started; StartContinuousRefresh starts
			// it.
			timerRefresh.Interval			= 500;
			timerRefresh.Elapsed			+= new System.Timers.ElapsedEventHandler(this.OnRefreshTick);
		
			// Mettre au premier plan
			this.Activated				+=new EventHandler( this.LVPwmRectifierModuleForm_Activated );
			// These handlers adjust only the z-order; they do not move or resize the window.
			this.Deactivate				+=new EventHandler( this.LVPwmRectifierModuleForm_Deactivate );
		}

		public override void OnTranslate(object sender, System.EventArgs e)
		{
			// Lets the base class translate its own items first, then the window title is set
			// again from resource key LKEY_102 through the thread-safe setter.
			base.OnTranslate(sender, e);

			Type resType = typeof(Strings);
			LVThreadSafe.SetPropertyFromResKey(this, resType, "LKEY_102", "Text", null);
		}

		public ResourceManager GetRessMgr()
		{
			return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

		// Proprietes.
		public LVPwmRectifierSettingsPanel PwmRectifierSettingsPanel 
		{ 
			get { return settingsPanel; }
		}

		public LVPwmRectifierSettings SettingsPwmRectifier 
		{ 
			get { return settings; }
		}

		public LVPwmRectifierGraphicPanel PwmRectifierGraphicPanel 
		{ 
			get { return pwmRectifierGraphic; }
		}

		public LVPwmRectifierConnectionsForm ConnectionsForm 
		{ 
			get { return connectionsForm; }
		}
			
		public LVPwmRectifierControllerForm ControllerForm 
		{ 
			get { return controllerForm; }
		}

		// This is the form that contains the schematic diagram
		public LVPwmRectifierDiagramPanel DiagramPanel
		{
			get { return diagramPanel; }
		}

		// Methodes.
		public void releaseParent()
		{
			// Sets the owner handle back to zero, undoing the SetWindowLong call made in the
			// constructor.
			Win32.SetWindowLong( this.Handle, Win32.GWW_HWNDPARENT, IntPtr.Zero );
		}
		
		/// <summary>
		/// Clears the list and adds one header record for each visible meter and setting.
		/// GetTableData uses the same checks in the same order, so the n-th entries of both lists
		/// describe the same quantity as long as visibility does not change between the two calls.
		/// </summary>
		public void GetTableSetting(ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			LVRecordSetting data;

			setting.Clear();
			instrument	= LVPwmRectifier.GetApp().GetType().Name;
			instrumentName = Strings.LKEY_120;
			
			// Meter headers combine the name and the description with the meter's current unit;
			// setting headers below use fixed unit strings, and the gains have none.
			if (pwmRectifierGraphic.Meter1.Visible)
			{
				data = new LVRecordSetting(instrument, pwmRectifierGraphic.Meter1.MeterName + ": " + pwmRectifierGraphic.Meter1.Description, pwmRectifierGraphic.Meter1.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(data);
			}

			if (pwmRectifierGraphic.Meter2.Visible)
			{
				data = new LVRecordSetting(instrument, pwmRectifierGraphic.Meter2.MeterName + ": " + pwmRectifierGraphic.Meter2.Description, pwmRectifierGraphic.Meter2.Modes.CurrentUnits.CurrentSingleUnit, "");
				setting.Add(data);
			}

			if (settings["ActiveCurrentCommand"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ActiveCurrentCommand"].DisplayName, "A", "");
				setting.Add(data);
			}
			
			if (settings["ReactiveCurrentCommand"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ReactiveCurrentCommand"].DisplayName, "A", "");
				setting.Add(data);
			}
			
			if (settings["PhaseAjuster"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["PhaseAjuster"].DisplayName, "°", "");
				setting.Add(data);
			}
			
			if (settings["ActiveCurrentKp"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ActiveCurrentKp"].DisplayName, "", "");
				setting.Add(data);
			}
			
			if (settings["ActiveCurrentKi"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ActiveCurrentKi"].DisplayName, "", "");
				setting.Add(data);
			}
			
			if (settings["ReactiveCurrentKp"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ReactiveCurrentKp"].DisplayName, "", "");
				setting.Add(data);
			}
			
			if (settings["ReactiveCurrentKi"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ReactiveCurrentKi"].DisplayName, "", "");
				setting.Add(data);
			}
			
			if (settings["DCBusVoltage"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["DCBusVoltage"].DisplayName, "V", "");
				setting.Add(data);
			}
			
			if (settings["ControllerKp"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ControllerKp"].DisplayName, "", "");
				setting.Add(data);
			}
			
			if (settings["ControllerKi"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["ControllerKi"].DisplayName, "", "");
				setting.Add(data);
			}
			
			if (settings["DutyCycle"].Visible)
			{
				data = new LVRecordSetting(instrument, settings["DutyCycle"].DisplayName, "%", "");
				setting.Add(data);
			}
		}
		
		/// <summary>
		/// Clears the list and adds one value record for each visible item, following
		/// GetTableSetting's order exactly; AddRecord converts each value text to a float.
		/// </summary>
		public void GetTableData(ref ArrayList data)
		{
			string						instrument = LVPwmRectifier.GetApp().GetType().Name;

			data.Clear();

			if (pwmRectifierGraphic.Meter1.Visible)
			{
				Meter meter1 = pwmRectifierGraphic.Meter1;
				string precision = meter1.Precision;
				// The value is formatted with the meter's Precision string and parsed back in
				// AddRecord, so the recorded number is rounded to what is displayed; with
				// Precision "F2", 12.3456 becomes "12.35" and then 12.35f.
				AddRecord(ref data, meter1.MeterName + ": " + meter1.Description, meter1.Value.ToString(precision));
			}

			if (pwmRectifierGraphic.Meter2.Visible)
			{
				Meter meter2 = pwmRectifierGraphic.Meter2;
				string precision = meter2.Precision;
				AddRecord(ref data, meter2.MeterName + ": " + meter2.Description, meter2.Value.ToString(precision));
			}
			
			if (settings["ActiveCurrentCommand"].Visible)
			{
				// Setting values go through ToString; any text that Convert.ToSingle cannot parse
				// is recorded as 0 by AddRecord.
				AddRecord(ref data, settings["ActiveCurrentCommand"].DisplayName, settings["ActiveCurrentCommand"].Value.ToString());
			}
			
			if (settings["ReactiveCurrentCommand"].Visible)
			{
				AddRecord(ref data, settings["ReactiveCurrentCommand"].DisplayName, settings["ReactiveCurrentCommand"].Value.ToString());
			}
			
			if (settings["PhaseAjuster"].Visible)
			{
				AddRecord(ref data, settings["PhaseAjuster"].DisplayName, settings["PhaseAjuster"].Value.ToString());
			}
			
			if (settings["ActiveCurrentKp"].Visible)
			{
				AddRecord(ref data, settings["ActiveCurrentKp"].DisplayName, settings["ActiveCurrentKp"].Value.ToString());
			}
			
			if (settings["ActiveCurrentKi"].Visible)
			{
				AddRecord(ref data, settings["ActiveCurrentKi"].DisplayName, settings["ActiveCurrentKi"].Value.ToString());
			}
			
			if (settings["ReactiveCurrentKp"].Visible)
			{
				AddRecord(ref data, settings["ReactiveCurrentKp"].DisplayName, settings["ReactiveCurrentKp"].Value.ToString());
			}
			
			if (settings["ReactiveCurrentKi"].Visible)
			{
				AddRecord(ref data, settings["ReactiveCurrentKi"].DisplayName, settings["ReactiveCurrentKi"].Value.ToString());
			}
			
			if (settings["DCBusVoltage"].Visible)
			{
				AddRecord(ref data, settings["DCBusVoltage"].DisplayName, settings["DCBusVoltage"].Value.ToString());
			}
			
			if (settings["ControllerKp"].Visible)
			{
				AddRecord(ref data, settings["ControllerKp"].DisplayName, settings["ControllerKp"].Value.ToString());
			}
			
			if (settings["ControllerKi"].Visible)
			{
				AddRecord(ref data, settings["ControllerKi"].DisplayName, settings["ControllerKi"].Value.ToString());
			}
			
			if (settings["DutyCycle"].Visible)
			{
				AddRecord(ref data, settings["DutyCycle"].DisplayName, settings["DutyCycle"].Value.ToString());
			}
		}

		public void UpdateData(float[] data)
		{
			pwmRectifierGraphic.SetMeterData(data);
		}

		public void OnMeterToolbarButton(string id)
		{
			// Toolbar buttons use the same command IDs as the menu, so both go through
			// ProcessCommand.
			ProcessCommand(id);
		}

		public void StopPWMRectifier()
		{
			// Assigning the value fires OnSettingsChanged, but only Started acts there, so
			// continuous refresh keeps running.
			this.SettingsPwmRectifier["StartStop"].Value = StartStopStatus.Stopped;
		}
		public void ReconnectPWMRectifier()
		{
			// FctChanged is set before StartStop changes, so it is already true when the Stopped
			// change is handled.
			this.SettingsPwmRectifier.FctChanged = true;
			this.SettingsPwmRectifier["StartStop"].Value = StartStopStatus.Stopped;
		}

		public void AvailablePackages(int[] packages9063, int packages8960)
		{
			// Only the 9063 package list is forwarded to the settings.
			this.SettingsPwmRectifier.SetPackages(packages9063);
		}

		public void RaiseError(LVEmsGlobal.ErrorType error)
		{
		}

		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			// Reaches the settings through the application's MainForm and not through this
			// instance's field.
			LVPwmRectifierModuleForm mainForm = (LVPwmRectifierModuleForm)LVPwmRectifier.GetApp().MainForm;
			LVPwmRectifierSettings	moduleSettings = mainForm.SettingsPwmRectifier;

			moduleSettings.SetACNetwork(network);
			// diagramPanel and connectionsForm are created in OnLoad, so this method fails with a
			// null reference if it is called earlier.
			diagramPanel.SetACNetwork(network);
			connectionsForm.SetACNetwork(network);

			this.Refresh();
		}

		public void SetModule9063Index(int index)
		{
			LVPwmRectifierModuleForm mainForm = (LVPwmRectifierModuleForm)LVPwmRectifier.GetApp().MainForm;
			LVPwmRectifierSettings	moduleSettings = mainForm.SettingsPwmRectifier;
			LVModule				module = LVPwmRectifier.GetApp().Module;
			IFactory				factory = module.AcqFactory;

			// Fetches the controller at the new index only to read its serial number; moduleEms is
			// not reassigned here.
			IEmsDaiController moduleController = (IEmsDaiController)(factory.GetMultiInstanceOf(typeof(IEmsDaiController), index));
			module9063Index = index;
			serialNumber		= moduleController.GetModuleSerialNumber();

			toolStripStatusLabelSerialNumber.Text = Strings.SerialNumberPrefix + serialNumber;
			// Shows Connected right away, before any SetConnectionState notification arrives.
			toolStripStatusLabelConnectState.Text = Strings.StateConnected;
			toolStripStatusLabelConnectState.ForeColor = Color.Black;

			// The settings receive the stored index after the status strip is updated.
			moduleSettings.SetModule9063Index(module9063Index);
		}

		// Permet de connaitre le mode de fonctionnement des driver des transistors suivant le numero de serie
		public void SetConnectionState(string sn, LVEmsGlobal.ConnectionState state)
		{
			if (this.InvokeRequired)
			{
				// Re-enters this method on the UI thread through Invoke, then returns so the body
				// does not also run on the calling thread.
				SetConnectionStateThreadSafe stsDelegate = new SetConnectionStateThreadSafe(SetConnectionState);
				this.Invoke(stsDelegate, sn, state);
				return;
			}

			// Notifications for any other serial number are dropped and leave both the state and
			// the label unchanged.
			if (this.serialNumber == sn)
			{
				connectionState = state;
				if (state == LVEmsGlobal.ConnectionState.Connected)
				{
					toolStripStatusLabelConnectState.Text = Strings.StateConnected;
					toolStripStatusLabelConnectState.ForeColor = Color.Black;
				}
				else
				{
					toolStripStatusLabelConnectState.Text = Strings.StateUnconnected;
					toolStripStatusLabelConnectState.ForeColor = Color.Red;
				}
			}
		}

		public LVEmsGlobal.ConnectionState GetConnectionState()
		{
			if (this.InvokeRequired)
			{
				// Invoke returns an object, so the result of the UI-thread call is cast back to
				// ConnectionState.
				LVEmsGlobal.ConnectionState state = (LVEmsGlobal.ConnectionState)base.Invoke(new GetConnectionStateThreadSafe(GetConnectionState));
				return (state);
			}
			else
			{
				return connectionState;
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			// Both cases read the current value from settings and not from args.
			switch (args.Setting.Name)
			{
				case "PwmRectifierType":
					// Chopper and AdjustableDC enable both refresh menu items and start continuous
					// refresh; every other type disables them and stops it.
					if ((LVEmsPwmRectifier.FunctionType)settings["PwmRectifierType"].Value == LVEmsPwmRectifier.FunctionType.Chopper 
						|| (LVEmsPwmRectifier.FunctionType)settings["PwmRectifierType"].Value == LVEmsPwmRectifier.FunctionType.AdjustableDC )
					{
						viewRefreshMenu.Enabled				= true;
						viewContinuousRefreshMenu.Enabled	= true;
						StartContinuousRefresh();
					}
					else
					{
						viewRefreshMenu.Enabled				= false;
						viewContinuousRefreshMenu.Enabled	= false;
						StopContinuousRefresh();
					}
					break;

				case "StartStop":
					// Started turns continuous refresh on whatever the function type is; Stopped
					// does nothing here.
					if ((RaltaLia.Settings.StartStopStatus)settings["StartStop"].Value == RaltaLia.Settings.StartStopStatus.Started)
						StartContinuousRefresh();
					break;
			}
		}

		protected override void Initialize()
		{
			settingsPanel		= new LVPwmRectifierSettingsPanel();
			// Needs moduleEms, which only OnLoad assigns before it calls this method.
			settingsPanel.SetSerialNumber(moduleEms.GetModuleSerialNumber());
			settingsPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop | WeifenLuo.WinFormsUI.Docking.DockAreas.Float;
			settingsPanel.InitGrid(settings);
			settingsPanel.Show(this.dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
			this.dockPanel.DockRightPortion = 455;
			
			// Focus sur le pannel pour capture des evenements.
			this.pwmRectifierGraphic.Activate();

			// Configuration initiale, fonction et mode activés.
			this.SettingsPwmRectifier["PwmRectifierType"].Value = LVEmsPwmRectifier.FunctionType.Chopper;
			// Setting Chopper above fires OnSettingsChanged, so continuous refresh is already
			// running when every setting is written.
			this.SettingsPwmRectifier.WriteAllSettings();
		}

		protected override void OnMenuItemClick(object sender, System.EventArgs e)
		{
			// Menu events carry the ID assigned by idProvider in InitializeComponent, and
			// ProcessCommand switches on that ID.
			string id = ((LVModuleMenuEventArgs)e).Id;
			ProcessCommand(id);
		}

		protected override void OnMenuPopUp(object sender, System.EventArgs e)
		{
			string id = ((LVModuleMenuEventArgs)e).Id;
			switch(id)
			{
				case "View":
					// Updates the Settings check mark when the View menu opens, so it reflects
					// panels the user closed or hid through docking.
					settingsMenu.Checked = !this.PwmRectifierSettingsPanel.IsHidden;
					break;
			}
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			LVModule				module	= LVPwmRectifier.GetApp().Module;
			IFactory				factory = module.AcqFactory;

			// Uses module9063Index as it stands when Load fires, which is 0 if SetModule9063Index
			// has not run yet.
			moduleEms = (IEmsDaiController)(factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index));
			diagramPanel = new LVPwmRectifierDiagramPanel();
			diagramPanel.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
			diagramPanel.Show(this.dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
			// Opens the rectifier before Initialize, which writes every setting to it.
			moduleEms.OpenPwmRectifier();

			Initialize();
			// These forms are only created here; their getters return null before Load.
			connectionsForm = new LVPwmRectifierConnectionsForm();
			controllerForm = new LVPwmRectifierControllerForm();
		}

		private void AddRecord(ref ArrayList data, string text, string obj)
		{
			string instrument		= LVPwmRectifier.GetApp().GetType().Name;
			float val;
			// Convert.ToSingle uses the current culture; any failure leaves 0, so "abc" is
			// recorded as 0.
			try { val=Convert.ToSingle(obj); } catch { val=0; }		

			LVRecordData record = new LVRecordData(instrument, text, val);
			data.Add(record);
		}

		private void OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			LVPwmRectifierModuleForm	mainForm	= (LVPwmRectifierModuleForm)LVPwmRectifier.GetApp().MainForm;
			LVPwmRectifierSettings		moduleSettings = mainForm.SettingsPwmRectifier;

			LVModule					module		= LVPwmRectifier.GetApp().Module;
			IFactory					factory		= module.AcqFactory;

			// Fetches the controller again by the current index, so the rectifier closed is the
			// one at module9063Index at closing time.
			moduleEms = (IEmsDaiController)(factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index));

			IntPtr						hParent		= LVPwmRectifier.GetApp().GetWndParent();
			// Gives activation and focus to the parent window before this one closes.
			Win32.SetActiveWindow(hParent.ToInt32());
			Win32.SetFocus(LVPwmRectifier.GetApp().GetWndParent().ToInt32());

			// The timer is stopped first so periodic Refresh writes end before the Stopped state,
			// the last full write and ClosePwmRectifier.
			StopContinuousRefresh();
			moduleSettings["StartStop"].Value = StartStopStatus.Stopped;
			moduleSettings.WriteAllSettings();
			moduleEms.ClosePwmRectifier();
		}

		private void OnRefreshTick(object sender, System.EventArgs e)
		{
			// Runs on a thread-pool thread; each tick writes only the "Refresh" setting.
			settings.WriteSetting("Refresh");
		}

		private void ProcessCommand(string id)
		{
			switch ( id )
			{
				case "File.Close":
					this.Close();
					break;

				case "View.Settings":
					ShowPwmRectifierSettingsPanel();
					break;

				case "View.ZoomIn":
					diagramPanel.ZoomIn();
					break;
				case "View.ZoomOut":
					diagramPanel.ZoomOut();
					break;

				case "View.Refresh":
					// A manual refresh turns continuous mode off before doing one Refresh write.
					StopContinuousRefresh();
					settings.WriteSetting("Refresh");
					break;
				
				case "View.ContinuousRefresh":
					// The menu check serves as the on/off flag; Start and Stop keep it and the
					// toolbar button in step.
					if (viewContinuousRefreshMenu.Checked)
						StopContinuousRefresh();
					else
						StartContinuousRefresh();
					break;
				
				case "Help.Contents":
					MessageBox.Show(Strings.LKEY_131, Strings.LKEY_130, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
					
				default:
					// Unknown IDs are only traced and cause no other action.
					Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
					break;
			}
		}

		private void ShowPwmRectifierSettingsPanel()
		{
			// The check mark, set by OnMenuPopUp, decides the action: checked hides the panel and
			// unchecked shows it.
			if (!settingsMenu.Checked)
			{
				if (settingsPanel == null)
				{
					settingsPanel = new LVPwmRectifierSettingsPanel();
				}
				else
				{
					settingsPanel.Show();
				}
			}
			else
			{
				settingsPanel.Hide();
			}
		}

		private void StartContinuousRefresh()
		{
			viewContinuousRefreshMenu.Checked		= true;
			pwmRectifierGraphic.ContRefreshButton.Checked	= true;
			timerRefresh.Start();
		}

		private void StopContinuousRefresh()
		{
			// Stops the timer before clearing the menu check and button, the reverse of the start
			// order.
			timerRefresh.Stop();
			viewContinuousRefreshMenu.Checked		= false;
			pwmRectifierGraphic.ContRefreshButton.Checked	= false;
		}

		private void LVPwmRectifierModuleForm_Activated(object sender, System.EventArgs e)
		{
			// On activation the window is taken out of the topmost band.
			Win32.SetWindowPos((uint)this.Handle, HWND_NOTOPMOST, 
				50, 50, 0, 0, 
				SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW );
		}

		private void LVPwmRectifierModuleForm_Deactivate(object sender, System.EventArgs e)
		{
			// Making the window topmost and then non-topmost moves it above the other normal
			// windows without keeping it topmost.
			Win32.SetWindowPos((uint)this.Handle, HWND_TOPMOST, 
				50, 50, 0, 0, 
				SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW );

			Win32.SetWindowPos((uint)this.Handle, HWND_NOTOPMOST, 
				50, 50, 0, 0, 
				SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW );
		}
		
		#region INITIALIZE_MODULE_COMPONENTS
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin2 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient4 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient8 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient9 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient5 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient10 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient11 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient12 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient6 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient13 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient14 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVPwmRectifierModuleForm));
            this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
            this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.fileCloseMenu = new System.Windows.Forms.MenuItem();
            this.viewMenu = new System.Windows.Forms.MenuItem();
            this.fileMenu = new System.Windows.Forms.MenuItem();
            this.settingsMenu = new System.Windows.Forms.MenuItem();
            this.contentsMenu = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuZoomIn = new System.Windows.Forms.MenuItem();
            this.menuZoomOut = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.viewRefreshMenu = new System.Windows.Forms.MenuItem();
            this.viewContinuousRefreshMenu = new System.Windows.Forms.MenuItem();
            this.helpMenu = new System.Windows.Forms.MenuItem();
            this.staticPropertyProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.dockPanelMeters = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolStripStatusLabelConnectState = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.IdProvider = this.idProvider;
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenu,
            this.viewMenu,
            this.helpMenu});
            // 
            // fileCloseMenu
            // 
            this.idProvider.SetId(this.fileCloseMenu, "File.Close");
            this.fileCloseMenu.Index = 0;
            this.fileCloseMenu.Text = "&Close";
            this.staticPropertyProvider.SetTranslationID(this.fileCloseMenu, "LKEY_111");
            // 
            // settingsMenu
            // 
            this.settingsMenu.Checked = true;
            this.idProvider.SetId(this.settingsMenu, "View.Settings");
            this.settingsMenu.Index = 0;
            this.settingsMenu.Text = "&Settings";
            this.staticPropertyProvider.SetTranslationID(this.settingsMenu, "LKEY_113");
            // 
            // contentsMenu
            // 
            this.idProvider.SetId(this.contentsMenu, "Help.Contents");
            this.contentsMenu.Index = 0;
            this.contentsMenu.Text = "&Contents and Index...";
            this.staticPropertyProvider.SetTranslationID(this.contentsMenu, "LKEY_115");
            // 
            // viewMenu
            // 
            this.idProvider.SetId(viewMenu, "View");
            this.viewMenu.Index = 1;
            this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.settingsMenu,
            this.menuItem3,
            this.menuZoomIn,
            this.menuZoomOut,
            this.menuItem4,
            this.viewRefreshMenu,
            this.viewContinuousRefreshMenu});
            this.viewMenu.Text = "&View";
            this.staticPropertyProvider.SetTranslationID(this.viewMenu, "LKEY_112");
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // menuZoomIn
            // 
            this.idProvider.SetId(this.menuZoomIn, "View.ZoomIn");
            this.menuZoomIn.Index = 2;
            this.menuZoomIn.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
            this.menuZoomIn.Text = "Zoom-In";
            this.staticPropertyProvider.SetTranslationID(this.menuZoomIn, "MenuZoomIn");
            // 
            // menuZoomOut
            // 
            this.idProvider.SetId(this.menuZoomOut, "View.ZoomOut");
            this.menuZoomOut.Index = 3;
            this.menuZoomOut.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.menuZoomOut.Text = "Zoom-Out";
            this.staticPropertyProvider.SetTranslationID(this.menuZoomOut, "MenuZoomOut");
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.Text = "-";
            // 
            // viewRefreshMenu
            // 
            this.idProvider.SetId(this.viewRefreshMenu, "View.Refresh");
            this.viewRefreshMenu.Index = 5;
            this.viewRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.viewRefreshMenu.Text = "&Refresh";
            this.staticPropertyProvider.SetTranslationID(this.viewRefreshMenu, "MenuRefresh");
            // 
            // viewContinuousRefreshMenu
            // 
            this.idProvider.SetId(this.viewContinuousRefreshMenu, "View.ContinuousRefresh");
            this.viewContinuousRefreshMenu.Index = 6;
            this.viewContinuousRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.viewContinuousRefreshMenu.Text = "&Continuous Refresh";
            this.staticPropertyProvider.SetTranslationID(this.viewContinuousRefreshMenu, "MenuContinuousRefresh");
            // 
            // fileMenu
            // 
            this.fileMenu.Index = 0;
            this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileCloseMenu});
            this.fileMenu.Text = "&File";
            this.staticPropertyProvider.SetTranslationID(this.fileMenu, "LKEY_110");
            // 
            // helpMenu
            // 
            this.helpMenu.Index = 2;
            this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contentsMenu});
            this.helpMenu.Text = "&Help";
            this.staticPropertyProvider.SetTranslationID(this.helpMenu, "LKEY_114");
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelSerialNumber,
            this.toolStripStatusLabelConnectState});
            this.statusStrip.Location = new System.Drawing.Point(0, 542);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(854, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabelSerialNumber
            // 
            this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
            this.toolStripStatusLabelSerialNumber.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabelSerialNumber.Text = "toolStripStatusLabel1";
            // 
            // dockPanelMeters
            // 
            this.dockPanelMeters.ActiveAutoHideContent = null;
            this.dockPanelMeters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dockPanelMeters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockPanelMeters.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanelMeters.DockTabStatusDocument = false;
            this.dockPanelMeters.DockTabStatusToolWindow = false;
            this.dockPanelMeters.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanelMeters.Location = new System.Drawing.Point(0, 352);
            this.dockPanelMeters.Name = "dockPanelMeters";
            this.dockPanelMeters.Size = new System.Drawing.Size(854, 190);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanelMeters.Skin = dockPanelSkin1;
            this.dockPanelMeters.TabIndex = 3;
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(854, 352);
            dockPanelGradient4.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient4.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin2.DockStripGradient = dockPanelGradient4;
            tabGradient8.EndColor = System.Drawing.SystemColors.Control;
            tabGradient8.StartColor = System.Drawing.SystemColors.Control;
            tabGradient8.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin2.TabGradient = tabGradient8;
            dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin2;
            tabGradient9.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient9.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient9.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient2.ActiveTabGradient = tabGradient9;
            dockPanelGradient5.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient5.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient2.DockStripGradient = dockPanelGradient5;
            tabGradient10.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient10.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient10.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient2.InactiveTabGradient = tabGradient10;
            dockPaneStripSkin2.DocumentGradient = dockPaneStripGradient2;
            tabGradient11.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient11.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient11.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient11.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient2.ActiveCaptionGradient = tabGradient11;
            tabGradient12.EndColor = System.Drawing.SystemColors.Control;
            tabGradient12.StartColor = System.Drawing.SystemColors.Control;
            tabGradient12.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient2.ActiveTabGradient = tabGradient12;
            dockPanelGradient6.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient6.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient2.DockStripGradient = dockPanelGradient6;
            tabGradient13.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient13.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient13.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient13.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient2.InactiveCaptionGradient = tabGradient13;
            tabGradient14.EndColor = System.Drawing.Color.Transparent;
            tabGradient14.StartColor = System.Drawing.Color.Transparent;
            tabGradient14.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient2.InactiveTabGradient = tabGradient14;
            dockPaneStripSkin2.ToolWindowGradient = dockPaneStripToolWindowGradient2;
            dockPanelSkin2.DockPaneStripSkin = dockPaneStripSkin2;
            this.dockPanel.Skin = dockPanelSkin2;
            this.dockPanel.TabIndex = 4;
            // 
            // toolStripStatusLabelConnectState
            // 
            this.toolStripStatusLabelConnectState.Name = "toolStripStatusLabelConnectState";
            this.toolStripStatusLabelConnectState.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabelConnectState.Text = "toolStripStatusLabel1";
            // 
            // LVPwmRectifierModuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 564);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.dockPanelMeters);
            this.Controls.Add(this.statusStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(16, 415);
            this.Name = "LVPwmRectifierModuleForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Three-Phase PWM Rectifier/Inverter";
            this.staticPropertyProvider.SetTranslationID(this, "LKEY_120");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Used with Invoke so GetConnectionState can run on the UI thread and return its result.
		/// </summary>
		public delegate LVEmsGlobal.ConnectionState GetConnectionStateThreadSafe();
		public delegate void SetConnectionStateThreadSafe(string sn, LVEmsGlobal.ConnectionState state);
	}
}
