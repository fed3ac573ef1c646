// Stand-in for the host's acquisition framework (RaltaLia.AcqInterfaces, RaltaLia.Acq): the
// factory and provider interfaces, the acquired data, the client thread that hands each new
// sample to the instrument, and the provider that receives the samples of one DAI.
using System;
using System.Collections;
using System.Threading;
using RaltaLia.Acq;

namespace RaltaLia.AcqInterfaces
{
	public interface IFactory
	{
		object GetMultiInstanceOf(Type type, int index);
		object CreateMultiInstance(Type type, int index, object[] args);
	}

	public interface IAcqClient
	{
	}

	public interface IAcqDataProvider
	{
		// The samples received since the last call, waiting up to the timeout for one; null if none.
		LVAcqData[] WaitForData(int millisecondsTimeout);
	}
}

namespace RaltaLia.Acq
{
	using RaltaLia.AcqInterfaces;

	public enum LVAcqDataType
	{
		PWMRECTIFIER
	}

	[Serializable]
	public abstract class LVAcqData : ICloneable
	{
		protected byte[] mData;
		private readonly LVAcqDataType dataType;

		protected LVAcqData(LVAcqDataType dataType, int nbBytes)
		{
			this.dataType = dataType;
			mData = new byte[nbBytes];
		}

		public LVAcqDataType DataType
		{
			get { return dataType; }
		}

		public abstract object Clone();

		public void SetFloat(int index, float value)
		{
			BitConverter.GetBytes(value).CopyTo(mData, index * 4);
		}
	}

	public delegate IAcqDataProvider InitializeDataHandler();
	public delegate void UpdateDataHandler(LVAcqData[] data);

	// Runs the acquisition: the init delegate once, then each new sample to the update delegate.
	public class LVAcqClient : IAcqClient
	{
		private readonly InitializeDataHandler initialize;
		private readonly UpdateDataHandler update;
		private Thread thread;
		private volatile bool running;

		public LVAcqClient(InitializeDataHandler initialize, UpdateDataHandler update)
		{
			this.initialize = initialize;
			this.update = update;
		}

		public void ResumeThread()
		{
			if (thread != null)
				return;
			running = true;
			thread = new Thread(Run);
			thread.IsBackground = true;
			thread.Name = "LVAcqClient";
			thread.Start();
		}

		public void StopThread()
		{
			running = false;
			if (thread != null && thread != Thread.CurrentThread)
				thread.Join();
			thread = null;
		}

		private void Run()
		{
			IAcqDataProvider provider = initialize();
			while (running)
			{
				LVAcqData[] data = provider.WaitForData(200);
				if (data != null && running)
					update(data);
			}
		}
	}

	// Receives the samples of one DAI, keeping the newest ones up to the number of buffers.
	public class LVBasicAcqDataProvider : MarshalByRefObject, IAcqDataProvider
	{
		private readonly Queue samples = new Queue();
		private readonly IAcqDataSource source;
		private int buffers = 1;

		public LVBasicAcqDataProvider(IAcqDataSource source)
		{
			this.source = source;
		}

		public Type DataType { get; private set; }

		public void InitDataReception(Type dataType, int moduleIndex, int nbBuffers)
		{
			DataType = dataType;
			buffers = Math.Max(1, nbBuffers);
			source.AddReceiver(this, moduleIndex);
		}

		public void Receive(LVAcqData sample)
		{
			lock (samples)
			{
				samples.Enqueue(sample);
				while (samples.Count > buffers)
					samples.Dequeue();
				Monitor.PulseAll(samples);
			}
		}

		public LVAcqData[] WaitForData(int millisecondsTimeout)
		{
			lock (samples)
			{
				if (samples.Count == 0)
					Monitor.Wait(samples, millisecondsTimeout);
				if (samples.Count == 0)
					return null;
				LVAcqData[] data = new LVAcqData[samples.Count];
				samples.CopyTo(data, 0);
				samples.Clear();
				return data;
			}
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}

	public interface IAcqDataSource
	{
		void AddReceiver(LVBasicAcqDataProvider provider, int moduleIndex);
	}
}
