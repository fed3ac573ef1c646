/*
 * Shows the front-panel picture that matches the PWM rectifier function chosen in the instrument's
 * settings. The constructor takes those settings from the main form of the most recently
 * registered app, so that form must already exist. It then follows the PwmRectifierType setting
 * and picks the picture again on each change, on each translation and whenever the AC network is
 * set. A close by the user only hides the form.
 */
using System;
using System.Windows.Forms;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVPwmRectifier
{
	/// <summary>
	/// Shows the front panel of the selected function.
	/// </summary>
	public class LVPwmRectifierConnectionsForm : LVForm
	{
		#region Private fields
		private LVPwmRectifierSettings settings;
		private LVSmoothImage pictureFacade;
		private LVEmsGlobal.ACNetwork acNetwork;
		#endregion

		#region Constructors
		public LVPwmRectifierConnectionsForm()
		{
			// Must run before the picture is chosen below, since it creates pictureFacade.
			InitializeComponent();

			// Get settings
			settings = ((LVPwmRectifierModuleForm)(LVPwmRectifier.GetApp().MainForm)).SettingsPwmRectifier;
			settings["PwmRectifierType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			SelectImageFromPwmRectifierType();
		}
		#endregion

		/// <summary>
		/// Sets the AC network of the front panel. Each function has one front panel picture,
		/// the same for both networks, so only the function selects it.
		/// </summary>
		/// <param name="network">AC network</param>
		public void SetACNetwork(LVEmsGlobal.ACNetwork network)
		{
			acNetwork = network;
			SelectImageFromPwmRectifierType();
		}

		public override void OnTranslate(object paramSender, EventArgs paramEvent)
		{
			LVThreadSafe.SetText(this, Strings.FormConnections);
			SelectImageFromPwmRectifierType();

			base.OnTranslate(paramSender, paramEvent);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Hide instead of closing, unless the application or the system is ending
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// Cancelling keeps the form and its handler on the setting alive, so the form can
				// be shown again.
				e.Cancel = true;
				base.Hide();
			}
		}

		private void OnSettingsChanged(object obj, SettingEventArgs args)
		{
			switch (args.Setting.Name)
			{
				case "PwmRectifierType":
					SelectImageFromPwmRectifierType();
					break;
			}
		}

		private void SelectImageFromPwmRectifierType()
		{
			// The setting's value must box a FunctionType or this cast throws. Only AdjustableDC
			// and Chopper have a picture, and any other value leaves the current image in place.
			switch ((LVEmsPwmRectifier.FunctionType)settings["PwmRectifierType"].Value)
			{
				case LVEmsPwmRectifier.FunctionType.AdjustableDC:
					pictureFacade.Image = Images.Three_Phase_PWM_Rectifier_Inverter_Facade;
					break;

				case LVEmsPwmRectifier.FunctionType.Chopper:
					pictureFacade.Image = Images.PWM_Rectifier_Inverter_With_Buck_Boost_Facade;
					break;
			}
		}

		#region Windows Forms Designer generated code

		private void InitializeComponent()
		{
			this.pictureFacade = new LVSmoothImage();
			this.SuspendLayout();
			// 
			// pictureFacade
			// 
			this.pictureFacade.BackColor = System.Drawing.SystemColors.Window;
			this.pictureFacade.Dock = DockStyle.Fill;
			this.pictureFacade.Name = "pictureFacade";
			this.pictureFacade.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureFacade.TabStop = false;
			// 
			// LVPwmRectifierConnectionsForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 400);
			this.Controls.Add(this.pictureFacade);
			this.Name = "LVPwmRectifierConnectionsForm";
			mHelpProvider.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
