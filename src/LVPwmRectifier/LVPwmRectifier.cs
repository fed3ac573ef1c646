using System;

namespace RaltaLia.Instruments.LVPwmRectifier
{
	/// <summary>
	/// The instrument's start class, created by the host for one DAI module.
	/// </summary>
	public class LVPwmRectifier : LVApp
	{
		/// <summary>
		/// Creates the module and its form, hands them the DAI module index, shows the form
		/// and starts the acquisition.
		/// </summary>
		/// <param name="hParent">The host's window</param>
		/// <param name="module9063Index">Index of the DAI module</param>
		/// <param name="acqPort">Port of the acquisition server</param>
		public LVPwmRectifier(IntPtr hParent, int module9063Index, int acqPort)
		{
			LVPwmRectifierModule module = new LVPwmRectifierModule(hParent, null, acqPort);

			mParentWindow = hParent;
			Module = module;
			module.Initialize();
			MainForm = module.ModuleForm;

			module.SetModule9063Index(module9063Index);
			((LVPwmRectifierModuleForm)MainForm).SetModule9063Index(module9063Index);

			MainForm.Show();
			module.StartThreads();
		}
	}
}
