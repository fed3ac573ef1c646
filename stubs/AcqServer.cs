// Stand-in for the acquisition server (LVDacEmsAcq) and the 9063 DAI hardware behind it.
// Serves an IFactory over .NET Remoting (TCP, loopback only) at LVDacEmsAcq.rem. Each DAI keeps
// what is written to it, reports its serial number, input ranges and function packages, refuses
// power while its PWM rectifier function is not open, and on each refresh sends one sample
// computed from what was written, each channel encoded as 8000 + 10 x value.
// The model is a simple one: 120 V per phase, a diode-bridge bus of 280.6 V that rises with the
// power drawn by the active current; the chopper holds the bus at its command and feeds a 20 ohm load.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;

namespace RaltaLia.LVDacEmsAcq
{
	public class LVDacEmsAcqServer : MarshalByRefObject, IFactory, IAcqDataSource
	{
		public const string ObjectUri = "LVDacEmsAcq.rem";

		private readonly Hashtable dais = new Hashtable();

		// Serves a new acquisition server on the loopback port.
		public static LVDacEmsAcqServer Start(int port)
		{
			Hashtable properties = new Hashtable();
			properties["port"] = port;
			properties["bindTo"] = "127.0.0.1";
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
			ChannelServices.RegisterChannel(new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider), false);
			LVDacEmsAcqServer server = new LVDacEmsAcqServer();
			RemotingServices.Marshal(server, ObjectUri);
			return server;
		}

		public LVEmsDai GetDai(int index)
		{
			lock (dais)
			{
				LVEmsDai dai = (LVEmsDai)dais[index];
				if (dai == null)
				{
					dai = new LVEmsDai(string.Format("9063-{0:D5}", 10 + index));
					dais[index] = dai;
				}
				return dai;
			}
		}

		public object GetMultiInstanceOf(Type type, int index)
		{
			if (type != typeof(IEmsDaiController))
				throw new ArgumentException("No instance of " + type);
			return GetDai(index);
		}

		public object CreateMultiInstance(Type type, int index, object[] args)
		{
			if (type != typeof(LVBasicAcqDataProvider))
				throw new ArgumentException("No instance of " + type);
			return new LVBasicAcqDataProvider(this);
		}

		public void AddReceiver(LVBasicAcqDataProvider provider, int moduleIndex)
		{
			GetDai(moduleIndex).AddReceiver(provider);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	public class LVEmsDai : MarshalByRefObject, IEmsDaiController
	{
		private const float PhaseVoltage = 120f;
		private const float BridgeVoltage = 280.6f;
		private const float BusRisePerWatt = 0.05f;
		private const float ChopperLoad = 20f;

		private readonly string serialNumber;
		private readonly Hashtable written = Hashtable.Synchronized(new Hashtable());
		private readonly ArrayList receivers = new ArrayList();
		private readonly ArrayList packages = new ArrayList();
		private readonly LVEmsGlobal.InputRangeE[] rangesE = new LVEmsGlobal.InputRangeE[4];
		private readonly LVEmsGlobal.InputRangeI[] rangesI = new LVEmsGlobal.InputRangeI[4];
		private bool opened;
		private bool powered;

		public LVEmsDai(string serialNumber)
		{
			this.serialNumber = serialNumber;
		}

		// What was written, by setting name.
		public IDictionary Written
		{
			get { return written; }
		}

		public bool PwmRectifierOpened
		{
			get { return opened; }
		}

		public bool Powered
		{
			get { return powered; }
		}

		// The current input ranges, which the host may change as its DAI window does.
		public LVEmsGlobal.InputRangeI[] InputRangesI
		{
			get { return rangesI; }
		}

		public int[] GetPackages()
		{
			lock (packages)
				return (int[])packages.ToArray(typeof(int));
		}

		public void AddPackage(int package)
		{
			lock (packages)
				packages.Add(package);
		}

		// Sets the input ranges that a selection asks for, as the host does.
		public void SetInputRanges(LVEmsGlobal.RangeSelection selection)
		{
			for (int i = 0; i < 4; i++)
				rangesE[i] = LVEmsGlobal.InputRangeE.AC300;
			for (int i = selection == LVEmsGlobal.RangeSelection.RangeE1E2E3E4I1I2I3I4 ? 0 : 1; i < 4; i++)
				rangesI[i] = LVEmsGlobal.InputRangeI.AC8A;
		}

		internal void AddReceiver(LVBasicAcqDataProvider provider)
		{
			lock (receivers)
				receivers.Add(provider);
		}

		public string GetModuleSerialNumber() { return serialNumber; }
		public void OpenPwmRectifier() { opened = true; }
		public void ClosePwmRectifier() { opened = false; powered = false; }
		public LVEmsGlobal.InputRangeE GetInputRangeSettingE(int input) { return rangesE[input]; }
		public LVEmsGlobal.InputRangeI GetInputRangeSettingI(int input) { return rangesI[input]; }

		public LVEmsGlobal.ErrorType SetPwmRectifierPower(bool on)
		{
			if (on && !opened)
				return LVEmsGlobal.ErrorType.FUNCTION_NOT_OPENED;
			powered = on;
			return LVEmsGlobal.ErrorType.NO_ERROR;
		}

		public void SetPwmRectifierType(LVEmsPwmRectifier.FunctionType type) { written["PwmRectifierType"] = type; }
		public void SetPwmRectifierPhaseAjuster(int degrees) { written["PhaseAjuster"] = degrees; }
		public void SetPwmRectifierActiveCurrentCommand(float value) { written["ActiveCurrentCommand"] = value; }
		public void SetPwmRectifierReactiveCurrentCommand(float value) { written["ReactiveCurrentCommand"] = value; }
		public void SetPwmRectifierActiveCurrentKp(float value) { written["ActiveCurrentKp"] = value; }
		public void SetPwmRectifierActiveCurrentKi(float value) { written["ActiveCurrentKi"] = value; }
		public void SetPwmRectifierReactiveCurrentKp(float value) { written["ReactiveCurrentKp"] = value; }
		public void SetPwmRectifierReactiveCurrentKi(float value) { written["ReactiveCurrentKi"] = value; }
		public void SetPwmRectifierDCBusVoltage(float value) { written["DCBusVoltage"] = value; }
		public void SetPwmRectifierControllerKp(float value) { written["ControllerKp"] = value; }
		public void SetPwmRectifierControllerKi(float value) { written["ControllerKi"] = value; }
		public void SetPwmRectifierDutyCycle(float value) { written["DutyCycle"] = value; }

		// Sends one sample: DC bus voltage and DC bus power, zero while stopped.
		public void RefreshPwmRectifier()
		{
			float voltage = 0f;
			float power = 0f;
			if (powered && written["PwmRectifierType"] is LVEmsPwmRectifier.FunctionType)
			{
				if ((LVEmsPwmRectifier.FunctionType)written["PwmRectifierType"] == LVEmsPwmRectifier.FunctionType.Chopper)
				{
					voltage = WrittenValue("DCBusVoltage");
					float output = voltage * WrittenValue("DutyCycle") / 100f;
					power = output * output / ChopperLoad;
				}
				else
				{
					power = 3f * PhaseVoltage * WrittenValue("ActiveCurrentCommand");
					voltage = BridgeVoltage + BusRisePerWatt * power;
				}
			}
			lock (receivers)
				foreach (LVBasicAcqDataProvider receiver in receivers)
				{
					LVAcqData sample = (LVAcqData)Activator.CreateInstance(receiver.DataType);
					sample.SetFloat(0, 8000f + 10f * voltage);
					sample.SetFloat(1, 8000f + 10f * power);
					receiver.Receive(sample);
				}
		}

		private float WrittenValue(string name)
		{
			object value = written[name];
			return value == null ? 0f : Convert.ToSingle(value);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
