// Stand-in for the host's RaltaLia.LVDacEms.LVEmsCommon: the DAI's functions, states, ranges
// and errors, its controller interface, the saved settings and the function packages.
using System;
using System.Drawing;

namespace RaltaLia.LVDacEms.LVEmsCommon
{
	public class LVEmsPwmRectifier
	{
		public enum FunctionType
		{
			AdjustableDC,
			Chopper
		}
	}

	public class LVEmsGlobal
	{
		public enum ACNetwork
		{
			Net_60Hz,
			Net_50Hz
		}

		public enum ConnectionState
		{
			Connected,
			Unconnected
		}

		public enum ErrorType
		{
			NO_ERROR,
			FUNCTION_NOT_OPENED
		}

		public enum InputRangeE
		{
			AC30,
			AC300
		}

		public enum InputRangeI
		{
			AC40A,
			AC8A
		}

		public enum RangeSelection
		{
			RangeE1E2E3E4I2I3I4,
			RangeE1E2E3E4I1I2I3I4
		}
	}

	public interface IEmsDaiController
	{
		string GetModuleSerialNumber();
		void OpenPwmRectifier();
		void ClosePwmRectifier();
		void RefreshPwmRectifier();
		LVEmsGlobal.ErrorType SetPwmRectifierPower(bool on);
		void SetPwmRectifierType(LVEmsPwmRectifier.FunctionType type);
		void SetPwmRectifierPhaseAjuster(int degrees);
		void SetPwmRectifierActiveCurrentCommand(float value);
		void SetPwmRectifierReactiveCurrentCommand(float value);
		void SetPwmRectifierActiveCurrentKp(float value);
		void SetPwmRectifierActiveCurrentKi(float value);
		void SetPwmRectifierReactiveCurrentKp(float value);
		void SetPwmRectifierReactiveCurrentKi(float value);
		void SetPwmRectifierDCBusVoltage(float value);
		void SetPwmRectifierControllerKp(float value);
		void SetPwmRectifierControllerKi(float value);
		void SetPwmRectifierDutyCycle(float value);
		LVEmsGlobal.InputRangeE GetInputRangeSettingE(int input);
		LVEmsGlobal.InputRangeI GetInputRangeSettingI(int input);
	}

	[Serializable]
	public class LVPwmRectifierSerializable
	{
		public int PwmRectifierType;
		public float ActiveCurrentCommand;
		public float ReactiveCurrentCommand;
		public int PhaseAjuster;
		public float ActiveCurrentKp;
		public float ActiveCurrentKi;
		public float ReactiveCurrentKp;
		public float ReactiveCurrentKi;
		public float DCBusVoltage;
		public float ControllerKp;
		public float ControllerKi;
		public float DutyCycle;
		public int StartStop;
		public Point WindowLocation;
		public Size WindowSize;
	}

	// The function packages that a 9063 DAI holds, and the functions each one allows.
	public class Module9063Packages
	{
		public const int PWMRectifierPackage = 7;

		public static readonly object[] BasePackPWMRectifier = new object[]
		{
			LVEmsPwmRectifier.FunctionType.AdjustableDC,
			LVEmsPwmRectifier.FunctionType.Chopper
		};

		private readonly int[] packages;

		public Module9063Packages(int[] packages)
		{
			this.packages = packages ?? new int[0];
		}

		public bool PWMRectifierActive
		{
			get { return Array.IndexOf(packages, PWMRectifierPackage) >= 0; }
		}
	}
}
