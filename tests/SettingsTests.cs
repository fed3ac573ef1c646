/*
 * Checks how the settings object, the property grid, the panel knobs and the simulated DAI stay in
 * step as functions are chosen and values are set. GridRows lists the property descriptors that
 * the grid would show, and Knobs reads the knob layout, so each test can compare them against the
 * function that was selected. Writes are checked in instrument.Dai.Written, keyed by setting name.
 * Several tests change DAI state (closing the function, changing ranges, marking the DAI window
 * open) and put it back in finally blocks or later steps, so later tests find the DAI as they
 * expect.
 */
using System;
using System.ComponentModel;
using System.Linq;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Settings;
using Xunit;
using Function = RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType;

public class SettingsTests(Instrument instrument)
{
	private LVPwmRectifierSettings Settings => instrument.Settings;
	private LVPwmRectifierGraphicPanel Panel => instrument.Form.PwmRectifierGraphicPanel;

	/// <summary>
	/// Each row is "Category: DisplayName" from the settings' property descriptors, with leading
	/// zero-width spaces removed from both parts so the rows compare as plain text.
	/// </summary>
	private string[] GridRows() => instrument.Get(() => TypeDescriptor.GetProperties(Settings).Cast<PropertyDescriptor>()
		.Select(d => d.Category.TrimStart('\u200B') + ": " + d.DisplayName.TrimStart('\u200B')).ToArray());

	/// <summary>
	/// Returns the first knob's title and range, whether the second knob is shown and the meters
	/// box's left edge, which moves with the number of knobs.
	/// </summary>
	private (string, float, float, bool, int) Knobs() => instrument.Get(() => (Panel.FirstKnobGrpBox.Text, Panel.FirstKnobButton.MinValue,
		Panel.FirstKnobButton.MaxValue, Panel.SecondKnobGrpBox.Visible, Panel.MetersGroupBox.Left));

	[Fact]
	public void Choosing_a_function_shows_its_settings_restores_the_defaults_sets_the_knobs_and_writes_it()
	{
		instrument.Select(Function.Chopper);
		instrument.Set("ControllerKp", 5f);
		// ControllerKp is set to 5 under the chopper before switching, so the later check of 3
		// shows that choosing a function restores its defaults.
		instrument.Select(Function.AdjustableDC);

		Assert.Equal(new[] { "Function Selection: Function", "Function Settings: Start/Stop", "PWM Rectifier/Inverter: Active Current (A)",
			"PWM Rectifier/Inverter: Reactive Current (A)", "PWM Rectifier/Inverter: Phase Adjuster (deg)", "PWM Rectifier/Inverter: Active Current Kp",
			"PWM Rectifier/Inverter: Active Current Ki", "PWM Rectifier/Inverter: Reactive Current Kp", "PWM Rectifier/Inverter: Reactive Current Ki" }, GridRows());
		Assert.Equal(3f, Settings["ControllerKp"].Value);
		// The adjustable DC function has two knobs spanning -1.5 to 1.5 A with the meters at x =
		// 304; the chopper below has one duty cycle knob from 10 to 40% with the meters moved left
		// to x = 193.
		Assert.Equal(("Active Current (A)", -1.5f, 1.5f, true, 304), Knobs());
		// The chosen function itself is written to the DAI under PwmRectifierType.
		Assert.Equal(Function.AdjustableDC, instrument.Dai.Written["PwmRectifierType"]);

		instrument.Select(Function.Chopper);
		Assert.Equal(12, GridRows().Length);
		Assert.Equal("Buck-Boost Chopper: Duty Cycle (%)", GridRows().Last());
		Assert.Equal(("Duty Cycle (%)", 10f, 40f, false, 193), Knobs());
		Assert.Equal(Function.Chopper, instrument.Dai.Written["PwmRectifierType"]);
	}

	[Fact]
	public void Each_parameter_reaches_the_DAI_from_the_grid_or_its_knob_and_the_other_follows()
	{
		instrument.Select(Function.AdjustableDC);
		// Each setting is written to the DAI under the same name it has in the settings object,
		// including the spelling PhaseAjuster.
		foreach (var (name, value) in new (string, object)[] { ("ActiveCurrentCommand", 0.4f), ("ReactiveCurrentCommand", -0.3f), ("PhaseAjuster", 15),
			("ActiveCurrentKp", 0.5f), ("ActiveCurrentKi", 6f), ("ReactiveCurrentKp", 0.6f), ("ReactiveCurrentKi", 7f) })
		{
			instrument.Set(name, value);
			Assert.Equal(value, instrument.Dai.Written[name]);
		}
		Assert.Equal((0.4f, -0.3f), instrument.Get(() => (Panel.FirstKnobButton.Value, Panel.SecondKnobButton.Value)));
		// Setting the knobs directly checks the reverse path: the knob value reaches both the DAI
		// and the settings object.
		instrument.Do(() => Panel.FirstKnobButton.Value = -1.2f);
		instrument.Do(() => Panel.SecondKnobButton.Value = 1.1f);
		Assert.Equal((-1.2f, 1.1f), ((float)instrument.Dai.Written["ActiveCurrentCommand"], (float)instrument.Dai.Written["ReactiveCurrentCommand"]));
		Assert.Equal((-1.2f, 1.1f), ((float)Settings["ActiveCurrentCommand"].Value, (float)Settings["ReactiveCurrentCommand"].Value));

		instrument.Select(Function.Chopper);
		foreach (var (name, value) in new (string, float)[] { ("DCBusVoltage", 180f), ("ControllerKp", 2f), ("ControllerKi", 5f), ("DutyCycle", 30f) })
		{
			instrument.Set(name, value);
			Assert.Equal(value, instrument.Dai.Written[name]);
		}
		Assert.Equal(30f, instrument.Get(() => Panel.FirstKnobButton.Value));
		instrument.Do(() => Panel.FirstKnobButton.Value = 12f);
		Assert.Equal(12f, instrument.Dai.Written["DutyCycle"]);
	}

	[Fact]
	public void A_value_outside_its_range_is_refused_by_the_grid_and_not_written()
	{
		instrument.Select(Function.Chopper);
		instrument.Set("DutyCycle", 30f);

		// The grid's descriptor is called instead of instrument.Set so the grid's own range check
		// runs; 45 is above the 40% top of the duty cycle knob, and Record.Exception captures the
		// refusal instead of failing the test.
		Exception refused = instrument.Get(() => Record.Exception(() => instrument.Grid("DutyCycle").SetValue(Settings, 45f)));

		Assert.IsType<ArgumentOutOfRangeException>(refused);
		Assert.Equal(30f, instrument.Dai.Written["DutyCycle"]);
		Assert.Equal(30f, Settings["DutyCycle"].Value);
	}

	[Fact]
	public void Start_and_stop_follow_the_button_and_the_setting_and_a_refused_start_turns_back()
	{
		instrument.Select(Function.Chopper);
		instrument.WaitStartable();
		instrument.Set("StartStop", StartStopStatus.Stopped);

		instrument.Do(() => Instrument.Click(Panel.ButtonStartStop));
		// Started must appear three ways at once: in the setting, as power at the DAI and as the
		// checked state of the button.
		Assert.Equal((StartStopStatus.Started, true, true), (Settings["StartStop"].Value, instrument.Dai.Powered, instrument.Get(() => Panel.ButtonStartStop.Checked)));
		instrument.Set("StartStop", StartStopStatus.Stopped);
		Assert.Equal((StartStopStatus.Stopped, false, false), (Settings["StartStop"].Value, instrument.Dai.Powered, instrument.Get(() => Panel.ButtonStartStop.Checked)));

		// With the DAI function closed, a click on Start is refused and everything stays stopped;
		// the finally block reopens the function even if an assertion fails.
		instrument.Dai.ClosePwmRectifier();
		try
		{
			instrument.Do(() => Instrument.Click(Panel.ButtonStartStop));
			Assert.Equal((StartStopStatus.Stopped, false, false), (Settings["StartStop"].Value, instrument.Dai.Powered, instrument.Get(() => Panel.ButtonStartStop.Checked)));
		}
		finally
		{
			instrument.Dai.OpenPwmRectifier();
		}
	}

	[Fact]
	public void The_range_check_keeps_Start_disabled_until_the_DAI_reports_the_ranges_that_the_host_was_asked_for()
	{
		instrument.Select(Function.AdjustableDC);
		instrument.WaitStartable();
		int requests = instrument.RangeRequests;
		// The DAI now reports a current range different from the one the host asks for, so the
		// next function change must find the mismatch.
		instrument.Dai.InputRangesI[0] = LVEmsGlobal.InputRangeI.AC40A;

		instrument.Select(Function.Chopper);
		// Until the ranges match, both the Start button and the StartStop setting are locked.
		Assert.True(Instrument.WaitUntil(() => instrument.Get(() => !Panel.ButtonStartStop.Enabled && Settings["StartStop"].ReadOnly)));
		instrument.WaitStartable();
		// Exactly one new range request is expected, and it puts channel 0 back to AC8A.
		Assert.Equal(requests + 1, instrument.RangeRequests);
		Assert.Equal(LVEmsGlobal.InputRangeI.AC8A, instrument.Dai.InputRangesI[0]);
		Assert.False(Settings["StartStop"].ReadOnly);

		// A range changed at the DAI stops the running instrument from the window's thread.
		instrument.Set("StartStop", StartStopStatus.Started);
		bool? offThread = null;
		// The handler records InvokeRequired when StartStop changes, so the test can tell whether
		// the stop ran on the window's thread; false means it did.
		SettingsHandler stopped = delegate { offThread = instrument.Form.InvokeRequired; };
		Settings["StartStop"].SettingsChanged += stopped;
		instrument.Dai.InputRangesI[1] = LVEmsGlobal.InputRangeI.AC40A;
		Assert.True(Instrument.WaitUntil(() => offThread != null));
		Settings["StartStop"].SettingsChanged -= stopped;
		Assert.Equal((false, false), (offThread, instrument.Dai.Powered));
		// Channel 1 is put back so the instrument can start again before the next part.
		instrument.Dai.InputRangesI[1] = LVEmsGlobal.InputRangeI.AC8A;
		instrument.WaitStartable();

		// With the DAI's window open, the user is asked first.
		string[] before = Instrument.Xdotool("search --onlyvisible --maxdepth 1 --name Three-Phase");
		Settings.SetDAIOpened(Instrument.DaiIndex);
		try
		{
			instrument.Dai.InputRangesI[0] = LVEmsGlobal.InputRangeI.AC40A;
			instrument.Select(Function.AdjustableDC);
			instrument.Select(Function.Chopper);
			string question = null;
			Assert.True(Instrument.WaitUntil(() => (question = Instrument.Xdotool("search --onlyvisible --maxdepth 1 --name Three-Phase").Except(before).FirstOrDefault()) != null));
			// While the question is open, no range request has been sent yet; the request count
			// rises only after Answer.
			Assert.Equal(requests + 1, instrument.RangeRequests);
			Instrument.Answer(question);
			instrument.WaitStartable();
			Assert.Equal(requests + 2, instrument.RangeRequests);
		}
		finally
		{
			// The DAI window is marked closed again even if an assertion fails, so later range
			// mismatches are not asked about.
			Settings.SetDAIClosed();
		}
	}
}
