// Stand-in for the maker's fork of the WeifenLuo docking library (WeifenLuo.WinFormsUI.Docking):
// a DockPanel that docks its contents (Document fills, DockRight takes DockRightPortion,
// DockBottom at the bottom) and the skin classes that designer code sets, as plain holders.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	[Flags]
	public enum DockAreas
	{
		Float = 1,
		DockLeft = 2,
		DockRight = 4,
		DockTop = 8,
		DockBottom = 16,
		Document = 32
	}

	public enum DockState
	{
		Unknown,
		Float,
		DockTop,
		DockLeft,
		DockBottom,
		DockRight,
		Document,
		Hidden
	}

	public enum DocumentStyle
	{
		DockingMdi,
		DockingWindow,
		DockingSdi,
		SystemMdi
	}

	public class DockPanel : Panel
	{
		private double dockRightPortion = 0.25;

		public DockContent ActiveAutoHideContent { get; set; }
		public Color DockBackColor { get { return BackColor; } set { BackColor = value; } }
		public bool DockTabStatusDocument { get; set; }
		public bool DockTabStatusToolWindow { get; set; }
		public DocumentStyle DocumentStyle { get; set; }
		public DockPanelSkin Skin { get; set; }

		// Width of the right dock: pixels when above 1, else a share of the panel.
		public double DockRightPortion
		{
			get { return dockRightPortion; }
			set
			{
				dockRightPortion = value;
				foreach (Control control in Controls)
					if (control.Dock == DockStyle.Right)
						control.Width = RightWidth;
			}
		}

		private int RightWidth
		{
			get { return (int)(dockRightPortion > 1 ? dockRightPortion : dockRightPortion * Width); }
		}

		internal void Add(DockContent content, DockState state)
		{
			content.TopLevel = false;
			content.FormBorderStyle = FormBorderStyle.None;
			Controls.Add(content);
			switch (state)
			{
				case DockState.DockRight:
					content.Dock = DockStyle.Right;
					content.Width = RightWidth;
					content.SendToBack();
					break;
				case DockState.DockLeft:
					content.Dock = DockStyle.Left;
					content.SendToBack();
					break;
				case DockState.DockTop:
					content.Dock = DockStyle.Top;
					content.SendToBack();
					break;
				case DockState.DockBottom:
					content.Dock = DockStyle.Bottom;
					content.SendToBack();
					break;
				// Float, Hidden and Unknown all land here and fill the panel like Document; in the
				// docking library, Float shows the content in its own floating window and Hidden
				// keeps it out of sight.
				default:
					content.Dock = DockStyle.Fill;
					content.BringToFront();
					break;
			}
		}
	}

	public class DockContent : LVForm
	{
		public DockAreas DockAreas { get; set; }
		public DockState ShowHint { get; set; }
		public bool AllowEndUserDocking { get; set; }
		public bool CloseButton { get; set; }

		public bool IsHidden
		{
			get { return !Visible; }
		}

		public void Show(DockPanel dockPanel, DockState dockState)
		{
			dockPanel.Add(this, dockState);
			Show();
		}

		public new void Activate()
		{
			Focus();
		}
	}

	public class DockPanelSkin
	{
		public AutoHideStripSkin AutoHideStripSkin { get; set; }
		public DockPaneStripSkin DockPaneStripSkin { get; set; }
	}

	public class AutoHideStripSkin
	{
		public DockPanelGradient DockStripGradient { get; set; }
		public TabGradient TabGradient { get; set; }
	}

	public class DockPaneStripSkin
	{
		public DockPaneStripGradient DocumentGradient { get; set; }
		public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; }
	}

	public class DockPanelGradient
	{
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
		public LinearGradientMode LinearGradientMode { get; set; }
	}

	public class TabGradient : DockPanelGradient
	{
		public Color TextColor { get; set; }
	}

	public class DockPaneStripGradient
	{
		public TabGradient ActiveTabGradient { get; set; }
		public DockPanelGradient DockStripGradient { get; set; }
		public TabGradient InactiveTabGradient { get; set; }
	}

	public class DockPaneStripToolWindowGradient : DockPaneStripGradient
	{
		public TabGradient ActiveCaptionGradient { get; set; }
		public TabGradient InactiveCaptionGradient { get; set; }
	}
}
