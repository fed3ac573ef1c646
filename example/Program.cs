// The host's part: starts the acquisition-server stand-in on a loopback port, creates the
// instrument for DAI module 0 and runs its window. Usage: LVPwmRectifierExample.exe [port]
using System;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEmsAcq;

namespace LVPwmRectifierExample
{
	internal static class Program
	{
		private const int DefaultPort = 8090;
		private const int Module9063Index = 0;

		[STAThread]
		private static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
			LVEmsDai dai = LVDacEmsAcqServer.Start(port).GetDai(Module9063Index);

			// The host sets the input ranges that the instrument asks for.
			LVApp.RangeUpdateNeeded += delegate(LVApp app, LVEmsGlobal.RangeSelection selection) { dai.SetInputRanges(selection); };

			LVPwmRectifier instrument = new LVPwmRectifier(IntPtr.Zero, Module9063Index, port);
			LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)instrument.MainForm;
			form.AvailablePackages(dai.GetPackages(), 0);

			Application.Run(form);
			instrument.Module.Dispose();
		}
	}
}
