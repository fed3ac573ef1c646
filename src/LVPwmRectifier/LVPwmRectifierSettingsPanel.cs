using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.LVPwmRectifier
{
	/// <summary>
	/// Shows the visible settings in a grid, and the serial number of the DAI.
	/// </summary>
	public class LVPwmRectifierSettingsPanel : DockContent
	{
		#region Private fields
		private PropertyGrid propertyGrid;
		private Label labelSerialNumber;
		private LVPwmRectifierSettings settings;
		private bool refreshPending;
		#endregion

		public LVPwmRectifierSettingsPanel()
		{
			InitializeComponent();
		}

		public void SetSerialNumber(string serialNumber)
		{
			LVThreadSafe.SetText(labelSerialNumber, Strings.SerialNumberPrefix + serialNumber);
		}

		/// <summary>
		/// Shows the settings in the grid; edits go through the setting items.
		/// </summary>
		/// <param name="settings">The instrument's settings</param>
		public void InitGrid(LVPwmRectifierSettings settings)
		{
			this.settings = settings;
			settings.ItemChanged += new EventHandler(OnItemChanged);
			propertyGrid.SelectedObject = settings;
		}

		/// <summary>
		/// The grid follows the values, the visibility, the read-only states and the allowed values.
		/// </summary>
		private void OnItemChanged(object sender, EventArgs e)
		{
			if (refreshPending || !IsHandleCreated)
				return;
			refreshPending = true;
			BeginInvoke(new MethodInvoker(RefreshGrid));
		}

		private void RefreshGrid()
		{
			refreshPending = false;
			propertyGrid.Refresh();
		}

		#region Windows Forms Designer generated code

		private void InitializeComponent()
		{
			this.propertyGrid = new PropertyGrid();
			this.labelSerialNumber = new Label();
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertySort = PropertySort.Categorized;
			this.propertyGrid.ToolbarVisible = false;
			this.propertyGrid.TabIndex = 0;
			// 
			// labelSerialNumber
			// 
			this.labelSerialNumber.Dock = DockStyle.Bottom;
			this.labelSerialNumber.Name = "labelSerialNumber";
			this.labelSerialNumber.Size = new System.Drawing.Size(300, 20);
			this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LVPwmRectifierSettingsPanel
			// 
			this.ClientSize = new System.Drawing.Size(300, 400);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.labelSerialNumber);
			this.Name = "LVPwmRectifierSettingsPanel";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
