using System;

namespace RaltaLia.Instruments.LVPwmRectifier
{
    public partial class LVPwmRectifierGraphicPanel : WeifenLuo.WinFormsUI.Docking.DockContent, RaltaLia.Localization.ITranslatableContainer
    {
        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider languageProvider;
        private RaltaLia.Windows.Forms.LVKnobBtn firstKnobButton;
        private RaltaLia.Windows.Forms.LVGroupBox firstKnobGrpBox;
        private RaltaLia.Windows.Forms.LVGroupBox secondKnobGrpBox;
        private RaltaLia.Windows.Forms.LVKnobBtn secondKnobButton;
        private RaltaLia.Windows.Forms.LVCheckBox buttonStartStop;
        private System.ComponentModel.IContainer components;
        private RaltaLia.Windows.Forms.LVLabel labelStartStop;
        private RaltaLia.Windows.Forms.LVGroupBox metersGroupBox;
        private RaltaLia.Windows.Forms.LVCheckBox contRefreshButton;
        private RaltaLia.Windows.Forms.LVCheckBox refreshButton;

        // <summary>
        // Private members
        // </summary>
        private LVPwmRectifierModuleForm moduleForm;
        private RaltaLia.Windows.Forms.Meter meter1;
        private RaltaLia.Windows.Forms.Meter meter2;
        private float[] meter1Data = new float[4];
        private float[] meter2Data = new float[4];
        private float[] meter3Data = new float[4];
        private float[] meter4Data = new float[4];

        // <summary>
        // Class constructor.
        // </summary>
        public LVPwmRectifierGraphicPanel()
        {
            InitializeComponent();

            RaltaLia.Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
        }

        // <summary>
        // Returns the resource manager.
        // </summary>
        // <returns>Resource manager.</returns>
        public System.Resources.ResourceManager GetRessMgr()
        {
            return RaltaLia.Localization.LVLanguage.GetTranslateResManager(System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Gets the first knob group box.
        /// </summary>
        /// <value>The knob group box.</value>
        public RaltaLia.Windows.Forms.LVGroupBox FirstKnobGrpBox
        {
            get { return this.firstKnobGrpBox; }
        }

        /// <summary>
        /// Gets the second knob group box.
        /// </summary>
        /// <value>The knob group box.</value>
        public RaltaLia.Windows.Forms.LVGroupBox SecondKnobGrpBox
        {
            get { return this.secondKnobGrpBox; }
        }

        public string FirstKnobGrpBoxText
        {
            set
            {
                RaltaLia.Windows.Forms.LVThreadSafe.SetText(this.firstKnobGrpBox, value);
            }
        }

        public string SecondKnobGrpBoxText
        {
            set
            {
                RaltaLia.Windows.Forms.LVThreadSafe.SetText(this.secondKnobGrpBox, value);
            }
        }

        /// <summary>
        /// Gets the knob.
        /// </summary>
        /// <value>The knob.</value>
        public RaltaLia.Windows.Forms.LVKnobBtn FirstKnobButton
        {
            get { return this.firstKnobButton; }
        }

        /// <summary>
        /// Gets the knob.
        /// </summary>
        /// <value>The knob.</value>
        public RaltaLia.Windows.Forms.LVKnobBtn SecondKnobButton
        {
            get { return this.secondKnobButton; }
        }

        /// <summary>
        /// Gets the button start stop.
        /// </summary>
        /// <value>The button start stop.</value>
        public RaltaLia.Windows.Forms.LVCheckBox ButtonStartStop
        {
            get { return this.buttonStartStop; }
        }

        public string StartStopLabelText
        {
            set
            {
                RaltaLia.Windows.Forms.LVThreadSafe.SetText(this.labelStartStop, value);
            }
        }

        public RaltaLia.Windows.Forms.LVGroupBox MetersGroupBox
        {
            get { return this.metersGroupBox; }
        }

        public RaltaLia.Windows.Forms.Meter Meter1
        {
            get { return this.meter1; }
        }

        public RaltaLia.Windows.Forms.Meter Meter2
        {
            get { return this.meter2; }
        }

        public System.Windows.Forms.CheckBox RefreshButton
        {
            get { return this.refreshButton; }
        }

        public System.Windows.Forms.CheckBox ContRefreshButton
        {
            get { return this.contRefreshButton; }
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="inputData">The input data.</param>
        public virtual void UpdateData(RaltaLia.Acq.LVAcqData inputData)
        {

        }

        /// <summary>
        /// Sets the meter data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void SetMeterData(float[] data)
        {
            RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType pwmRectifierType = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType)moduleForm.SettingsPwmRectifier["PwmRectifierType"].Value;

            switch (pwmRectifierType)
            {
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    this.meter1Data[0] = (data[0] - 8000f) / 10f;
                    break;
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.Chopper:
                    this.meter1Data[0] = (data[0] - 8000f) / 10f;
                    this.meter2Data[0] = (data[1] - 8000f) / 10f;
                    break;
            }

            this.DisplayMeter1();
            this.DisplayMeter2();
        }

        public void UpdateKnobsAndMetersPosition()
        {
            int nextLeft = 12;

            if (this.firstKnobGrpBox.Visible == true)
                nextLeft += 111;

            if (this.secondKnobGrpBox.Visible == true)
            {
                this.secondKnobGrpBox.Left = nextLeft;
                nextLeft += 111;
            }

            this.labelStartStop.Left = nextLeft - 6;
            this.buttonStartStop.Left = nextLeft + 8;

            nextLeft += 70;

            this.metersGroupBox.Left = nextLeft;
        }

        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            Type langType = typeof(RaltaLia.Instruments.LVPwmRectifier.Resources.Translation.Strings);

            base.OnTranslate(paramSender, paramEvent);

            RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.metersGroupBox, langType, "Meters", "Text", null);
            RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.labelStartStop, langType, "StartStop", "Text", null);
            RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.secondKnobGrpBox, langType, "ReactiveCurrentCommand", "Text", null);

            switch ((RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType)moduleForm.SettingsPwmRectifier["PwmRectifierType"].Value)
            {
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, langType, "ActiveCurrentCommand", "Text", null);
                    break;
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.Chopper:
                    RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(this.firstKnobGrpBox, langType, "DutyCycle", "Text", null);
                    break;
            }

            this.UpdateMeters();
        }

        // <summary>
        // OnLoad event handler.
        // </summary>
        // <param name="sender">Source object of the event.</param>
        // <param name="e">Event data.</param>
        private void OnLoad(object sender, EventArgs e)
        {
            this.moduleForm = (LVPwmRectifierModuleForm)LVPwmRectifier.GetApp().MainForm;

            this.moduleForm.PwmRectifierGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsPwmRectifier["ReactiveCurrentCommand"].Value);
            this.moduleForm.PwmRectifierGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this.moduleForm.SettingsPwmRectifier["ActiveCurrentCommand"].Value);

            this.moduleForm.SettingsPwmRectifier["PwmRectifierType"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsPwmRectifier["StartStop"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsPwmRectifier["ActiveCurrentCommand"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsPwmRectifier["ReactiveCurrentCommand"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);
            this.moduleForm.SettingsPwmRectifier["DutyCycle"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(this.OnSettingsChanged);

            this.UpdateMeters();
        }

        /// <summary>
        /// Called when [first knob button movement].
        /// </summary>
        /// <param name="e">The <see cref="RaltaLia.Windows.Forms.KnobButtonEventArgs"/> instance containing the event data.</param>
        private void OnFirstKnobButtonMovement(RaltaLia.Windows.Forms.KnobButtonEventArgs e)
        {
            switch ((RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType)moduleForm.SettingsPwmRectifier["PwmRectifierType"].Value)
            {
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    moduleForm.SettingsPwmRectifier["ActiveCurrentCommand"].Value = this.firstKnobButton.Value;
                    break;
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.Chopper:
                    moduleForm.SettingsPwmRectifier["DutyCycle"].Value = this.firstKnobButton.Value;
                    break;
                default:
                    moduleForm.SettingsPwmRectifier["ActiveCurrentCommand"].Value = this.firstKnobButton.Value;
                    break;
            }
        }

        private void OnSecondKnobButtonMovement(RaltaLia.Windows.Forms.KnobButtonEventArgs e)
        {
            RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType pwmRectifierType = (RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType)moduleForm.SettingsPwmRectifier["PwmRectifierType"].Value;

            switch (pwmRectifierType)
            {
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    moduleForm.SettingsPwmRectifier["ReactiveCurrentCommand"].Value = this.secondKnobButton.Value;
                    break;
                default:
                    moduleForm.SettingsPwmRectifier["ReactiveCurrentCommand"].Value = this.secondKnobButton.Value;
                    break;
            }
        }

        private void OnButtonStartStop(object sender, EventArgs e)
        {
            if ((RaltaLia.Settings.StartStopStatus)moduleForm.SettingsPwmRectifier["StartStop"].Value != RaltaLia.Settings.StartStopStatus.Started)
                moduleForm.SettingsPwmRectifier["StartStop"].Value = RaltaLia.Settings.StartStopStatus.Started;
            else
                moduleForm.SettingsPwmRectifier["StartStop"].Value = RaltaLia.Settings.StartStopStatus.Stopped;
        }

        private void OnButtonShowConnections(object sender, EventArgs e)
        {
            LVPwmRectifierModule module = (LVPwmRectifierModule)LVPwmRectifier.GetApp().Module;
            LVPwmRectifierModuleForm moduleForm = (LVPwmRectifierModuleForm)module.ModuleForm;

            moduleForm.ConnectionsForm.Show();
        }

        /// <summary>
        /// Called when [settings changed].
        /// </summary>
        /// <param name="obj">Source object of the event.</param>
        /// <param name="args">Event arguments.</param>
        private void OnSettingsChanged(object obj, RaltaLia.Settings.SettingEventArgs args)
        {
            LVPwmRectifier pwmRectifier = (LVPwmRectifier)RaltaLia.LVApp.GetApp(typeof(LVPwmRectifier));

            switch (args.Setting.Name)
            {
                case "PwmRectifierType":
                    this.UpdateMeters();
                    pwmRectifier.SendSettingsForDataTableChanged();
                    break;
                case "StartStop":
                    this.buttonStartStop.Checked = (RaltaLia.Settings.StartStopStatus)moduleForm.SettingsPwmRectifier["StartStop"].Value == RaltaLia.Settings.StartStopStatus.Started;
                    break;
            }
        }

        /// <summary>
        /// Called when [refresh click].
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Type of event taking place</param>
        private void OnRefreshClick(object sender, EventArgs e)
        {
            this.moduleForm.OnMeterToolbarButton((string)((System.Windows.Forms.Control)sender).Tag);
            this.refreshButton.Checked = false;
        }

        /// <summary>
        /// Called when [contrefresh click].
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Type of event taking place</param>
        private void OnContRefreshClick(object sender, EventArgs e)
        {
            this.moduleForm.OnMeterToolbarButton((string)((System.Windows.Forms.Control)sender).Tag);
        }

        /// <summary>
        /// Called when [meter1 settings changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RaltaLia.Windows.Forms.MeterEventArgs"/> instance containing the event data.</param>
        private void OnMeter1SettingsChanged(object sender, RaltaLia.Windows.Forms.MeterEventArgs e)
        {
            this.DisplayMeter1();
        }

        /// <summary>
        /// Called when [meter2 settings changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RaltaLia.Windows.Forms.MeterEventArgs"/> instance containing the event data.</param>
        private void OnMeter2SettingsChanged(object sender, RaltaLia.Windows.Forms.MeterEventArgs e)
        {
            this.DisplayMeter2();
        }

        /// <summary>
        /// Display meter 1
        /// </summary>
        private void DisplayMeter1()
        {
            this.meter1.Value = this.meter1Data[this.meter1.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// Display meter 2
        /// </summary>
        private void DisplayMeter2()
        {
            this.meter2.Value = this.meter2Data[this.meter2.Modes.GetCurrentModeInt()];
        }

        /// <summary>
        /// Updates the meters.
        /// </summary>
        private void UpdateMeters()
        {
            Type langType = typeof(RaltaLia.Instruments.LVPwmRectifier.Resources.Translation.Strings);

            this.metersGroupBox.Visible = false;
            this.meter1.Visible = false;
            this.meter2.Visible = false;

            switch ((RaltaLia.LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType)moduleForm.SettingsPwmRectifier["PwmRectifierType"].Value)
            {
                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    this.metersGroupBox.Width = 130;
                    this.metersGroupBox.Height = 170;
                    this.metersGroupBox.Visible = true;

                    this.meter1.MeterType = new RaltaLia.Windows.Forms.LVMeterType("DCBusVoltage", 0, new LVPwmRectifierVoltageFunction(VoltageModeSel.DC));
                    this.meter1.Precision = "#0.0";
                    RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(meter1, langType, "DCBusVoltage", "Description", null);
                    meter1.Modes.CurrentModeIndex = 0;
                    meter1.UpdateMode();
                    this.meter1.Visible = true;
                    break;

                case LVDacEms.LVEmsCommon.LVEmsPwmRectifier.FunctionType.Chopper:
                    this.metersGroupBox.Width = 252;
                    this.metersGroupBox.Height = 170;
                    this.metersGroupBox.Visible = true;

                    this.meter1.MeterType = new RaltaLia.Windows.Forms.LVMeterType("DCBusVoltage", 0, new LVPwmRectifierVoltageFunction(VoltageModeSel.DC));
                    this.meter1.Precision = "#0.0";
                    RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(meter1, langType, "DCBusVoltage", "Description", null);
                    meter1.Modes.CurrentModeIndex = 0;
                    meter1.UpdateMode();
                    this.meter1.Visible = true;

                    this.meter2.MeterType = new RaltaLia.Windows.Forms.LVMeterType("DCBusPower", 0, new LVPwmRectifierPowerFunction());
                    this.meter2.Precision = "#0.0";
                    RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(meter2, langType, "DCBusPower", "Description", null);
                    meter2.Modes.CurrentModeIndex = 0;
                    meter2.UpdateMode();
                    this.meter2.Visible = true;
                    break;
            }
        }

        #region Windows Form Designer generated code

        // <summary>
        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        // </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LVPwmRectifierGraphicPanel));
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.metersGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.meter2 = new RaltaLia.Windows.Forms.Meter();
            this.meter1 = new RaltaLia.Windows.Forms.Meter();
            this.contRefreshButton = new RaltaLia.Windows.Forms.LVCheckBox();
            this.refreshButton = new RaltaLia.Windows.Forms.LVCheckBox();
            this.firstKnobButton = new RaltaLia.Windows.Forms.LVKnobBtn();
            this.firstKnobGrpBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.secondKnobGrpBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.secondKnobButton = new RaltaLia.Windows.Forms.LVKnobBtn();
            this.buttonStartStop = new RaltaLia.Windows.Forms.LVCheckBox();
            this.labelStartStop = new RaltaLia.Windows.Forms.LVLabel();
            this.metersGroupBox.SuspendLayout();
            this.firstKnobGrpBox.SuspendLayout();
            this.secondKnobGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // metersGroupBox
            // 
            this.metersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.metersGroupBox.Controls.Add(this.meter2);
            this.metersGroupBox.Controls.Add(this.meter1);
            this.metersGroupBox.Controls.Add(this.contRefreshButton);
            this.metersGroupBox.Controls.Add(this.refreshButton);
            this.metersGroupBox.Location = new System.Drawing.Point(323, 6);
            this.metersGroupBox.Name = "metersGroupBox";
            this.metersGroupBox.Size = new System.Drawing.Size(441, 170);
            this.metersGroupBox.TabIndex = 11;
            this.metersGroupBox.TabStop = false;
            this.metersGroupBox.UseCompatibleTextRendering = true;
            // 
            // meter2
            // 
            this.meter2.Active = true;
            this.meter2.AllowDrop = true;
            this.meter2.AnalogRange = RaltaLia.Windows.Forms.Meter.Range.CLASSIC;
            this.meter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter2.Clipping = false;
            this.meter2.Description = "PQS1 (E1,I1)";
            this.meter2.DigitalValMax = 9999D;
            this.meter2.DigitalValMin = -9999D;
            this.meter2.DisplayState = RaltaLia.Windows.Forms.DisplayState.DIGITAL;
            this.meter2.DisplayType = RaltaLia.Windows.Forms.DeviceType.VOLTMETER;
            this.meter2.IsEditable = true;
            this.meter2.IsMeteringEms = false;
            this.meter2.Location = new System.Drawing.Point(129, 50);
            this.meter2.MeterFunction = "lvButton1";
            this.meter2.MeterName = "P2";
            this.meter2.MeterType = null;
            this.meter2.Name = "meter2";
            this.meter2.Precision = "#0.0";
            this.meter2.Size = new System.Drawing.Size(117, 109);
            this.meter2.TabIndex = 3;
            this.meter2.Value = 0;
            this.meter2.MeterSettingChanged += new RaltaLia.Windows.Forms.Meter.MeterSettingChangedHandler(this.OnMeter2SettingsChanged);
            // 
            // meter1
            // 
            this.meter1.Active = true;
            this.meter1.AllowDrop = true;
            this.meter1.AnalogRange = RaltaLia.Windows.Forms.Meter.Range.CLASSIC;
            this.meter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter1.Clipping = false;
            this.meter1.Description = "PQS1 (E1,I1)";
            this.meter1.DigitalValMax = 9999D;
            this.meter1.DigitalValMin = -9999D;
            this.meter1.DisplayState = RaltaLia.Windows.Forms.DisplayState.DIGITAL;
            this.meter1.DisplayType = RaltaLia.Windows.Forms.DeviceType.VOLTMETER;
            this.meter1.IsEditable = true;
            this.meter1.IsMeteringEms = false;
            this.meter1.Location = new System.Drawing.Point(6, 50);
            this.meter1.MeterFunction = "lvButton1";
            this.meter1.MeterName = "P1";
            this.meter1.MeterType = null;
            this.meter1.Name = "meter1";
            this.meter1.Precision = "#0.0";
            this.meter1.Size = new System.Drawing.Size(117, 109);
            this.meter1.TabIndex = 2;
            this.meter1.Value = 0;
            this.meter1.MeterSettingChanged += new RaltaLia.Windows.Forms.Meter.MeterSettingChangedHandler(this.OnMeter1SettingsChanged);
            // 
            // contRefreshButton
            // 
            this.contRefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.contRefreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.contRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("contRefreshButton.Image")));
            this.contRefreshButton.Location = new System.Drawing.Point(30, 20);
            this.contRefreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.contRefreshButton.Name = "contRefreshButton";
            this.contRefreshButton.Size = new System.Drawing.Size(24, 23);
            this.contRefreshButton.TabIndex = 1;
            this.contRefreshButton.Tag = "View.ContinuousRefresh";
            this.contRefreshButton.UseVisualStyleBackColor = true;
            this.contRefreshButton.Click += new System.EventHandler(this.OnContRefreshClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.refreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
            this.refreshButton.Location = new System.Drawing.Point(6, 20);
            this.refreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(24, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Tag = "View.Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // firstKnobButton
            // 
            this.firstKnobButton.DragType = RaltaLia.Windows.Forms.DragType.VERTICAL_CIRCULAR;
            this.firstKnobButton.FineStep = 1F;
            this.firstKnobButton.Invert = false;
            this.firstKnobButton.Location = new System.Drawing.Point(6, 28);
            this.firstKnobButton.MaxAngle = 330F;
            this.firstKnobButton.MaxText = "100";
            this.firstKnobButton.MaxValue = 100F;
            this.firstKnobButton.MinAngle = 30F;
            this.firstKnobButton.MinText = "0";
            this.firstKnobButton.MinValue = 0F;
            this.firstKnobButton.Name = "firstKnobButton";
            this.firstKnobButton.Radius = 50F;
            this.firstKnobButton.ShowArrows = true;
            this.firstKnobButton.Size = new System.Drawing.Size(95, 136);
            this.firstKnobButton.TabIndex = 3;
            this.firstKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstKnobButton.ThickMarkDegre = 30F;
            this.firstKnobButton.ThickMarkVisible = true;
            this.firstKnobButton.Value = 50F;
            this.firstKnobButton.ValueChanged += new RaltaLia.Windows.Forms.KnobButtonChanged(this.OnFirstKnobButtonMovement);
            // 
            // firstKnobGrpBox
            // 
            this.firstKnobGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
            this.firstKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstKnobGrpBox.Location = new System.Drawing.Point(12, 6);
            this.firstKnobGrpBox.Name = "firstKnobGrpBox";
            this.firstKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.firstKnobGrpBox.TabIndex = 5;
            this.firstKnobGrpBox.TabStop = false;
            this.firstKnobGrpBox.Text = "Duty Cycle";
            // 
            // secondKnobGrpBox
            // 
            this.secondKnobGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.secondKnobGrpBox.Controls.Add(this.secondKnobButton);
            this.secondKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondKnobGrpBox.Location = new System.Drawing.Point(123, 6);
            this.secondKnobGrpBox.Name = "secondKnobGrpBox";
            this.secondKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.secondKnobGrpBox.TabIndex = 6;
            this.secondKnobGrpBox.TabStop = false;
            this.secondKnobGrpBox.Text = "Switching Frequency";
            // 
            // secondKnobButton
            // 
            this.secondKnobButton.DragType = RaltaLia.Windows.Forms.DragType.VERTICAL_CIRCULAR;
            this.secondKnobButton.FineStep = 100F;
            this.secondKnobButton.ForeColor = System.Drawing.Color.White;
            this.secondKnobButton.Invert = false;
            this.secondKnobButton.Location = new System.Drawing.Point(6, 28);
            this.secondKnobButton.MaxAngle = 330F;
            this.secondKnobButton.MaxText = "20000";
            this.secondKnobButton.MaxValue = 20000F;
            this.secondKnobButton.MinAngle = 30F;
            this.secondKnobButton.MinText = "100";
            this.secondKnobButton.MinValue = 100F;
            this.secondKnobButton.Name = "secondKnobButton";
            this.secondKnobButton.Radius = 50F;
            this.secondKnobButton.ShowArrows = true;
            this.mHelpProvider.SetShowHelp(this.secondKnobButton, false);
            this.secondKnobButton.Size = new System.Drawing.Size(95, 136);
            this.secondKnobButton.TabIndex = 3;
            this.secondKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondKnobButton.ThickMarkDegre = 30F;
            this.secondKnobButton.ThickMarkVisible = true;
            this.secondKnobButton.Value = 10000F;
            this.secondKnobButton.ValueChanged += new RaltaLia.Windows.Forms.KnobButtonChanged(this.OnSecondKnobButtonMovement);
            // 
            // buttonStartStop
            // 
            this.buttonStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonStartStop.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonStartStop.Location = new System.Drawing.Point(255, 62);
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Size = new System.Drawing.Size(41, 41);
            this.buttonStartStop.TabIndex = 8;
            this.buttonStartStop.UseVisualStyleBackColor = true;
            this.buttonStartStop.Click += new System.EventHandler(this.OnButtonStartStop);
            // 
            // labelStartStop
            // 
            this.labelStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStartStop.Location = new System.Drawing.Point(243, 31);
            this.labelStartStop.Name = "labelStartStop";
            this.labelStartStop.Size = new System.Drawing.Size(67, 26);
            this.labelStartStop.TabIndex = 10;
            this.labelStartStop.Text = "Start/Stop";
            this.labelStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // LVPwmRectifierGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(770, 186);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.metersGroupBox);
            this.Controls.Add(this.labelStartStop);
            this.Controls.Add(this.buttonStartStop);
            this.Controls.Add(this.secondKnobGrpBox);
            this.Controls.Add(this.firstKnobGrpBox);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVPwmRectifierGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.metersGroupBox.ResumeLayout(false);
            this.firstKnobGrpBox.ResumeLayout(false);
            this.secondKnobGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
