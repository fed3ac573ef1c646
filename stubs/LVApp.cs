// Stand-in for the host framework's LVApp (RaltaLia): the registry of the running instrument
// apps and what every instrument shares. Requests meant for the host are passed on as events.
using System;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;

namespace RaltaLia
{
	public delegate void RangeUpdateHandler(LVApp app, LVEmsGlobal.RangeSelection selection);

	public class LVApp
	{
		private static readonly ArrayList apps = new ArrayList();

		protected IntPtr mParentWindow;

		// What the host listens to.
		public static event RangeUpdateHandler RangeUpdateNeeded;
		public static event EventHandler SettingsForDataTableChanged;

		protected LVApp()
		{
			lock (apps)
				apps.Add(this);
		}

		public Form MainForm { get; protected set; }

		public LVModule Module { get; protected set; }

		public IFactory AcqFactory
		{
			get { return Module.AcqFactory; }
		}

		public static LVApp GetApp()
		{
			lock (apps)
				return apps.Count == 0 ? null : (LVApp)apps[apps.Count - 1];
		}

		public static LVApp GetApp(Type type)
		{
			lock (apps)
				for (int i = apps.Count - 1; i >= 0; i--)
					if (type.IsInstanceOfType(apps[i]))
						return (LVApp)apps[i];
			return null;
		}

		public IntPtr GetWndParent()
		{
			return mParentWindow;
		}

		public void SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection selection)
		{
			RangeUpdateHandler handler = RangeUpdateNeeded;
			if (handler != null)
				handler(this, selection);
		}

		public void SendSettingsForDataTableChanged()
		{
			EventHandler handler = SettingsForDataTableChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
