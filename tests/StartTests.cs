/*
 * Checks what the instrument shows right after start-up and that File, Close ends a separately
 * started example host. The first test reads the form, its status strip and menus through the
 * shared instrument and checks that the DAI function was opened. The second starts its own host
 * under mono on a free port, finds its new window with xdotool and clicks until the window
 * disappears, then expects a clean exit.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class StartTests(Instrument instrument)
{
	[Fact]
	public void Start_shows_the_window_with_its_panels_and_texts_and_opens_the_DAI_function()
	{
		var form = instrument.Form;
		Assert.True(instrument.Get(() => form.Visible && form.DiagramPanel.Visible && form.PwmRectifierGraphicPanel.Visible && form.PwmRectifierSettingsPanel.Visible));
		var status = instrument.Get(() => form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
		Assert.Equal(new[] { "Serial Number: 9063-00010", "Connected" }, status);
		Assert.True(instrument.Dai.PwmRectifierOpened);
		Assert.True(instrument.Dai.Written.Contains("PwmRectifierType"));
		// Each top-level menu is placed before its own items, so the list reads as the menus
		// appear, separators included as "-".
		var menus = instrument.Get(() => form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>().Prepend(m)).Select(m => m.Text).ToArray());
		Assert.Equal(new[] { "&File", "&Close", "&View", "&Settings", "-", "Zoom-In", "Zoom-Out", "-", "&Refresh", "&Continuous Refresh", "&Help", "&Contents and Index..." }, menus);
		Assert.Equal("Meters", instrument.Get(() => form.PwmRectifierGraphicPanel.MetersGroupBox.Text));
	}

	[Fact]
	public void File_Close_ends_the_example_host()
	{
		string[] before = Instrument.Xdotool("search --onlyvisible --maxdepth 1 --name Three-Phase");
		// A separate process on a free port is used so closing it does not end the instrument that
		// the other tests share.
		Process host = Process.Start(new ProcessStartInfo("mono", "LVPwmRectifierExample.exe " + Instrument.FreePort())
		{
			UseShellExecute = false,
			WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
		});
		try
		{
			string window = null;
			// The new window is the one titled Three-Phase that was not visible before the host
			// started; the host gets up to 60 s to show it.
			Assert.True(Instrument.WaitUntil(() => (window = Instrument.Xdotool("search --onlyvisible --maxdepth 1 --name Three-Phase").Except(before).FirstOrDefault()) != null, 60000));
			// The window may not take clicks at once: click again while it is still there.
			Assert.True(Instrument.WaitUntil(() =>
			{
				// The loop ends as soon as the window is gone; otherwise it clicks twice inside
				// the window, waits, and tries again for up to 30 s.
				if (!Instrument.Xdotool("search --onlyvisible --maxdepth 1 --name Three-Phase").Contains(window))
					return true;
				Instrument.Xdotool("mousemove --window " + window + " 14 10 click 1");
				Thread.Sleep(1000);
				Instrument.Xdotool("mousemove --window " + window + " 30 30 click 1");
				Thread.Sleep(3000);
				return false;
			}, 30000));
			Assert.True(host.WaitForExit(20000));
			Assert.Equal(0, host.ExitCode);
		}
		finally
		{
			// A host still running after a failed assertion is killed so it does not outlive the
			// test.
			if (!host.HasExited)
				host.Kill();
		}
	}
}
