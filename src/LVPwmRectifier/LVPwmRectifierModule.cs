/*
 * Hosts the PWM rectifier's window and feeds it acquisition data. Initialize creates the module
 * form. StartThreads starts an acquisition client that is given InitializeData to build its data
 * provider and UpdateData to receive batches. UpdateData hands the first channel's samples to the
 * form. GetSettings and SetSettings delegate to LVPwmRectifierHelper, and Dispose stops the
 * acquisition thread if one was started.
 */
using System;
using RaltaLia.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.Acq;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace RaltaLia.Instruments.LVPwmRectifier
{
	public class LVPwmRectifierModule : LVModule, IInitializable
	{
		#region Attributes
		protected LVPwmRectifierModuleForm moduleForm;
		protected IntPtr  mParentWindow;
		/// <summary>
		/// Stays -1 until SetModule9063Index is called; InitializeData passes it to the factory and
		/// the data provider, so it must be set before the client asks for its provider.
		/// </summary>
		private int module9063Index = -1;

		private IAcqClient acqClient;
		private LVPwmRectifierData pwmRectifierData;
		
		#endregion

		#region constructor
		public LVPwmRectifierModule(IntPtr hParent, LVPwmRectifierSettings settings, int port)
		{
			mParentWindow = hParent;
			// Activator.GetObject only builds a .NET Remoting proxy for the IFactory at that TCP
			// port on this machine; no connection is made until a method is called on it.
			mAcqFactory = (IFactory) Activator.GetObject(
				typeof(IFactory),
				"tcp://localhost:" + port + "/LVDacEmsAcq.rem");

		}

		#endregion

		#region Dispose

		public override void Dispose()
		{
			if (acqClient != null)
				((LVAcqClient)acqClient).StopThread();
			base.Dispose();
		}

		#endregion

		#region IInitializable Members

		public virtual int Initialize()
		{
			// moduleForm stays null until this runs, so SettingsPanel needs Initialize to have run
			// first.
			this.Controls.Add(moduleForm = new LVPwmRectifierModuleForm(mParentWindow));
			return 0;
		}

		public virtual void OnSettingsChanged(object sender, EventArgs args)
		{

		}

		#endregion

		public void GetSettings(ref LVPwmRectifierSerializable pwmRectifierSerialize, LVPwmRectifierSettings settings)
		{
			new LVPwmRectifierHelper(ref pwmRectifierSerialize, settings);
		}

		/// <summary>
		/// Off the UI thread the helper queues the restore with BeginInvoke, so the settings may
		/// not be updated yet when this returns.
		/// </summary>
		public void SetSettings(LVPwmRectifierSerializable pwmRectifierDeserialize, LVPwmRectifierSettings settings)
		{
			new LVPwmRectifierHelper(pwmRectifierDeserialize, settings);
		}

		public LVPwmRectifierSettingsPanel SettingsPanel
		{
			get
			{
				return moduleForm.PwmRectifierSettingsPanel;
			}
		}
		
		public override void StartInstrument(Type instrument)
		{
			
		}
		#region Threads
		public void StartThreads()
		{
			acqClient = new LVAcqClient(InitializeData, UpdateData);
			((LVAcqClient)acqClient).ResumeThread();
		}

		public void SetModule9063Index(int index)
		{
			module9063Index = index;
		}		
		#endregion

		#region InitializeAcq
		protected override void InitializeAcq()
		{
			//Not used here
		}
		#endregion

		#region InitializeData

		protected IAcqDataProvider InitializeData()
		{
			// The factory comes from the running LVPwmRectifier application object, not from the
			// mAcqFactory proxy set in the constructor.
			LVPwmRectifier app = (LVPwmRectifier)LVApp.GetApp(typeof(LVPwmRectifier));
			LVBasicAcqDataProvider retVal = null;
			IFactory acqFactory;
			acqFactory = app.AcqFactory;
			retVal = (LVBasicAcqDataProvider)acqFactory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);
			retVal.InitDataReception(typeof(LVPwmRectifierData), module9063Index, 1);
			return retVal;
		}

		#endregion

		#region UpdateData
		protected void UpdateData(LVAcqData[] aData)
		{
			// A null or empty batch is ignored; only the first element is read, and only channel 0
			// is passed on, as a float array.
			if ((aData == null) || (aData.Length == 0))
				return;

			pwmRectifierData = (LVPwmRectifierData)aData[0];
			ArrayList channels = pwmRectifierData.GetAllChannels();
			// Any error while casting or displaying the data is caught and traced, so it is not
			// thrown back to the acquisition client.
			try
			{
				((LVPwmRectifierModuleForm)ModuleForm).UpdateData((float[])channels[0]);
			}
			catch
			{
				Trace.Write("Erreur dans le refresh des données");                
			}
		}
		#endregion

		#region Channel and Knowninstrument

		protected override void InitRemotingRelationship(System.Type[] types, string knownInstrumentName, string channelUri)
		{

		}
		#endregion

		#region Events
		protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
		{
			
		}

		protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
		{
			
		}
		#endregion
	}


}
