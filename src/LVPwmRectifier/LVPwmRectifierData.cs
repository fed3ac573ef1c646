using System;
using System.Collections;
using System.Windows.Forms;
using RaltaLia.Acq;
using RaltaLia.Instruments.LVPwmRectifier.Resources.Translation;

namespace RaltaLia.Instruments.LVPwmRectifier
{
    [Serializable]
    internal class LVPwmRectifierData : LVAcqData
    {
        /// <summary>
        /// The buffer holds one channel of four 4-byte floats, so 16 bytes.
        /// </summary>
        private const int NB_BYTES = 16;

        public LVPwmRectifierData()
        : base(LVAcqDataType.PWMRECTIFIER, NB_BYTES)
        {
           
        }

        public override object Clone()
        {
            LVPwmRectifierData datacloned = new LVPwmRectifierData();
            // A new instance already has a buffer of the same size, so the bytes are copied into
            // it.
            this.mData.CopyTo(datacloned.mData, 0);
            return datacloned;
        }


        /// <summary>
        /// Returns all available channels.
        /// 1 channel
        /// </summary>
        /// <returns>All available channels.</returns>
        //
        public ArrayList GetAllChannels()
        {
            ArrayList arraylist = new ArrayList();

            for (int i = 0; i < 1; i++)
            {
                arraylist.Add(GetData(i));
            }

            return arraylist;
        }

        /// <summary>
        /// Copy the data portion array to a float, since the original
        /// elements are not float elements.
        /// </summary>
        /// <param name="channel">The channel to get the data from.</param>
        /// <returns>The data as a float array</returns>
        //
        private float[] GetData(int channel)
        {
            // Necessary transformations
			float floattemp = 0;
			short offset =  4;
			float[] data = new float[offset];

            // Any channel of 1 or more gets four zeros back.
            if (channel < 1)
			{
				for(int i = 0; i < offset; i++)
				{						
					unsafe
					{
						// A channel spans 4*4 bytes; for channel 0 and i = 2, the float reads
						// bytes 8 to 11.
						int temp = offset * i + channel * offset * offset;
						// The bytes go in as stored, so they are read in the machine's native byte
						// order.
						byte* values = (byte*)&floattemp;
						values[0] = mData[temp];
						values[1] = mData[temp + 1];
						values[2] = mData[temp + 2];
						values[3] = mData[temp + 3];
						data.SetValue(floattemp,i);
					}
				}
            }
            return data;
        }
    }
}
