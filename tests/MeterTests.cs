/*
 * Drives the instrument's meters panel through the shared Instrument helper and checks what Meter1
 * and Meter2 show against values the simulated DAI produces. Each test first reaches a running
 * state with instrument.Select, WaitStartable and Set, then polls the panel with
 * Instrument.WaitUntil, because meter values arrive some time after a setting is written. The
 * refresh tests check the View menu entries and the panel buttons together, since both control the
 * same refresh behaviour.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using Xunit;
using Function = RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType;

public class MeterTests(Instrument instrument)
{
	private LVPwmRectifierGraphicPanel Panel => instrument.Form.PwmRectifierGraphicPanel;
	/// <summary>
	/// Menu 1 is View, whose items run Settings, separator, Zoom-In, Zoom-Out, separator, Refresh,
	/// Continuous Refresh, so index 5 is Refresh and index 6 is Continuous Refresh.
	/// </summary>
	private MenuItem ViewMenu(int index) => instrument.Get(() => instrument.Form.Menu.MenuItems[1].MenuItems[index]);
	private MenuItem RefreshMenu => ViewMenu(5);
	private MenuItem ContinuousRefreshMenu => ViewMenu(6);

	/// <summary>
	/// Both meters must be within 0.01 of their targets: MetersShow(200f, 180f) holds for Meter1 at
	/// 199.995 but not at 200.02.
	/// </summary>
	private bool MetersShow(float voltage, float power) => instrument.Get(() =>
		Math.Abs(Panel.Meter1.Value - voltage) < 0.01 && Math.Abs(Panel.Meter2.Value - power) < 0.01);

	/// <summary>
	/// The duty cycle is written after WaitStartable and before Started, so the chopper starts at
	/// the requested duty.
	/// </summary>
	private void StartChopper(float dutyCycle)
	{
		instrument.Select(Function.Chopper);
		instrument.WaitStartable();
		instrument.Set("DutyCycle", dutyCycle);
		instrument.Set("StartStop", StartStopStatus.Started);
	}

	[Fact]
	public void The_meters_show_what_the_DAI_measures_for_the_function_and_zero_when_stopped()
	{
		instrument.Select(Function.AdjustableDC);
		instrument.WaitStartable();
		instrument.Set("ActiveCurrentCommand", 1f);
		instrument.Set("StartStop", StartStopStatus.Started);
		// Meter2 is expected to be hidden for the adjustable DC function, so only Meter1 is polled
		// here.
		Assert.True(Instrument.WaitUntil(() => instrument.Get(() => Math.Abs(Panel.Meter1.Value - 298.6f) < 0.01)));
		Assert.Equal((true, false, "DC Bus Voltage", "V", "#0.0"), instrument.Get(() => (Panel.Meter1.Visible, Panel.Meter2.Visible,
			Panel.Meter1.Description, Panel.Meter1.Modes.CurrentUnits.CurrentSingleUnit, Panel.Meter1.Precision)));
		instrument.Set("StartStop", StartStopStatus.Stopped);
		// Stopping must bring Meter1 back to exactly zero, not just near it.
		Assert.True(Instrument.WaitUntil(() => instrument.Get(() => Panel.Meter1.Value == 0f)));

		StartChopper(30f);
		Assert.True(Instrument.WaitUntil(() => MetersShow(200f, 180f)));
		Assert.Equal((true, "DC Bus Power", "W", "#0.0"), instrument.Get(() => (Panel.Meter2.Visible, Panel.Meter2.Description,
			Panel.Meter2.Modes.CurrentUnits.CurrentSingleUnit, Panel.Meter2.Precision)));
	}

	[Fact]
	public void Refresh_stops_the_continuous_refresh_and_brings_one_new_sample()
	{
		StartChopper(30f);
		// Clicking Refresh first leaves continuous refresh off, so the meters later change only on
		// an explicit refresh.
		instrument.Do(() => RefreshMenu.PerformClick());
		Assert.True(Instrument.WaitUntil(() => MetersShow(200f, 180f)));
		Assert.False(instrument.Get(() => ContinuousRefreshMenu.Checked || Panel.ContRefreshButton.Checked));

		instrument.Set("DutyCycle", 20f);
		// Without continuous refresh, the new duty cycle must not reach the meters on its own, so
		// after 1.2 s they still show the 30% values.
		Thread.Sleep(1200);
		Assert.True(MetersShow(200f, 180f));
		instrument.Do(() => Instrument.Click(Panel.RefreshButton));
		Assert.True(Instrument.WaitUntil(() => MetersShow(200f, 80f)));
		// The refresh button does not stay checked after a click, unlike the continuous refresh
		// button.
		Assert.False(instrument.Get(() => Panel.RefreshButton.Checked));
	}

	[Fact]
	public void Continuous_refresh_follows_the_DAI_until_toggled_off_with_menu_and_button_following()
	{
		StartChopper(30f);
		// Refresh clears continuous refresh, so the next click always turns it on rather than off.
		instrument.Do(() => RefreshMenu.PerformClick());
		instrument.Do(() => ContinuousRefreshMenu.PerformClick());
		Assert.True(instrument.Get(() => ContinuousRefreshMenu.Checked && Panel.ContRefreshButton.Checked));
		instrument.Set("DutyCycle", 20f);
		// With continuous refresh on, the 20% duty cycle must show up within 2 s without any
		// click.
		Assert.True(Instrument.WaitUntil(() => MetersShow(200f, 80f), 2000));

		instrument.Do(() => Instrument.Click(Panel.ContRefreshButton));
		Assert.False(instrument.Get(() => ContinuousRefreshMenu.Checked || Panel.ContRefreshButton.Checked));
		// The pause separates the toggle from the duty change, so the 1.2 s check after it sees
		// only what continuous refresh would have brought.
		Thread.Sleep(600);
		instrument.Set("DutyCycle", 30f);
		Thread.Sleep(1200);
		Assert.True(MetersShow(200f, 80f));
	}
}
