using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEmsAcq;
using RaltaLia.Settings;
using Xunit;

[assembly: AssemblyFixture(typeof(Instrument))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The instrument as the host runs it: the acquisition server, then the instrument for DAI 0
// with its window on its own thread, the host setting the ranges that it asks for.
public sealed class Instrument : IDisposable
{
	public const int DaiIndex = 0;
	public readonly LVDacEmsAcqServer Server;
	public readonly LVEmsDai Dai;
	public LVPwmRectifier App;
	public LVPwmRectifierModuleForm Form;
	public int RangeRequests;
	private readonly Thread ui;

	public Instrument()
	{
		int port = FreePort();
		Server = LVDacEmsAcqServer.Start(port);
		Dai = Server.GetDai(DaiIndex);
		LVApp.RangeUpdateNeeded += delegate(LVApp app, LVEmsGlobal.RangeSelection selection)
		{
			Interlocked.Increment(ref RangeRequests);
			Dai.SetInputRanges(selection);
		};
		ManualResetEvent ready = new ManualResetEvent(false);
		ui = new Thread(delegate()
		{
			App = new LVPwmRectifier(IntPtr.Zero, DaiIndex, port);
			Form = (LVPwmRectifierModuleForm)App.MainForm;
			ready.Set();
			Application.Run(Form);
		});
		ui.SetApartmentState(ApartmentState.STA);
		ui.IsBackground = true;
		ui.Start();
		ready.WaitOne();
		Do(delegate { });
	}

	public LVPwmRectifierSettings Settings => Form.SettingsPwmRectifier;

	public void Do(Action action) => Form.Invoke(action);

	public T Get<T>(Func<T> function) => (T)Form.Invoke(function);

	// Selects a function as a user does in the grid, once the DAI's packages allow it.
	public void Select(LVEmsPwmRectifier.FunctionType function)
	{
		object[] allowed = Settings["PwmRectifierType"].AllowedEnumValues;
		if (allowed == null || allowed.Length == 0)
		{
			if (Array.IndexOf(Dai.GetPackages(), Module9063Packages.PWMRectifierPackage) < 0)
				Dai.AddPackage(Module9063Packages.PWMRectifierPackage);
			Do(() => Form.AvailablePackages(Dai.GetPackages(), 0));
		}
		Set("PwmRectifierType", function);
	}

	// Sets a value as the settings grid does.
	public void Set(string name, object value) => Do(() => Grid(name).SetValue(Settings, value));

	// A row of the settings grid.
	public PropertyDescriptor Grid(string name) => Get(() => TypeDescriptor.GetProperties(Settings)[name]);

	// An event as the mouse or the keyboard gives it.
	public static void Raise(object target, string method, EventArgs e) => target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });

	public static void Click(Control control) => Raise(control, "OnClick", EventArgs.Empty);

	// Answers a message box with its default button, pressing again until it has gone.
	public static void Answer(string window) => Assert.True(WaitUntil(() =>
	{
		Xdotool("key --window " + window + " Return");
		Thread.Sleep(300);
		return Array.IndexOf(Xdotool("search --onlyvisible --maxdepth 1 --name ."), window) < 0;
	}, 10000));

	public static string[] Xdotool(string arguments)
	{
		using Process process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
	}

	// Waits until the instrument may start, as the range check allows it.
	public void WaitStartable() => Assert.True(WaitUntil(() => Get(() => Form.PwmRectifierGraphicPanel.ButtonStartStop.Enabled), 10000));

	public static bool WaitUntil(Func<bool> condition, int milliseconds = 5000)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			if (watch.ElapsedMilliseconds > milliseconds)
				return false;
			Thread.Sleep(20);
		}
		return true;
	}

	public static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	// Ends as the host does: closes the window, then disposes the module.
	public void Dispose()
	{
		Do(() => Form.Close());
		ui.Join(10000);
		App.Module.Dispose();
	}
}
