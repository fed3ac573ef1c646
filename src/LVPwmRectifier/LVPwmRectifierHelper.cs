/*
 * Copies a PWM rectifier's settings and its form's window geometry to and from a serializable
 * record, so they can be saved and restored. Each constructor does its whole job as it runs. The
 * ref overload fills the record from the settings and the main form. The other pushes a record
 * back into the settings and the form. Restoring is moved onto the form's UI thread, while
 * capturing reads the form from whatever thread calls it.
 */
using RaltaLia.LVDacEms.LVEmsCommon;


namespace RaltaLia.Instruments.LVPwmRectifier
{	
    public class LVPwmRectifierHelper
    {
        public LVPwmRectifierHelper(ref LVPwmRectifierSerializable pwmRectifierSerialize, LVPwmRectifierSettings settings)
        {
            AssignSettingsToValues(settings, ref pwmRectifierSerialize);
        }

        public LVPwmRectifierHelper(LVPwmRectifierSerializable pwmRectifierDeserialize, LVPwmRectifierSettings settings)
        {
            AssignValuesToSettings(settings, pwmRectifierDeserialize);
        }

        /// <summary>
        /// Matches AssignValuesToSettings's signature so that method can queue itself through
        /// BeginInvoke.
        /// </summary>
        private delegate void MethodInvoker_AssignValuesToSettings(LVPwmRectifierSettings settings, LVPwmRectifierSerializable pwmRectifierDeserialize);

        public void AssignValuesToSettings(LVPwmRectifierSettings settings, LVPwmRectifierSerializable pwmRectifierDeserialize)
        {            
            // Off the UI thread the call is queued with BeginInvoke and this invocation returns at
            // once, so the settings change only later, after the caller (such as the constructor)
            // has already returned.
            if(((LVPwmRectifierModuleForm)LVApp.GetApp().MainForm).InvokeRequired)
            {
                ((LVPwmRectifierModuleForm)LVApp.GetApp().MainForm).BeginInvoke(new MethodInvoker_AssignValuesToSettings(AssignValuesToSettings), new object[2] { settings, pwmRectifierDeserialize });

                return;
            }

            LVPwmRectifierModuleForm moduleForm =  (LVPwmRectifierModuleForm)LVApp.GetApp().MainForm;

            // The window geometry is applied before the lock on settings is taken; only the
            // setting writes below are serialized with other code that locks the same settings
            // object.
            moduleForm.Location = pwmRectifierDeserialize.WindowLocation;
            moduleForm.Size = pwmRectifierDeserialize.WindowSize;
            lock (settings)
            {
                // The stored integer is cast back to the enum, reversing the (int) cast in
                // AssignSettingsToValues.
                settings["PwmRectifierType"].Value = (LVEmsPwmRectifier.FunctionType) pwmRectifierDeserialize.PwmRectifierType;
                settings["ActiveCurrentCommand"].Value = (float)pwmRectifierDeserialize.ActiveCurrentCommand;
                settings["ReactiveCurrentCommand"].Value = (float)pwmRectifierDeserialize.ReactiveCurrentCommand;
                settings["PhaseAjuster"].Value = (int)pwmRectifierDeserialize.PhaseAjuster;
                settings["ActiveCurrentKp"].Value = (float)pwmRectifierDeserialize.ActiveCurrentKp;
                settings["ActiveCurrentKi"].Value = (float)pwmRectifierDeserialize.ActiveCurrentKi;
                settings["ReactiveCurrentKp"].Value = (float)pwmRectifierDeserialize.ReactiveCurrentKp;
                settings["ReactiveCurrentKi"].Value = (float)pwmRectifierDeserialize.ReactiveCurrentKi;
                settings["DCBusVoltage"].Value = (float)pwmRectifierDeserialize.DCBusVoltage;
                settings["ControllerKp"].Value = (float)pwmRectifierDeserialize.ControllerKp;
                settings["ControllerKi"].Value = (float)pwmRectifierDeserialize.ControllerKi;
                settings["DutyCycle"].Value = (float)pwmRectifierDeserialize.DutyCycle;
                // The stored StartStop value is ignored: a restore always leaves the instrument
                // Stopped, so loading a record never starts it.
                settings["StartStop"].Value = RaltaLia.Settings.StartStopStatus.Stopped;
            }
        }

        /// <summary>
        /// Reads each setting's Value and casts it to the record's field type; unlike the restore
        /// path, it neither locks settings nor checks InvokeRequired.
        /// </summary>
        public void AssignSettingsToValues(LVPwmRectifierSettings settings, ref LVPwmRectifierSerializable pwmRectifierSerialize)
        {
            LVPwmRectifierModuleForm moduleForm =  (LVPwmRectifierModuleForm)LVApp.GetApp().MainForm;

            pwmRectifierSerialize.PwmRectifierType = (int)(settings["PwmRectifierType"].Value);
            pwmRectifierSerialize.ActiveCurrentCommand = (float)(settings["ActiveCurrentCommand"].Value);
            pwmRectifierSerialize.ReactiveCurrentCommand = (float)(settings["ReactiveCurrentCommand"].Value);
            pwmRectifierSerialize.PhaseAjuster = (int)(settings["PhaseAjuster"].Value);
            pwmRectifierSerialize.ActiveCurrentKp = (float)(settings["ActiveCurrentKp"].Value);
            pwmRectifierSerialize.ActiveCurrentKi = (float)(settings["ActiveCurrentKi"].Value);
            pwmRectifierSerialize.ReactiveCurrentKp = (float)(settings["ReactiveCurrentKp"].Value);
            pwmRectifierSerialize.ReactiveCurrentKi = (float)(settings["ReactiveCurrentKi"].Value);
            pwmRectifierSerialize.DCBusVoltage = (float)(settings["DCBusVoltage"].Value);
            pwmRectifierSerialize.ControllerKp = (float)(settings["ControllerKp"].Value);
            pwmRectifierSerialize.ControllerKi = (float)(settings["ControllerKi"].Value);
            pwmRectifierSerialize.DutyCycle = (float)(settings["DutyCycle"].Value);
            // StartStop is saved here even though restoring discards it.
            pwmRectifierSerialize.StartStop = (int)(settings["StartStop"].Value);
            pwmRectifierSerialize.WindowLocation = moduleForm.Location;
            pwmRectifierSerialize.WindowSize = moduleForm.Size;
        }
        
    }
}
