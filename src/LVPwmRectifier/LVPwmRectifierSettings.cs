/*
 * Holds the editable settings of the PWM rectifier instrument, sends each change to the EMS DAI
 * controller chosen by the stored module index, and keeps the settings grid and the two
 * graphic-panel knobs in step with the selected function, adjustable DC or chopper. A change event
 * on a registered setting calls OnSettingsChanged, which first writes the value through
 * WriteSetting and then refreshes the matching knob. A function change also resets gains and
 * commands, rebuilds visibility through UpdateInterface and restarts a one-second range timer.
 * That timer's handler polls the controller's input ranges and locks Start/Stop until they fit the
 * function, offering a range update once per function change. SetModule9063Index has to run before
 * any write or tick, because every controller lookup passes that index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

using RaltaLia.Settings;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Localization;
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;

namespace RaltaLia.Instruments.LVPwmRectifier
{
    /// <summary>
    /// Provides the settings for the PWM rectifier
    /// </summary>
    public class LVPwmRectifierSettings : Setting
    {
        #region Members

        /// <summary>
        /// Represents the current network
        /// </summary>
        public enum ACNetwork
        {
            /// <summary>
            /// Current network frequency is 60Hz
            /// </summary>
            Net_60Hz,

            // Current Network frequency is 50Hz
            Net_50Hz
        };

        /// <summary>
        /// Group numbers passed to the properties' Translation attributes, so properties with the
        /// same value share a group: function selection 5, start/stop 4, rectifier/inverter current
        /// loop 3, DC bus voltage control 2, buck-boost chopper 1.
        /// </summary>
        public const int FunctionSelectionOrder = 5;
        public const int FunctionSettingsOrder = 4;
        public const int PWMRectifierInverterOrder = 3;
        public const int DCVoltageControlOrder = 2;
        public const int BuckBoostChopperOrder = 1;

        /// <summary>
        /// Fully qualified name of the Strings resource class in the imported translation
        /// namespace; every Translation attribute below uses it to look up its label keys.
        /// </summary>
        private const string StringsTypeName = "RaltaLia.Instruments.LVPwmRectifier.Resources.Translation.Strings";

        /// <summary>
        /// Backing field of PwmRectifierType; UpdateInterface reads this field directly, while the
        /// knob updaters read the same setting through this["PwmRectifierType"].Value.
        /// </summary>
        private LVEmsPwmRectifier.FunctionType pwmRectifierType = LVEmsPwmRectifier.FunctionType.AdjustableDC;
        /// <summary>
        /// Target active current; OnActiveCurrentTick ramps the sent value toward it.
        /// </summary>
        private float activeCurrentCommand = 0.0f;

        /// <summary>
        /// Value actually sent by OnActiveCurrentTick while ramping; each tick moves it by
        /// CURRENT_STEP_MAX, 0.2, toward the target.
        /// </summary>
        private float tempActiveCurrentCmd = 0.0f;
        private const float CURRENT_STEP_MAX = 0.2f;

        /// <summary>
        /// Last target the ramp reached; the sign of (target - last) sets the direction of each
        /// step, so it must be reset to 0 whenever the ramp is abandoned.
        /// </summary>
        private float lastActiveCurrentCmd = 0.0f;
        private float reactiveCurrentCommand = 0.0f;
        private float tempReactiveCurrentCmd = 0.0f;
        private float lastReactiveCurrentCmd = 0.0f;
        private int phaseAjuster = 0;
        /// <summary>
        /// Backing field of StartStop; the range timer forces it to Stopped while input ranges do
        /// not match the function.
        /// </summary>
        private StartStopStatus startStop = StartStopStatus.Stopped;
        /// <summary>
        /// Polls the controller's input ranges once per second; created in the constructor but
        /// started only when the function type changes.
        /// </summary>
        private System.Timers.Timer rangeTimer = null;
        /// <summary>
        /// Set when the function changes, or through FctChanged, and cleared by the next range
        /// tick, so the range prompt or silent range request happens at most once per change.
        /// </summary>
        private bool fctChanged = false;
        /// <summary>
        /// Stored and returned only through SetACNetwork and GetACNetwork.
        /// </summary>
        private LVEmsGlobal.ACNetwork acNetwork;
        /// <summary>
        /// Defaults of the loop gains, DC bus voltage and duty cycle; OnSettingsChanged writes the
        /// same numbers back whenever the function type changes, so both places must be edited
        /// together.
        /// </summary>
        private float activeCurrentKp = 0.3f;
        private float activeCurrentKi = 4f;
        private float reactiveCurrentKp = 0.3f;
        private float reactiveCurrentKi = 4f;
        private float dcBusVoltage = 200;
        private float controllerKp = 3;
        private float controllerKi = 4;
        private float dutyCycle = 25;
        /// <summary>
        /// Index of the EMS DAI controller instance to drive; -1 until SetModule9063Index is
        /// called, and passed to GetMultiInstanceOf on every lookup.
        /// </summary>
        private int module9063Index = -1;
        /// <summary>
        /// True only while the opened DAI module is the one whose index matches module9063Index;
        /// decides whether a range mismatch asks the user or requests the change silently.
        /// </summary>
        private bool daiOpened = false;

        /// <summary>
        /// Timers whose ticks drive the active and reactive current ramps; each tick handler stops
        /// its own timer once the target is reached or the rectifier is stopped.
        /// </summary>
        private System.Timers.Timer timerActiveCurrent = null;
        private System.Timers.Timer timerReactiveCurrent = null;

        #endregion // Members

        #region Member functions

        /// <summary>
        /// Registers the setting change handlers and creates the range check timer
        /// </summary>
        public LVPwmRectifierSettings()
        {
            // If a setting changed, write it and update the interface
            this["PwmRectifierType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            // Thirteen settings in this block route to OnSettingsChanged; a new property needs its
            // own registration here and a case in WriteSetting to reach the hardware.
            this["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ActiveCurrentCommand"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            this["ReactiveCurrentCommand"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            this["PhaseAjuster"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            this["ActiveCurrentKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ActiveCurrentKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ReactiveCurrentKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ReactiveCurrentKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["DCBusVoltage"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ControllerKp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["ControllerKi"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            this["DutyCycle"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            // Interval is 1000 ms; the timer is not started here, and OnSettingsChanged sets its
            // SynchronizingObject to the form before the first start so Elapsed runs on the UI
            // thread, where the handler touches controls and shows a MessageBox.
            rangeTimer = new System.Timers.Timer();
            rangeTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerRange);
            rangeTimer.Interval = 1000;
        }

        #endregion // Member functions

        #region Properties

        ///<summary>
        ///The selected PWM rectifier function.
        ///</summary>
        [DefaultValue(LVEmsPwmRectifier.FunctionType.AdjustableDC)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, FunctionSelectionOrder, "LKEY_124", "LKEY_123", "")]
        public LVEmsPwmRectifier.FunctionType PwmRectifierType
        {
            get
            {
                return pwmRectifierType;
            }
            set
            {
                pwmRectifierType = value;
            }
        }

        /// <summary>
        /// Active current command, limited to -1.5 to 1.5 and shown with two decimals; in
        /// adjustable DC mode the first knob mirrors it.
        /// </summary>
        [DefaultValue(0f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "ActiveCurrentCommand", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), -1.5f, 1.5f, "0.00", false)]
        public float ActiveCurrentCommand
        {
            get
            {
                return activeCurrentCommand;
            }
            set
            {
                activeCurrentCommand = value;
            }
        }

        /// <summary>
        /// Reactive current command, limited to -1.5 to 1.5; its CoarseStep becomes the second
        /// knob's fine step in adjustable DC mode.
        /// </summary>
        [DefaultValue(0f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "ReactiveCurrentCommand", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), -1.5f, 1.5f, "0.00", false)]
        public float ReactiveCurrentCommand
        {
            get
            {
                return reactiveCurrentCommand;
            }
            set
            {
                reactiveCurrentCommand = value;
            }
        }

        ///<summary>
        ///The selected PWMRectifier StartStop mode.
        ///Started or stopped.
        ///</summary>
        [DefaultValue(StartStopStatus.Stopped)]
        [TypeConverter(typeof(EnumerationConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, FunctionSettingsOrder, "LKEY_125", "LKEY_129", "")]
        public StartStopStatus StartStop
        {
            get
            {
                return startStop;
            }
            set
            {
                startStop = value;
            }
        }

        /// <summary>
        /// Phase adjustment as a whole number from -90 to 90, in steps of 1.
        /// </summary>
        [DefaultValue(0)]
        [TypeConverter(typeof(IntTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "PhaseAjuster", "")]
        [Step(1, 1), Validation(typeof(int), -90, 90, "0", false)]
        public int PhaseAjuster
        {
            get
            {
                return phaseAjuster;
            }
            set
            {
                phaseAjuster = value;
            }
        }

        /// <summary>
        /// Proportional gain of the active current loop, 0 to 10; reset to 0.3 on every function
        /// change.
        /// </summary>
        [DefaultValue(0.3f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "ActiveCurrentKp", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 0f, 10f, "0.00", false)]
        public float ActiveCurrentKp
        {
            get
            {
                return activeCurrentKp;
            }
            set
            {
                activeCurrentKp = value;
            }
        }

        /// <summary>
        /// Integral gain of the active current loop, 0 to 200; reset to 4 on every function change.
        /// </summary>
        [DefaultValue(4f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "ActiveCurrentKi", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 0f, 200f, "0.00", false)]
        public float ActiveCurrentKi
        {
            get
            {
                return activeCurrentKi;
            }
            set
            {
                activeCurrentKi = value;
            }
        }

        /// <summary>
        /// Proportional gain of the reactive current loop, 0 to 10; reset to 0.3 on every function
        /// change.
        /// </summary>
        [DefaultValue(0.3f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "ReactiveCurrentKp", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 0f, 10f, "0.00", false)]
        public float ReactiveCurrentKp
        {
            get
            {
                return reactiveCurrentKp;
            }
            set
            {
                reactiveCurrentKp = value;
            }
        }

        /// <summary>
        /// Integral gain of the reactive current loop, 0 to 200; reset to 4 on every function
        /// change.
        /// </summary>
        [DefaultValue(4f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, PWMRectifierInverterOrder, "FctPWMRectifierInverter", "ReactiveCurrentKi", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 0f, 200f, "0.00", false)]
        public float ReactiveCurrentKi
        {
            get
            {
                return reactiveCurrentKi;
            }
            set
            {
                reactiveCurrentKi = value;
            }
        }

        /// <summary>
        /// DC bus voltage command, 150 to 250 with one decimal; grouped under DC voltage control
        /// and visible only in chopper mode.
        /// </summary>
        [DefaultValue(200f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, DCVoltageControlOrder, "FctDCBusVoltageControl", "DCBusVoltageCommand", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 150f, 250f, "0.0", false)]
        public float DCBusVoltage
        {
            get
            {
                return dcBusVoltage;
            }
            set
            {
                dcBusVoltage = value;
            }
        }

        /// <summary>
        /// Proportional gain of the DC bus voltage controller, 0 to 10; visible only in chopper
        /// mode.
        /// </summary>
        [DefaultValue(3f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, DCVoltageControlOrder, "FctDCBusVoltageControl", "ControllerKp", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 0f, 10f, "0.00", false)]
        public float ControllerKp
        {
            get
            {
                return controllerKp;
            }
            set
            {
                controllerKp = value;
            }
        }

        /// <summary>
        /// Integral gain of the DC bus voltage controller, 0 to 200; visible only in chopper mode.
        /// </summary>
        [DefaultValue(4f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, DCVoltageControlOrder, "FctDCBusVoltageControl", "ControllerKi", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 0f, 200f, "0.00", false)]
        public float ControllerKi
        {
            get
            {
                return controllerKi;
            }
            set
            {
                controllerKi = value;
            }
        }

        /// <summary>
        /// Chopper duty cycle, 10 to 40 with one decimal; in chopper mode the first knob takes its
        /// limits from this setting's Bottom and Up.
        /// </summary>
        [DefaultValue(25f)]
        [TypeConverter(typeof(FloatTypeConverter))]
        [Browsable(true)]
        [ReadOnly(false)]
        [Localizable(true)]
        [Translation(StringsTypeName, BuckBoostChopperOrder, "FctBuckBoostChopper", "DutyCycle", "")]
        [Step(0.1f, 0.01f), Validation(typeof(float), 10f, 40f, "0.0", false)]
        public float DutyCycle
        {
            get
            {
                return dutyCycle;
            }
            set
            {
                dutyCycle = value;
            }
        }

        /// <summary>
        /// Write-only; setting it true makes the next range tick prompt for, or silently request, a
        /// range update if the ranges do not match.
        /// </summary>
        public bool FctChanged
        {
            set
            {
                fctChanged = value;
            }
        }

        #endregion // Properties
        #region Functions

        /// <summary>
        /// Write the specified setting.
        /// </summary>
        /// <param name="name">setting name</param>
        public override void WriteSetting(string name)
        {
            // The module, form and controller are looked up again on every call, so the controller
            // used always follows the current module9063Index.
            LVPwmRectifierModule module = LVPwmRectifier.GetApp().Module as LVPwmRectifierModule;
            LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)module.ModuleForm;
            IFactory factory = module.AcqFactory;
            IEmsDaiController emsDaiController = factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index) as IEmsDaiController;
            LVEmsGlobal.ErrorType error = LVEmsGlobal.ErrorType.NO_ERROR;

            // Each case reads the value from the setting collection rather than from the backing
            // field and passes it to one controller setter; unknown names fall through and write
            // nothing.
            switch (name)
            {
                case "PwmRectifierType":
                    emsDaiController.SetPwmRectifierType((LVEmsPwmRectifier.FunctionType)this["PwmRectifierType"].Value);
                    break;
                case "PhaseAjuster":
                    emsDaiController.SetPwmRectifierPhaseAjuster((int)this["PhaseAjuster"].Value);
                    break;
                case "ActiveCurrentKp":
                    emsDaiController.SetPwmRectifierActiveCurrentKp((float)this["ActiveCurrentKp"].Value);
                    break;
                case "ActiveCurrentKi":
                    emsDaiController.SetPwmRectifierActiveCurrentKi((float)this["ActiveCurrentKi"].Value);
                    break;
                case "ReactiveCurrentKp":
                    emsDaiController.SetPwmRectifierReactiveCurrentKp((float)this["ReactiveCurrentKp"].Value);
                    break;
                case "ReactiveCurrentKi":
                    emsDaiController.SetPwmRectifierReactiveCurrentKi((float)this["ReactiveCurrentKi"].Value);
                    break;
                case "DCBusVoltage":
                    emsDaiController.SetPwmRectifierDCBusVoltage((float)this["DCBusVoltage"].Value);
                    break;
                case "ControllerKp":
                    emsDaiController.SetPwmRectifierControllerKp((float)this["ControllerKp"].Value);
                    break;
                case "ControllerKi":
                    emsDaiController.SetPwmRectifierControllerKi((float)this["ControllerKi"].Value);
                    break;
                case "DutyCycle":
                    emsDaiController.SetPwmRectifierDutyCycle((float)this["DutyCycle"].Value);
                    break;
                // Only the power switch reports an error; on failure the setting is put back to
                // Stopped, and the error is raised on the form after the switch.
                case "StartStop":
                    error = emsDaiController.SetPwmRectifierPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.Started);
                    if (error != LVEmsGlobal.ErrorType.NO_ERROR)
                        this["StartStop"].Value = StartStopStatus.Stopped;
                    break;
                case "ActiveCurrentCommand":
                    emsDaiController.SetPwmRectifierActiveCurrentCommand((float)this["ActiveCurrentCommand"].Value);
                    break;
                case "ReactiveCurrentCommand":
                    emsDaiController.SetPwmRectifierReactiveCurrentCommand((float)this["ReactiveCurrentCommand"].Value);
                    break;
                // "Refresh" has no property of its own; passing it asks the controller to refresh
                // the rectifier.
                case "Refresh":
                    emsDaiController.RefreshPwmRectifier();
                    break;
                default:
                    break;
            }

            // error stays NO_ERROR for every case except a failed StartStop, so only a failed
            // power switch reaches the form.
            if (error != LVEmsGlobal.ErrorType.NO_ERROR)
                form.RaiseError(error);
        }

        /// <summary>
        /// Write all PWM rectifier parameters to the hardware.
        /// </summary>
        public override void WriteAllSettings()
        {
            // Sends the function type first, then the power state and both current commands, then
            // phase and gains; a failed power switch reverts StartStop to Stopped and shows an
            // error, while the remaining writes still run.
            WriteSetting("PwmRectifierType");
            WriteSetting("StartStop");
            WriteSetting("ActiveCurrentCommand");
            WriteSetting("ReactiveCurrentCommand");

            WriteSetting("PhaseAjuster");
            WriteSetting("ActiveCurrentKp");
            WriteSetting("ActiveCurrentKi");
            WriteSetting("ReactiveCurrentKp");
            WriteSetting("ReactiveCurrentKi");
            WriteSetting("DCBusVoltage");
            WriteSetting("ControllerKp");
            WriteSetting("ControllerKi");
            WriteSetting("DutyCycle");

        }

        /// <summary>
        /// Sets the available packages.
        /// </summary>
        /// <param name="package">package</param>
        public void SetPackages(int[] package)
        {
            // Builds the allowed function list from the device packages; when the PWM rectifier
            // package is inactive the list is an empty array, so no function can be chosen.
            int nNewSize = 0;
            int i;
            Module9063Packages devicePacks = new Module9063Packages(package);

            if (devicePacks.PWMRectifierActive == true)
                nNewSize += Module9063Packages.BasePackPWMRectifier.Length;

            // Array size equals the number of entries in BasePackPWMRectifier when active, else 0;
            // for example a base pack of two entries gives a two-slot array filled from offset 0.
            this["PwmRectifierType"].AllowedEnumValues = new object[nNewSize];
            i = 0;
            if (devicePacks.PWMRectifierActive == true)
            {
                Module9063Packages.BasePackPWMRectifier.CopyTo(this["PwmRectifierType"].AllowedEnumValues, i);
                i += Module9063Packages.BasePackPWMRectifier.Length;
            }
            // After the allowed list is rebuilt, the selection is forced back to AdjustableDC so
            // it is one of the allowed values.
            if (devicePacks.PWMRectifierActive == true)
                this["PwmRectifierType"].Value = LVEmsPwmRectifier.FunctionType.AdjustableDC;
        }


        #region public functions

        /// <summary>
        /// Gets the AC network power source frequency value.
        /// </summary>
        /// <returns>AC network power source frequency</returns>
        public LVEmsGlobal.ACNetwork GetACNetwork()
        {
            return acNetwork;
        }

        /// <summary>
        /// Sets the AC network power source frequency value.
        /// </summary>
        /// <param name="networkFreq">AC network power source frequency</param>
        public void SetACNetwork(LVEmsGlobal.ACNetwork networkFreq)
        {
            acNetwork = networkFreq;
        }

        /// <summary>
        /// Sets the index of the EMS Dai module.
        /// This index will be used to link the current EMS DAI module and the 
        /// PwmRectifier module instance
        /// </summary>
        /// <param name="index">EMS Dai module index</param>
        public void SetModule9063Index(int index)
        {
            // Must be set before any write or timer tick, since every controller lookup and the
            // daiOpened test use this index.
            module9063Index = index;
        }
        /// <summary>
        /// Sets the status of the EMS Dai as opened.
        /// </summary>
        /// <param name="moduleIndex">EMS Dai module Index</param>
        public void SetDAIOpened(int moduleIndex)
        {
            // Any open notice counts only for the matching module; with module9063Index 2,
            // SetDAIOpened(1) sets daiOpened to false.
            daiOpened = moduleIndex == module9063Index;
        }

        /// <summary>
        /// Sets the status of the EMS Dai module as closed.
        /// </summary>
        public void SetDAIClosed()
        {
            daiOpened = false;
        }
        #endregion
        /// <summary>
        /// Writes a changed setting and updates the interface.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">changed setting</param>
        protected void OnSettingsChanged(object sender, SettingEventArgs args)
        {
            // The value goes to the hardware first; the rest of this method only syncs the UI, and
            // for a function change resets dependent settings.
            LVPwmRectifierModule module = LVPwmRectifier.GetApp().Module as LVPwmRectifierModule;
            LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)module.ModuleForm;

            this.WriteSetting(args.Setting.Name);

            switch (args.Setting.Name)
            {
                case "ActiveCurrentCommand":
                    // In adjustable DC mode the first knob shows the active current command, so
                    // its position is updated to match.
                    form.PwmRectifierGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["ActiveCurrentCommand"].Value);
                    break;
                case "ReactiveCurrentCommand":
                    form.PwmRectifierGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["ReactiveCurrentCommand"].Value);
                    break;
                // These settings have no knob, so only the hardware write above is needed.
                case "StartStop":
                case "PhaseAjuster":
                case "ActiveCurrentKp":
                case "ActiveCurrentKi":
                case "ReactiveCurrentKp":
                case "ReactiveCurrentKi":
                case "DCBusVoltage":
                case "ControllerKp":
                case "ControllerKi":
                    break;
                case "DutyCycle":
                    // In chopper mode the first knob shows the duty cycle, so duty cycle changes
                    // move the same knob that shows active current in adjustable DC mode.
                    form.PwmRectifierGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["DutyCycle"].Value);
                    break;
                case "PwmRectifierType":

                    // The range timer is stopped while the function switches and is attached to
                    // the form so its handler runs on the UI thread.
                    rangeTimer.Stop();
                    rangeTimer.SynchronizingObject = form;
                    // Raised before the defaults below are written so the next range tick treats
                    // this as a fresh function change and may prompt or request ranges.
                    fctChanged = true;
                    form.DiagramPanel.UpdateDiagram();
                    // Gains, DC bus voltage and duty cycle return to the same defaults as the
                    // field initializers on every function change.
                    this["ActiveCurrentKp"].Value = 0.3f;
                    this["ActiveCurrentKi"].Value = 4f;
                    this["ReactiveCurrentKp"].Value = 0.3f;
                    this["ReactiveCurrentKi"].Value = 4f;
                    this["DCBusVoltage"].Value = 200f;
                    this["ControllerKp"].Value = 3f;
                    this["ControllerKi"].Value = 4f;
                    this["DutyCycle"].Value = 25f;
                    switch ((LVEmsPwmRectifier.FunctionType)this["PwmRectifierType"].Value)
                    {
                        // Both known functions clear the current commands, restore the ±1.5 limits
                        // and force the rectifier to Stopped before range polling resumes.
                        case LVEmsPwmRectifier.FunctionType.AdjustableDC:
                            this["ActiveCurrentCommand"].Value = 0f;
                            this["ActiveCurrentCommand"].Up = 1.5f;
                            this["ActiveCurrentCommand"].Bottom = -1.5f;
                            this["ReactiveCurrentCommand"].Value = 0f;
                            this["ReactiveCurrentCommand"].Up = 1.5f;
                            this["ReactiveCurrentCommand"].Bottom = -1.5f;
                            this["StartStop"].Value = StartStopStatus.Stopped;

                            rangeTimer.Start();
                            break;
                        case LVEmsPwmRectifier.FunctionType.Chopper:
                            this["ActiveCurrentCommand"].Value = 0f;
                            this["ActiveCurrentCommand"].Up = 1.5f;
                            this["ActiveCurrentCommand"].Bottom = -1.5f;
                            this["ReactiveCurrentCommand"].Value = 0f;
                            this["ReactiveCurrentCommand"].Up = 1.5f;
                            this["ReactiveCurrentCommand"].Bottom = -1.5f;
                            this["StartStop"].Value = StartStopStatus.Stopped;

                            rangeTimer.Start();
                            break;
                        // For any other function the range timer stays stopped, so Start/Stop is
                        // not locked or unlocked by range polling.
                        default:
                            break;
                    }
                    // Visibility and knob layout are rebuilt last, after all values have been
                    // reset.
                    this.UpdateInterface();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides every tunable setting, then shows only those used by the current function; any
        /// other function type leaves them all hidden, and the knobs are then reconfigured.
        /// </summary>
        private void UpdateInterface()
        {
            LVPwmRectifierModule module = LVPwmRectifier.GetApp().Module as LVPwmRectifierModule;
            LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)module.ModuleForm;

            // Hide everything
            this["ActiveCurrentCommand"].Visible = false;
            this["ReactiveCurrentCommand"].Visible = false;
            this["PhaseAjuster"].Visible = false;
            this["ActiveCurrentKp"].Visible = false;
            this["ActiveCurrentKi"].Visible = false;
            this["ReactiveCurrentKp"].Visible = false;
            this["ReactiveCurrentKi"].Visible = false;
            this["DCBusVoltage"].Visible = false;
            this["ControllerKp"].Visible = false;
            this["ControllerKi"].Visible = false;
            this["DutyCycle"].Visible = false;

            // Updates the visibility based on the selected settings.
            switch (pwmRectifierType)
            {
                case LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    this["ActiveCurrentCommand"].Visible = true;
                    this["ReactiveCurrentCommand"].Visible = true;
                    this["PhaseAjuster"].Visible = true;
                    this["ActiveCurrentKp"].Visible = true;
                    this["ActiveCurrentKi"].Visible = true;
                    this["ReactiveCurrentKp"].Visible = true;
                    this["ReactiveCurrentKi"].Visible = true;
                    break;
                // Chopper mode shows everything except the active current command, adding the DC
                // bus voltage controller and the duty cycle.
                case LVEmsPwmRectifier.FunctionType.Chopper:
                    this["ReactiveCurrentCommand"].Visible = true;
                    this["PhaseAjuster"].Visible = true;
                    this["ActiveCurrentKp"].Visible = true;
                    this["ActiveCurrentKi"].Visible = true;
                    this["ReactiveCurrentKp"].Visible = true;
                    this["ReactiveCurrentKi"].Visible = true;

                    this["DCBusVoltage"].Visible = true;
                    this["ControllerKp"].Visible = true;
                    this["ControllerKi"].Visible = true;
                    this["DutyCycle"].Visible = true;
                    break;
            }

            // Knobs are configured after the visibility pass and before the panel relays out knobs
            // and meters, so the layout sees the final knob states.
            UpdateFirstKnobSetting();
            UpdateSecondKnobSetting();

            form.PwmRectifierGraphicPanel.UpdateKnobsAndMetersPosition();
        }

        /// <summary>
        /// Resets the first knob to a hidden 0 to 100 range with step 1, then reconfigures and
        /// shows it for adjustable DC (active current) or chopper (duty cycle); other functions
        /// leave it hidden.
        /// </summary>
        private void UpdateFirstKnobSetting()
        {
            LVPwmRectifierModule module = LVPwmRectifier.GetApp().Module as LVPwmRectifierModule;
            LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)module.ModuleForm;
            LVEmsPwmRectifier.FunctionType pwmRectifierType = (LVEmsPwmRectifier.FunctionType)this["PwmRectifierType"].Value;
            Type resType = typeof(Strings);

            // Hide everything
            form.PwmRectifierGraphicPanel.FirstKnobGrpBox.Hide();
            form.PwmRectifierGraphicPanel.FirstKnobButton.MinValue = 0;
            form.PwmRectifierGraphicPanel.FirstKnobButton.MinText = "0";
            form.PwmRectifierGraphicPanel.FirstKnobButton.MaxValue = 100;
            form.PwmRectifierGraphicPanel.FirstKnobButton.MaxText = "100";
            form.PwmRectifierGraphicPanel.FirstKnobButton.FineStep = 1;

            switch (pwmRectifierType)
            {
                case LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    // The setting limits are set to ±1.5 to match the knob range below.
                    this["ActiveCurrentCommand"].Up = 1.5f;
                    this["ActiveCurrentCommand"].Bottom = -1.5f;

                    form.PwmRectifierGraphicPanel.FirstKnobButton.MinValue = -1.5f;
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MinText = "-1.5";
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MaxValue = 1.5f;
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MaxText = "1.5";
                    form.PwmRectifierGraphicPanel.FirstKnobButton.FineStep = 0.1f;

                    form.PwmRectifierGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["ActiveCurrentCommand"].Value);
                    // The group box caption comes from the ActiveCurrentCommand resource key, set
                    // through a thread-safe helper.
                    LVThreadSafe.SetPropertyFromResKey(form.PwmRectifierGraphicPanel.FirstKnobGrpBox, resType , "ActiveCurrentCommand", "Text", null);
                    form.PwmRectifierGraphicPanel.FirstKnobGrpBox.Show();
                    break;

                case LVEmsPwmRectifier.FunctionType.Chopper:
                    // The knob range follows the duty cycle setting's own limits, 10 to 40 by its
                    // validation, so changing those limits changes the knob too.
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MinValue = (float)this["DutyCycle"].Bottom;
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MinText = this["DutyCycle"].Bottom.ToString();
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MaxValue = (float)this["DutyCycle"].Up;
                    form.PwmRectifierGraphicPanel.FirstKnobButton.MaxText = this["DutyCycle"].Up.ToString();
                    form.PwmRectifierGraphicPanel.FirstKnobButton.FineStep = 0.1f;

                    form.PwmRectifierGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["DutyCycle"].Value);
                    LVThreadSafe.SetPropertyFromResKey(form.PwmRectifierGraphicPanel.FirstKnobGrpBox, resType , "DutyCycle", "Text", null);
                    form.PwmRectifierGraphicPanel.FirstKnobGrpBox.Show();
                    break;

            }
        }

        /// <summary>
        /// Resets the second knob to a hidden 0 to 120 range; only adjustable DC shows it, bound to
        /// the reactive current command, so in chopper mode that command is editable only in the
        /// settings grid.
        /// </summary>
        private void UpdateSecondKnobSetting()
        {
            LVPwmRectifierModule module = LVPwmRectifier.GetApp().Module as LVPwmRectifierModule;
            LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)module.ModuleForm;
            LVEmsPwmRectifier.FunctionType pwmRectifierType = (LVEmsPwmRectifier.FunctionType)this["PwmRectifierType"].Value;
            Type resType = typeof(Strings);

            // Hide everything
            form.PwmRectifierGraphicPanel.SecondKnobGrpBox.Hide();
            form.PwmRectifierGraphicPanel.SecondKnobButton.MinValue = 0;
            form.PwmRectifierGraphicPanel.SecondKnobButton.MinText = "0";
            form.PwmRectifierGraphicPanel.SecondKnobButton.MaxValue = 120;
            form.PwmRectifierGraphicPanel.SecondKnobButton.MaxText = "120";

            switch (pwmRectifierType)
            {
                case LVEmsPwmRectifier.FunctionType.AdjustableDC:
                    // The knob's fine step is taken from the setting's coarse step, converted to
                    // float.
                    form.PwmRectifierGraphicPanel.SecondKnobButton.FineStep = Convert.ToSingle(this["ReactiveCurrentCommand"].CoarseStep);
                    this["ReactiveCurrentCommand"].Up = 1.5f;
                    this["ReactiveCurrentCommand"].Bottom = -1.5f;
                    form.PwmRectifierGraphicPanel.SecondKnobButton.MinValue = -1.5f;
                    form.PwmRectifierGraphicPanel.SecondKnobButton.MinText = "-1.5";
                    form.PwmRectifierGraphicPanel.SecondKnobButton.MaxValue = 1.5f;
                    form.PwmRectifierGraphicPanel.SecondKnobButton.MaxText = "1.5";

                    form.PwmRectifierGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["ReactiveCurrentCommand"].Value);
                    LVThreadSafe.SetPropertyFromResKey(form.PwmRectifierGraphicPanel.SecondKnobGrpBox, resType , "ReactiveCurrentCommand", "Text", null);
                    form.PwmRectifierGraphicPanel.SecondKnobGrpBox.Show();
                    break;
            }
        }

        /// <summary>
        /// Runs once per second after a function change: checks the controller's input ranges
        /// against what the function needs and locks or unlocks Start/Stop accordingly.
        /// </summary>
        private void OnTimerRange(Object source, System.Timers.ElapsedEventArgs e)
        {
            LVPwmRectifier app = (LVPwmRectifier)LVPwmRectifier.GetApp(typeof(LVPwmRectifier));
            LVModule module = LVPwmRectifier.GetApp().Module;
            LVPwmRectifierModuleForm form = (LVPwmRectifierModuleForm)module.ModuleForm;
            LVEmsPwmRectifier.FunctionType functionTypeSelected = (LVEmsPwmRectifier.FunctionType)this["PwmRectifierType"].Value;
            IFactory factory = module.AcqFactory;
            IEmsDaiController emsDaiController = factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index) as IEmsDaiController;

            // Stopped for the length of the handler so no further tick fires while the check or a
            // modal dialog is in progress; restarted at the end.
            rangeTimer.Stop();
            // Set the current thread's culture.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(LVLanguage.GetLanguage());

            // Voltage ranges of channels 0 to 3 and current ranges of channels 0 to 3 are read on
            // every tick.
            LVEmsGlobal.InputRangeE rangeE1 = emsDaiController.GetInputRangeSettingE(0);
            LVEmsGlobal.InputRangeE rangeE2 = emsDaiController.GetInputRangeSettingE(1);
            LVEmsGlobal.InputRangeE rangeE3 = emsDaiController.GetInputRangeSettingE(2);
            LVEmsGlobal.InputRangeE rangeE4 = emsDaiController.GetInputRangeSettingE(3);
            LVEmsGlobal.InputRangeI rangeI1 = emsDaiController.GetInputRangeSettingI(0);
            LVEmsGlobal.InputRangeI rangeI2 = emsDaiController.GetInputRangeSettingI(1);
            LVEmsGlobal.InputRangeI rangeI3 = emsDaiController.GetInputRangeSettingI(2);
            LVEmsGlobal.InputRangeI rangeI4 = emsDaiController.GetInputRangeSettingI(3);

            // Adjustable DC needs all four voltage inputs at AC300 and current inputs 2 to 4 at
            // AC8A; current input 1 is not checked for this function.
            if (functionTypeSelected == LVEmsPwmRectifier.FunctionType.AdjustableDC)
            {
                if (rangeE1 != LVEmsGlobal.InputRangeE.AC300 || rangeE2 != LVEmsGlobal.InputRangeE.AC300 || rangeE3 != LVEmsGlobal.InputRangeE.AC300 || rangeE4 != LVEmsGlobal.InputRangeE.AC300 ||
                    rangeI2 != LVEmsGlobal.InputRangeI.AC8A || rangeI3 != LVEmsGlobal.InputRangeI.AC8A || rangeI4 != LVEmsGlobal.InputRangeI.AC8A)
                {
                    // On a mismatch the rectifier is forced to Stopped and Start/Stop is locked in
                    // both the settings grid and the panel button until the ranges match.
                    if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stopped)
                        this["StartStop"].Value = StartStopStatus.Stopped;
                    this["StartStop"].ReadOnly = true;
                    form.PwmRectifierGraphicPanel.ButtonStartStop.Enabled = false;
                    // Range settings changed and the button is not pressed
                    if (fctChanged)
                    {
                        this.fctChanged = false;

                        // Ask for range changing if the button was pressed once
                        if (daiOpened == true)
                        {
                            string msg = Strings.WarningRangeE1HE2HE3HE4HI2LI3LI4L + "\n\n" + Strings.RangeChangingOption;
                            DialogResult dialogResult = MessageBox.Show(form, msg, Strings.LKEY_120, MessageBoxButtons.YesNo);
                            // If the user answers No, nothing is requested and fctChanged is
                            // already cleared, so no further prompt appears until the function
                            // changes again.
                            if (dialogResult == DialogResult.Yes)
                                app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.RangeE1E2E3E4I2I3I4);
                        }
                        // If button not pressed, change silently
                        else
                            app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.RangeE1E2E3E4I2I3I4);
                    }
                }
                else
                {
                    // Ranges match, so Start/Stop is unlocked.
                    this["StartStop"].ReadOnly = false;
                    form.PwmRectifierGraphicPanel.ButtonStartStop.Enabled = true;
                }
            }
            else if (functionTypeSelected == LVEmsPwmRectifier.FunctionType.Chopper)
            {
                // Chopper needs all four voltage inputs at AC300 and all four current inputs at
                // AC8A, including current input 1.
                if (rangeE1 != LVEmsGlobal.InputRangeE.AC300 || rangeE2 != LVEmsGlobal.InputRangeE.AC300 || rangeE3 != LVEmsGlobal.InputRangeE.AC300 || rangeE4 != LVEmsGlobal.InputRangeE.AC300 ||
                    rangeI1 != LVEmsGlobal.InputRangeI.AC8A || rangeI2 != LVEmsGlobal.InputRangeI.AC8A || rangeI3 != LVEmsGlobal.InputRangeI.AC8A || rangeI4 != LVEmsGlobal.InputRangeI.AC8A)
                {
                    if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.Stopped)
                        this["StartStop"].Value = StartStopStatus.Stopped;
                    this["StartStop"].ReadOnly = true;
                    form.PwmRectifierGraphicPanel.ButtonStartStop.Enabled = false;
                    // Range settings changed and the button is not pressed
                    if (fctChanged)
                    {
                        this.fctChanged = false;

                        // Ask for range changing if the button was pressed once
                        if (daiOpened == true)
                        {
                            // Same flow as adjustable DC, but the warning and the range request
                            // include current input 1.
                            string msg = Strings.WarningRangeE1HE2HE3HE4HI1LI2LI3LI4L + "\n\n" + Strings.RangeChangingOption;
                            DialogResult dialogResult = MessageBox.Show(form, msg, Strings.LKEY_120, MessageBoxButtons.YesNo);
                            if (dialogResult == DialogResult.Yes)
                                app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.RangeE1E2E3E4I1I2I3I4);
                        }
                        // If button not pressed, change silently
                        else
                            app.SendRangeUpdateNeeded(LVEmsGlobal.RangeSelection.RangeE1E2E3E4I1I2I3I4);
                    }
                }
                else
                {
                    this["StartStop"].ReadOnly = false;
                    form.PwmRectifierGraphicPanel.ButtonStartStop.Enabled = true;
                }
            }
            else
            {
                // Functions other than the two known ones never lock Start/Stop.
                this["StartStop"].ReadOnly = false;
                form.PwmRectifierGraphicPanel.ButtonStartStop.Enabled = true;
            }
            // Restarting here keeps polling once per second; fctChanged is cleared on every path
            // so a later mismatch does not prompt again.
            rangeTimer.Start();
            fctChanged = false;
        }
        /// <summary>
        /// Active Current Timer Event Handling
        /// </summary>
        /// <param name="sender">The timer</param>
        /// <param name="e">Event arguments</param>
        private void OnActiveCurrentTick(object sender, EventArgs e)
        {
            // Steps the sent active current by 0.2 toward activeCurrentCommand each tick; for
            // example, from last 0 to a target of 0.5 it sends 0.2, 0.4, then 0.6 passes 0.5, so
            // 0.5 is sent and the timer stops.
            LVModule module = LVPwmRectifier.GetApp().Module;
            IFactory factory = module.AcqFactory;
            IEmsDaiController emsDaiController = factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index) as IEmsDaiController;

            // Increase or decrease the reference current
            tempActiveCurrentCmd += Math.Sign(activeCurrentCommand - lastActiveCurrentCmd) * CURRENT_STEP_MAX;

            // If the command is reached or passed, accept the command
            if ((activeCurrentCommand >= lastActiveCurrentCmd && tempActiveCurrentCmd >= activeCurrentCommand) ||
                (activeCurrentCommand <= lastActiveCurrentCmd && tempActiveCurrentCmd <= activeCurrentCommand))
            {
                // Clamps any overshoot to the exact target and records it as the new start point
                // for the next ramp.
                tempActiveCurrentCmd = activeCurrentCommand;
                lastActiveCurrentCmd = activeCurrentCommand;
                timerActiveCurrent.Stop();
            }

            // A stopped rectifier ends the ramp and resets both values, so 0 is sent and the next
            // ramp starts from 0.
            if ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Stopped)
            {
                timerActiveCurrent.Stop();
                tempActiveCurrentCmd = 0;
                lastActiveCurrentCmd = 0;
            }

            // Sent on every tick, including the final clamped value or the 0 after a stop.
            emsDaiController.SetPwmRectifierActiveCurrentCommand(tempActiveCurrentCmd);
        }
        /// <summary>
        /// Reactive Current Timer Event Handling
        /// </summary>
        /// <param name="sender">The timer</param>
        /// <param name="e">Event arguments</param>
        private void OnReactiveCurrentTick(object sender, EventArgs e)
        {
            // Same ramp as the active current, using the ReactiveCurrentCommand property as the
            // target and its own timer and state fields.
            LVModule module = LVPwmRectifier.GetApp().Module;
            IFactory factory = module.AcqFactory;
            IEmsDaiController emsDaiController = factory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index) as IEmsDaiController;

            // Increase or decrease the reference current
            tempReactiveCurrentCmd += Math.Sign(ReactiveCurrentCommand - lastReactiveCurrentCmd) * CURRENT_STEP_MAX;

            // If the command is reached or passed, accept the command
            if ((ReactiveCurrentCommand >= lastReactiveCurrentCmd && tempReactiveCurrentCmd >= ReactiveCurrentCommand) ||
                (ReactiveCurrentCommand <= lastReactiveCurrentCmd && tempReactiveCurrentCmd <= ReactiveCurrentCommand))
            {
                tempReactiveCurrentCmd = ReactiveCurrentCommand;
                lastReactiveCurrentCmd = ReactiveCurrentCommand;
                timerReactiveCurrent.Stop();
            }

            // Stopping resets the reactive ramp to 0 so a later start ramps up from 0.
            if ((StartStopStatus)this["StartStop"].Value == StartStopStatus.Stopped)
            {
                timerReactiveCurrent.Stop();
                tempReactiveCurrentCmd = 0;
                lastReactiveCurrentCmd = 0;
            }

            // The ramped value, not the final target, is what the controller receives while the
            // ramp is in progress.
            emsDaiController.SetPwmRectifierReactiveCurrentCommand(tempReactiveCurrentCmd);
        }
        #endregion // Functions
    }
}
