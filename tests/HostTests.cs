using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RaltaLia;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using Xunit;
using Function = RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType;

public class HostTests(Instrument instrument)
{
	private LVPwmRectifierModuleForm Form => instrument.Form;
	private LVPwmRectifierSettings Settings => instrument.Settings;

	[Fact]
	public void The_data_table_lists_the_visible_meters_and_settings_and_a_function_change_tells_the_host()
	{
		instrument.Select(Function.Chopper);
		int changes = 0;
		EventHandler changed = delegate { changes++; };
		LVApp.SettingsForDataTableChanged += changed;
		instrument.Select(Function.AdjustableDC);
		LVApp.SettingsForDataTableChanged -= changed;
		Assert.Equal(1, changes);

		instrument.Set("ActiveCurrentCommand", 0.5f);
		instrument.Set("PhaseAjuster", 5);
		string instrumentType = null, instrumentName = null;
		ArrayList settings = new ArrayList(), data = new ArrayList();
		instrument.Do(() => Form.GetTableSetting(ref instrumentType, ref instrumentName, ref settings));
		instrument.Do(() => Form.GetTableData(ref data));

		Assert.Equal(("LVPwmRectifier", "Three-Phase PWM Rectifier/Inverter"), (instrumentType, instrumentName));
		Assert.Equal(new[] { "P1: DC Bus Voltage V", "Active Current (A) A", "Reactive Current (A) A", "Phase Adjuster (deg) °", "Active Current Kp ",
			"Active Current Ki ", "Reactive Current Kp ", "Reactive Current Ki " }, settings.Cast<LVRecordSetting>().Select(r => r.Name + " " + r.Unit));
		Assert.Equal(new[] { "P1: DC Bus Voltage", "Active Current (A)" }, data.Cast<LVRecordData>().Take(2).Select(r => r.Name));
		Assert.Equal(new[] { 0f, 0.5f, 0f, 5f, 0.3f, 4f, 0.3f, 4f }, data.Cast<LVRecordData>().Select(r => r.Value));
	}

	[Fact]
	public void Saved_settings_come_back_on_the_window_thread_stopped_and_reach_the_DAI()
	{
		instrument.Select(Function.Chopper);
		instrument.WaitStartable();
		instrument.Set("DutyCycle", 33f);
		instrument.Set("DCBusVoltage", 190f);
		instrument.Set("PhaseAjuster", 10);
		instrument.Set("StartStop", StartStopStatus.Started);
		LVPwmRectifierModule module = (LVPwmRectifierModule)instrument.App.Module;
		LVPwmRectifierSerializable saved = new LVPwmRectifierSerializable();
		module.GetSettings(ref saved, Settings);
		Assert.Equal(((int)Function.Chopper, 33f, 190f, 10, (int)StartStopStatus.Started), (saved.PwmRectifierType, saved.DutyCycle, saved.DCBusVoltage, saved.PhaseAjuster, saved.StartStop));
		Assert.Equal(instrument.Get(() => Form.Bounds), new Rectangle(saved.WindowLocation, saved.WindowSize));

		instrument.Select(Function.AdjustableDC);
		instrument.Do(() => Form.Location = new Point(saved.WindowLocation.X + 40, saved.WindowLocation.Y + 30));
		module.SetSettings(saved, Settings);

		Assert.True(Instrument.WaitUntil(() => instrument.Get(() => Form.Location == saved.WindowLocation)));
		Assert.Equal((Function.Chopper, 33f, 190f, 10, StartStopStatus.Stopped), (Settings["PwmRectifierType"].Value, Settings["DutyCycle"].Value,
			Settings["DCBusVoltage"].Value, Settings["PhaseAjuster"].Value, Settings["StartStop"].Value));
		Assert.Equal((Function.Chopper, 33f, 190f, 10, false), (instrument.Dai.Written["PwmRectifierType"], instrument.Dai.Written["DutyCycle"],
			instrument.Dai.Written["DCBusVoltage"], instrument.Dai.Written["PhaseAjuster"], instrument.Dai.Powered));
	}

	[Fact]
	public void The_connection_state_shows_for_the_DAI_s_own_serial_number_only()
	{
		ToolStripItem state = instrument.Get(() => Form.Controls.OfType<StatusStrip>().Single().Items[1]);
		Form.SetConnectionState("9063-00099", LVEmsGlobal.ConnectionState.Unconnected);
		Assert.Equal(("Connected", LVEmsGlobal.ConnectionState.Connected), (instrument.Get(() => state.Text), Form.GetConnectionState()));
		Form.SetConnectionState("9063-00010", LVEmsGlobal.ConnectionState.Unconnected);
		Assert.Equal(("Unconnected", Color.Red, LVEmsGlobal.ConnectionState.Unconnected), (instrument.Get(() => state.Text), instrument.Get(() => state.ForeColor), Form.GetConnectionState()));
		Form.SetConnectionState("9063-00010", LVEmsGlobal.ConnectionState.Connected);
		Assert.Equal(("Connected", Color.Black), (instrument.Get(() => state.Text), instrument.Get(() => state.ForeColor)));
	}

	[Fact]
	public void The_AC_network_reaches_the_settings_and_StopPWMRectifier_stops()
	{
		instrument.Do(() => Form.SetACNetwork(LVEmsGlobal.ACNetwork.Net_50Hz));
		Assert.Equal(LVEmsGlobal.ACNetwork.Net_50Hz, Settings.GetACNetwork());
		instrument.Do(() => Form.SetACNetwork(LVEmsGlobal.ACNetwork.Net_60Hz));

		instrument.Select(Function.Chopper);
		instrument.WaitStartable();
		instrument.Set("StartStop", StartStopStatus.Started);
		instrument.Do(() => Form.StopPWMRectifier());
		Assert.Equal((StartStopStatus.Stopped, false), (Settings["StartStop"].Value, instrument.Dai.Powered));
	}

	[Fact]
	public void Reconnecting_stops_and_the_next_range_check_asks_the_host_as_after_a_function_change()
	{
		instrument.Select(Function.Chopper);
		instrument.WaitStartable();
		instrument.Set("StartStop", StartStopStatus.Started);
		Settings.SetDAIOpened(Instrument.DaiIndex + 1);
		try
		{
			int requests = instrument.RangeRequests;
			instrument.Dai.InputRangesI[0] = LVEmsGlobal.InputRangeI.AC40A;
			instrument.Do(() => Form.ReconnectPWMRectifier());
			Assert.Equal((StartStopStatus.Stopped, false), (Settings["StartStop"].Value, instrument.Dai.Powered));
			Assert.True(Instrument.WaitUntil(() => instrument.RangeRequests == requests + 1));
			instrument.WaitStartable();
			Assert.Equal(LVEmsGlobal.InputRangeI.AC8A, instrument.Dai.InputRangesI[0]);

			// Writing all settings to the DAI that comes back writes its function too.
			instrument.Dai.SetPwmRectifierType(Function.AdjustableDC);
			instrument.Do(() => Settings.WriteAllSettings());
			Assert.Equal(Function.Chopper, instrument.Dai.Written["PwmRectifierType"]);
		}
		finally
		{
			Settings.SetDAIClosed();
		}
	}

	[Fact]
	public void Without_the_PWM_rectifier_package_no_function_can_be_chosen()
	{
		PropertyDescriptor function = instrument.Grid("PwmRectifierType");
		GridContext context = new GridContext(Settings, function);
		instrument.Do(() => Form.AvailablePackages(new int[0], 0));
		object current = Settings["PwmRectifierType"].Value;
		object other = (Function)current == Function.Chopper ? Function.AdjustableDC : Function.Chopper;

		Assert.False(instrument.Get(() => function.Converter.GetStandardValuesSupported(context)));
		Assert.IsType<ArgumentException>(instrument.Get(() => Record.Exception(() => function.SetValue(Settings, other))));
		Assert.Equal(current, Settings["PwmRectifierType"].Value);

		instrument.Do(() => Form.AvailablePackages(new[] { Module9063Packages.PWMRectifierPackage }, 0));
		Assert.Equal(new object[] { Function.AdjustableDC, Function.Chopper }, instrument.Get(() => function.Converter.GetStandardValues(context).Cast<object>().ToArray()));
		Assert.Equal(Function.AdjustableDC, Settings["PwmRectifierType"].Value);
	}

	private sealed class GridContext(object instance, PropertyDescriptor descriptor) : ITypeDescriptorContext
	{
		public IContainer Container => null;
		public object Instance => instance;
		public PropertyDescriptor PropertyDescriptor => descriptor;
		public bool OnComponentChanging() => true;
		public void OnComponentChanged() { }
		public object GetService(Type serviceType) => null;
	}
}
