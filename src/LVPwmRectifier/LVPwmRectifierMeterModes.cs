/*
 * Defines the meter configurations for the PWM rectifier's display. Function classes pick a mode
 * set from a constructor argument. Mode classes register labelled modes. Unit classes register a
 * display unit and an output unit for one quantity. Each layer builds the next in its constructor,
 * so creating a function object builds its whole mode and unit tree at once. Every function
 * registers exactly one entry and selects index 0, so that entry is current.
 */
using System;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;

namespace RaltaLia.Instruments.LVPwmRectifier
{
	#region Function

	/// <summary>
	/// Only the AdjustableDC type offers both the Q1 and Q4 duty-cycle modes; every other function
	/// type gets Q1 alone.
	/// </summary>
	public class LVPwmRectifierDutyCycleFunction : LVMeterFunction
    {
		public LVPwmRectifierDutyCycleFunction(LVEmsPwmRectifier.FunctionType fctType)
		{
			if(fctType == LVEmsPwmRectifier.FunctionType.AdjustableDC)
            {
				AddFunction("D", 0, new MeterModeDutyCycleQ1Q4());
				CurrentFunctionIndex = 0;    
            }
            else
            {
				AddFunction("D", 0, new MeterModeDutyCycleQ1());
				CurrentFunctionIndex = 0;
            }
			
		}

	}

	public class LVPwmRectifierVoltageFunction : LVMeterFunction
	{
		/// <summary>
		/// Each branch registers one mode object under "C"; the AC branch passes 0 as the second
		/// AddFunction argument and the other two pass 1.
		/// </summary>
		public LVPwmRectifierVoltageFunction(VoltageModeSel modeSel)
		{
			if(modeSel == VoltageModeSel.AC)
			{
				AddFunction("C", 0, new MeterModeVoltageAC());
				CurrentFunctionIndex = 0;
			}
			else if(modeSel == VoltageModeSel.DC)
			{
				AddFunction("C", 1, new MeterModeVoltageDC());				
				CurrentFunctionIndex = 0;
			}
			else
			{
				// Any selector value other than AC or DC lands here, and MeterModeVoltage
				// registers the same single DC mode, with the same units, as the DC branch.
				AddFunction("C", 1, new MeterModeVoltage());				
				CurrentFunctionIndex = 0;
			}
		}

	}

	public class LVPwmRectifierCurrentFunction : LVMeterFunction
	{
		public LVPwmRectifierCurrentFunction(CurrentModeSel modeSel)
		{
			if(modeSel == CurrentModeSel.AC)
			{
				AddFunction("D", 0, new MeterModeCurrentAC());
				CurrentFunctionIndex = 0;
			}
			else if(modeSel == CurrentModeSel.DC)
			{
				AddFunction("D", 1, new MeterModeCurrentDC());				
				CurrentFunctionIndex = 0;
			}
			else
			{
				// This fallback differs from the voltage one: MeterModeCurrent registers both AC
				// and DC modes, and the second argument is 0 rather than the DC branch's 1.
				AddFunction("D", 0, new MeterModeCurrent());				
				CurrentFunctionIndex = 0;
			}
		}

	}


	public class LVPwmRectifierPowerFunction : LVMeterFunction
	{
		public LVPwmRectifierPowerFunction()
		{
			AddFunction("D", 0, new MeterModePower());	
			CurrentFunctionIndex = 0;			
		}
	}
	#endregion

	#region Mode

	/// <summary>
	/// Each mode class calls InitMode from its constructor; InitMode adds one AddMode entry per
	/// label, each with its own new units object.
	/// </summary>
	public class MeterModeDutyCycleQ1 : MeterMode
    {
		public MeterModeDutyCycleQ1()
		{
			InitMode();
		}

		protected override void InitMode()
		{
			AddMode(Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
		}
    }

	public class MeterModeDutyCycleQ4 : MeterMode
    {
		public MeterModeDutyCycleQ4()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
		}
    }

	public class MeterModeDutyCycleQ1Q4 : MeterMode
    {
		public MeterModeDutyCycleQ1Q4()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
			// Modes are added in order, so Q1 is registered before Q4; MeterModeDutyCycleQ1Q4Q2Q5
			// follows the same pattern with four labels.
			AddMode(Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
		}
    }

	public class MeterModeDutyCycleQ1Q4Q2Q5 : MeterMode
    {
		public MeterModeDutyCycleQ1Q4Q2Q5()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeQ1, new MeterUnitsDutyCycle(), true);
			AddMode(Strings.ModeQ4, new MeterUnitsDutyCycle(), true);
			AddMode(Strings.ModeQ2, new MeterUnitsDutyCycle(), true);
			AddMode(Strings.ModeQ5, new MeterUnitsDutyCycle(), true);
		}
    }

	public class MeterModeDutyCycleQ7 : MeterMode
    {
		public MeterModeDutyCycleQ7()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeQ7, new MeterUnitsDutyCycle(), true);
		}
    }

	public class MeterModeVoltageAC : MeterMode
	{
		public MeterModeVoltageAC()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeAC, new MeterUnitsVoltage(), true);
			
		}
	}

	public class MeterModeVoltageDC : MeterMode
	{
		public MeterModeVoltageDC()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeDC, new MeterUnitsVoltage(), true);
			
		}
	}

	public class MeterModeVoltage : MeterMode
	{
		public MeterModeVoltage()
		{
			InitMode();
		}
		protected override void InitMode()
		{			
			AddMode(Strings.ModeDC, new MeterUnitsVoltage(), true);

		}
	}

	public class MeterModeCurrentAC : MeterMode
	{
		public MeterModeCurrentAC()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeAC, new MeterUnitsCurrent(), true);
			
		}
	}

	public class MeterModeCurrentDC : MeterMode
	{
		public MeterModeCurrentDC()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeDC, new MeterUnitsCurrent(), true);
			
		}
	}

	public class MeterModeCurrent : MeterMode
	{
		public MeterModeCurrent()
		{
			InitMode();
		}

		protected override void InitMode()
		{			
			AddMode(Strings.ModeAC, new MeterUnitsCurrent(), true);
			AddMode(Strings.ModeDC, new MeterUnitsCurrent(), true);

		}
	}

	public class MeterModePower : MeterMode
	{
		public MeterModePower()
		{
			InitMode();
		}
		protected override void InitMode()
		{
			AddMode(Strings.ModeP, new MeterUnitsPower(), true);
			
		}
	}
	#endregion

	#region Units

	/// <summary>
	/// Each units class registers two entries for the same symbol: one for DeviceType.Display with
	/// an empty first argument, and one for DeviceType.Output with a numeric string.
	/// </summary>
	public class MeterUnitsDutyCycle : MeterUnits
	{
		public MeterUnitsDutyCycle()
		{
			AddUnit("", "%", DeviceType.Display, true);
			AddUnit("100.0", "%", DeviceType.Output, true);
		}

		public override double Convert(double val, int unitFrom, int unitTo)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
	public class MeterUnitsVoltage : MeterUnits
	{
		public MeterUnitsVoltage()
		{
			AddUnit("", "V", DeviceType.Display, true);
			AddUnit("100.0", "V", DeviceType.Output, true);
		}

		public override double Convert(double val, int unitFrom, int unitTo)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}

	public class MeterUnitsCurrent : MeterUnits
	{
		public MeterUnitsCurrent()
		{
			AddUnit("", "A", DeviceType.Display, true);
			// Current and power use "2.0" as the output entry's first argument, where duty cycle
			// and voltage use "100.0".
			AddUnit("2.0", "A", DeviceType.Output, true);
		}

		public override double Convert(double val, int unitFrom, int unitTo)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}

	public class MeterUnitsPower : MeterUnits
	{
		public MeterUnitsPower()
		{
			AddUnit("", "W", DeviceType.Display, true);
			AddUnit("2.0", "W", DeviceType.Output, true);
		}

		public override double Convert(double val, int unitFrom, int unitTo)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	}
	#endregion
}
