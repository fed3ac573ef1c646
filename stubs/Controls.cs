// Stand-in for the host framework's controls in RaltaLia.Windows.Forms: the knob, the smooth
// picture box and the themed group box, check box and label.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	public class LVGroupBox : GroupBox
	{
	}

	public class LVCheckBox : CheckBox
	{
	}

	public class LVLabel : Label
	{
	}

	public class LVSmoothImage : PictureBox, ISupportInitialize
	{
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}

	public enum DragType
	{
		VERTICAL_CIRCULAR
	}

	public class KnobButtonEventArgs : EventArgs
	{
		private readonly float value;

		public KnobButtonEventArgs(float value)
		{
			this.value = value;
		}

		public float Value
		{
			get { return value; }
		}
	}

	public delegate void KnobButtonChanged(KnobButtonEventArgs e);

	// A knob whose value lies between MinValue and MaxValue, turned by dragging up or down,
	// by the mouse wheel or by the arrow keys, in steps of FineStep.
	public class LVKnobBtn : Control
	{
		private const int DragPixels = 150;
		private float value;
		private float dragStartValue;
		private int dragStartY;
		private bool dragging;

		public event KnobButtonChanged ValueChanged;

		public LVKnobBtn()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
		}

		public DragType DragType { get; set; }
		public float FineStep { get; set; }
		public bool Invert { get; set; }
		public float MaxAngle { get; set; }
		public string MaxText { get; set; }
		public float MaxValue { get; set; }
		public float MinAngle { get; set; }
		public string MinText { get; set; }
		public float MinValue { get; set; }
		public float Radius { get; set; }
		public bool ShowArrows { get; set; }
		public Font TextFont { get; set; }
		public float ThickMarkDegre { get; set; }
		public bool ThickMarkVisible { get; set; }

		public float Value
		{
			get { return value; }
			set
			{
				SetValueNoEvent(value);
				if (ValueChanged != null)
					ValueChanged(new KnobButtonEventArgs(this.value));
			}
		}

		public void SetValueNoEvent(float newValue)
		{
			value = Math.Max(MinValue, Math.Min(MaxValue, newValue));
			if (InvokeRequired)
				BeginInvoke(new MethodInvoker(Invalidate));
			else
				Invalidate();
		}

		private void Turn(float newValue)
		{
			if (FineStep > 0)
				newValue = (float)Math.Round(Math.Round(newValue / FineStep) * FineStep, 4);
			newValue = Math.Max(MinValue, Math.Min(MaxValue, newValue));
			if (newValue != value)
				Value = newValue;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			dragging = e.Button == MouseButtons.Left;
			dragStartY = e.Y;
			dragStartValue = value;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (dragging)
				Turn(dragStartValue + (dragStartY - e.Y) * (MaxValue - MinValue) / DragPixels);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			dragging = false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			Turn(value + Math.Sign(e.Delta) * FineStep);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Right)
				Turn(value + FineStep);
			else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Left)
				Turn(value - FineStep);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Font font = TextFont ?? Font;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			float radius = Math.Min(Radius, Math.Min(Width, Height - 40) / 2f - 4);
			PointF center = new PointF(Width / 2f, 20 + radius + 4);
			float span = MaxValue - MinValue;
			float share = span == 0 ? 0 : (value - MinValue) / span;
			if (ThickMarkVisible && ThickMarkDegre > 0)
				for (float angle = MinAngle; angle <= MaxAngle + 0.01f; angle += ThickMarkDegre)
					g.DrawLine(SystemPens.ControlDark, PointAt(center, radius + 1, angle), PointAt(center, radius + 4, angle));
			g.FillEllipse(SystemBrushes.ControlLight, center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
			g.DrawEllipse(Focused ? SystemPens.Highlight : SystemPens.ControlDarkDark, center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
			using (Pen pointer = new Pen(Color.Black, 3))
				g.DrawLine(pointer, center, PointAt(center, radius - 4, MinAngle + share * (MaxAngle - MinAngle)));
			StringFormat centered = new StringFormat();
			centered.Alignment = StringAlignment.Center;
			g.DrawString(value.ToString("0.##"), font, SystemBrushes.ControlText, Width / 2f, 0, centered);
			g.DrawString(MinText, font, SystemBrushes.ControlText, 0, center.Y + radius);
			SizeF maxSize = g.MeasureString(MaxText, font);
			g.DrawString(MaxText, font, SystemBrushes.ControlText, Width - maxSize.Width, center.Y + radius);
		}

		// Angles run clockwise from the bottom of the knob.
		private static PointF PointAt(PointF center, float radius, float angle)
		{
			double rad = (angle + 90) * Math.PI / 180;
			return new PointF(center.X + radius * (float)Math.Cos(rad), center.Y + radius * (float)Math.Sin(rad));
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
	}
}
