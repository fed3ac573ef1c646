/*
 * Checks the window's diagram, front panel and controller pictures, the View menu and the Help
 * message. Picture and Bounds read the single smooth-image control of a form, and AssertBounds
 * polls its bounds because moves and zooms settle over several steps. Mouse and popup events are
 * fed through Instrument.Raise, and dialogs are found and answered with xdotool through the
 * Instrument helpers.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.LVPwmRectifier;
using RaltaLia.Windows.Forms;
using Xunit;
using Function = RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType;

public class WindowTests(Instrument instrument)
{
	private LVPwmRectifierModuleForm Form => instrument.Form;
	private LVPwmRectifierDiagramPanel Diagram => Form.DiagramPanel;
	/// <summary>
	/// Each of these forms is expected to hold exactly one smooth-image control; Single throws
	/// otherwise.
	/// </summary>
	private LVSmoothImage Picture(Control form) => instrument.Get(() => form.Controls.OfType<LVSmoothImage>().Single());
	private Rectangle Bounds => instrument.Get(() => Picture(Diagram).Bounds);

	// The window system reports each step of a move, so the picture settles after it.
	private void AssertBounds(Rectangle expected) => Assert.True(Instrument.WaitUntil(() => Bounds == expected, 2000), expected + " <> " + Bounds);
	private MenuItem Menu(int menu, int item) => instrument.Get(() => Form.Menu.MenuItems[menu].MenuItems[item]);

	[Fact]
	public void The_diagram_shows_the_function_and_zooms_and_moves_within_its_margins()
	{
		Label title = instrument.Get(() => Diagram.Controls.OfType<Label>().Single());
		instrument.Select(Function.Chopper);
		Assert.Equal(("PWM Rectifier/Inverter with Buck-Boost Chopper", "Show Front Panel"), instrument.Get(() => (title.Text, Diagram.ShowConnectionsButton.Text)));
		instrument.Select(Function.AdjustableDC);
		Assert.Equal(("Three-Phase PWM Rectifier/Inverter", new Size(2162, 1200)), instrument.Get(() => (title.Text, Diagram.Diagram.Size)));
		// The home position leaves margins of 12 left, 28 right, 33 top and 63 bottom inside the
		// diagram panel.
		Rectangle home = instrument.Get(() => new Rectangle(12, 33, Diagram.Width - 40, Diagram.Height - 96));
		AssertBounds(home);

		instrument.Do(() => Menu(1, 2).PerformClick());
		// Zoom-In grows the picture by 10 each way and moves it 5 up and left, keeping its centre
		// in place.
		AssertBounds(new Rectangle(7, 28, home.Width + 10, home.Height + 10));
		instrument.Do(() => Menu(1, 3).PerformClick());
		AssertBounds(home);

		// A wheel step of 120 at (12, 33), the picture's top-left corner, grows it by 120 each way
		// while that corner stays put.
		instrument.Do(() => Instrument.Raise(Diagram, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 12, 33, 120)));
		AssertBounds(new Rectangle(12, 33, home.Width + 120, home.Height + 120));
		instrument.Do(() => Instrument.Raise(Picture(Diagram), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 500, 500, 0)));
		instrument.Do(() => Instrument.Raise(Picture(Diagram), "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0)));
		// Dragging from (500, 500) to (0, 0) would move the picture 500 up and left, but it stops
		// where its right and bottom edges meet the home margins: the right edge lands at Width -
		// 28, which is 12 + (Width - 40), the home right edge.
		AssertBounds(instrument.Get(() => new Rectangle(Diagram.Width - 28 - home.Width - 120, Diagram.Height - 63 - home.Height - 120, home.Width + 120, home.Height + 120)));

		instrument.Select(Function.Chopper);
		// Choosing a function puts the diagram back at its home size and place.
		AssertBounds(home);
	}

	[Fact]
	public void Front_panel_and_controller_show_the_pictures_of_the_function_and_hide_when_closed()
	{
		instrument.Select(Function.AdjustableDC);
		LVPwmRectifierConnectionsForm connections = Form.ConnectionsForm;
		instrument.Do(() => Diagram.ShowConnectionsButton.PerformClick());
		Assert.Equal((true, "Front Panel", new Size(1000, 700)), instrument.Get(() => (connections.Visible, connections.Text, Picture(connections).Image.Size)));
		instrument.Select(Function.Chopper);
		Assert.Equal(new Size(1000, 750), instrument.Get(() => Picture(connections).Image.Size));
		instrument.Do(() => connections.Close());
		// Closing hides these forms without disposing them, so the same instance can be shown
		// again.
		Assert.Equal((false, false), instrument.Get(() => (connections.Visible, connections.IsDisposed)));

		instrument.Select(Function.AdjustableDC);
		LVPwmRectifierControllerForm controller = Form.ControllerForm;
		instrument.Do(() => Diagram.Controls.OfType<Button>().Single(b => b.Name == "buttonShowController").PerformClick());
		Assert.Equal((true, "Controller", new Size(1600, 700)), instrument.Get(() => (controller.Visible, controller.Text, controller.Picture.Size)));
		instrument.Do(() => controller.Close());
		Assert.Equal((false, false), instrument.Get(() => (controller.Visible, controller.IsDisposed)));
	}

	[Fact]
	public void View_Settings_hides_and_shows_the_settings_panel_and_its_check_mark_follows()
	{
		MenuItem view = instrument.Get(() => Form.Menu.MenuItems[1]);
		MenuItem settings = Menu(1, 0);
		LVPwmRectifierSettingsPanel panel = Form.PwmRectifierSettingsPanel;

		instrument.Do(() => settings.PerformClick());
		// The check mark is read after raising the View menu's popup, where it is brought up to
		// date.
		instrument.Do(() => Instrument.Raise(view, "OnPopup", EventArgs.Empty));
		Assert.Equal((true, false), instrument.Get(() => (panel.IsHidden, settings.Checked)));
		instrument.Do(() => settings.PerformClick());
		instrument.Do(() => Instrument.Raise(view, "OnPopup", EventArgs.Empty));
		Assert.Equal((false, true), instrument.Get(() => (panel.IsHidden, settings.Checked)));
	}

	[Fact]
	public void Help_Contents_shows_its_message()
	{
		MenuItem contents = Menu(2, 0);
		// BeginInvoke is used because the click opens a modal message, and waiting on it would
		// block until the message is answered.
		instrument.Form.BeginInvoke(new MethodInvoker(() => contents.PerformClick()));
		string[] message = null;
		Assert.True(Instrument.WaitUntil(() => (message = Instrument.Xdotool("search --onlyvisible --maxdepth 1 --name ^Help$")).Length > 0));
		Instrument.Answer(message[0]);
	}
}
