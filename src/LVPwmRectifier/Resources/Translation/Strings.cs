/*
 * Gives typed access to the instrument's texts: each static property looks up one key through a
 * single shared ResourceManager, built on first use, and passes Culture so that every lookup
 * follows the selected language.
 */
using System.Globalization;
using System.Resources;

namespace RaltaLia.Instruments.LVPwmRectifier.Resources.Translation
{
	/// <summary>
	/// The instrument's texts, from Strings.resx.
	/// </summary>
	internal class Strings
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("RaltaLia.Instruments.LVPwmRectifier.Resources.Translation.Strings", typeof(Strings).Assembly);
				return resourceMan;
			}
		}

		/// <summary>
		/// Null unless set, and GetString then uses the thread's CurrentUICulture; missing keys
		/// fall back to the neutral resources.
		/// </summary>
		internal static CultureInfo Culture { get; set; }

		/// <summary>
		/// The lookup runs on every read, so a Culture change shows at the next access; a key found
		/// in no culture gives null.
		/// </summary>
		internal static string FormController { get { return ResourceManager.GetString("FormController", Culture); } }
		internal static string FormConnections { get { return ResourceManager.GetString("FormConnections", Culture); } }
		internal static string LKEY_120 { get { return ResourceManager.GetString("LKEY_120", Culture); } }
		internal static string LKEY_130 { get { return ResourceManager.GetString("LKEY_130", Culture); } }
		internal static string LKEY_131 { get { return ResourceManager.GetString("LKEY_131", Culture); } }
		internal static string ModeAC { get { return ResourceManager.GetString("ModeAC", Culture); } }
		internal static string ModeDC { get { return ResourceManager.GetString("ModeDC", Culture); } }
		internal static string ModeP { get { return ResourceManager.GetString("ModeP", Culture); } }
		internal static string ModeQ1 { get { return ResourceManager.GetString("ModeQ1", Culture); } }
		internal static string ModeQ2 { get { return ResourceManager.GetString("ModeQ2", Culture); } }
		internal static string ModeQ4 { get { return ResourceManager.GetString("ModeQ4", Culture); } }
		internal static string ModeQ5 { get { return ResourceManager.GetString("ModeQ5", Culture); } }
		internal static string ModeQ7 { get { return ResourceManager.GetString("ModeQ7", Culture); } }
		internal static string RangeChangingOption { get { return ResourceManager.GetString("RangeChangingOption", Culture); } }
		/// <summary>
		/// The settings panel puts this before the serial number; a null result concatenates as
		/// empty.
		/// </summary>
		internal static string SerialNumberPrefix { get { return ResourceManager.GetString("SerialNumberPrefix", Culture); } }
		internal static string StateConnected { get { return ResourceManager.GetString("StateConnected", Culture); } }
		internal static string StateUnconnected { get { return ResourceManager.GetString("StateUnconnected", Culture); } }
		internal static string WarningRangeE1HE2HE3HE4HI1LI2LI3LI4L { get { return ResourceManager.GetString("WarningRangeE1HE2HE3HE4HI1LI2LI3LI4L", Culture); } }
		internal static string WarningRangeE1HE2HE3HE4HI2LI3LI4L { get { return ResourceManager.GetString("WarningRangeE1HE2HE3HE4HI2LI3LI4L", Culture); } }
	}
}
