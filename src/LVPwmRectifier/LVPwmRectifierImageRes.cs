/*
 * Loads images for the PWM rectifier from a culture-specific resource assembly next to the entry
 * executable. ResPath joins the entry assembly's folder, the UI culture's two-letter language code
 * and the DLL name. ResAssembly loads that file and falls back to the English folder when it is
 * missing. Each image property loads the assembly again through ResAssembly and decodes one
 * embedded JPEG, returning null when that resource name is absent.
 */
using System.Reflection;
using System.Drawing;
using System.IO;


namespace RaltaLia.Instruments.LVPwmRectifier.Resources.Translation
{
	internal class Images
	{
		#region Resource path generation

		internal static string Culture
		{
			get
			{
				return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			}
		}

		/// <summary>
		/// Begins with a separator, so appending it to a folder name yields a file path inside that
		/// folder.
		/// </summary>
		static string res = Path.DirectorySeparatorChar + "LVPwmRectifier.ExternalRes.dll";
		/// <summary>
		/// Computed once, when the class is first used; later culture changes affect only the
		/// Culture part of ResPath.
		/// </summary>
		static string entryAssemblyName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar;
		internal static string ResPath
		{
			get
			{
				// For a French UI culture this gives "<exe
				// folder>\fr\LVPwmRectifier.ExternalRes.dll" on Windows.
				return entryAssemblyName + Culture + res;
			}
		}

		#endregion


		#region Assembly and Image Loading
		
		internal static Assembly ResAssembly
		{
			get
			{
				Assembly res;
				try
				{
					// Only FileNotFoundException is caught; any other load failure propagates to
					// the caller of the image property.
					res  = Assembly.LoadFrom(ResPath);

				}
				catch(FileNotFoundException e1)
				{
					res  = Assembly.LoadFrom(entryAssemblyName + "en" + Path.DirectorySeparatorChar + Images.res);
					System.Diagnostics.Trace.WriteLine("LVPwmRectifierImageRes: " + e1.ToString());
				}
				return res;
			}
		}

		internal static Bitmap Three_Phase_PWM_Rectifier_Inverter_Controller
		{
			get
			{
				Bitmap image = null;
				// The stream is left open; a Bitmap created from a stream needs that stream to
				// stay open for the image's lifetime.
				Stream str = Images.ResAssembly.GetManifestResourceStream("Three_Phase_PWM_Rectifier_Inverter_Controller.jpg");
				if (str != null)
					image = (Bitmap)Bitmap.FromStream(str);
				return image;
			}
		}
		
        internal static System.Drawing.Bitmap Three_Phase_PWM_Rectifier_Inverter_Facade
        {
            get
            {
                Bitmap image = null;
				Stream str = Images.ResAssembly.GetManifestResourceStream("Three_Phase_PWM_Rectifier_Inverter_Facade.jpg");
				if (str != null)
					image = (Bitmap)Bitmap.FromStream(str);
				return image;
            }
        }

        internal static System.Drawing.Bitmap Three_Phase_PWM_Rectifier_Inverter
        {
            get
            {
                Bitmap image = null;
				Stream str = Images.ResAssembly.GetManifestResourceStream("Three_Phase_PWM_Rectifier_Inverter.jpg");
				if (str != null)
					image = (Bitmap)Bitmap.FromStream(str);
				return image;
            }
        }

        internal static System.Drawing.Bitmap PWM_Rectifier_Inverter_With_Buck_Boost_Facade
        {
            get
            {
                Bitmap image = null;
				Stream str = Images.ResAssembly.GetManifestResourceStream("PWM_Rectifier_Inverter_With_Buck_Boost_Facade.jpg");
				if (str != null)
					image = (Bitmap)Bitmap.FromStream(str);
				return image;
            }
        }

        internal static System.Drawing.Bitmap PWM_Rectifier_Inverter_With_Buck_Boost
        {
            get
            {
                Bitmap image = null;
				Stream str = Images.ResAssembly.GetManifestResourceStream("PWM_Rectifier_Inverter_With_Buck_Boost.jpg");
				if (str != null)
					image = (Bitmap)Bitmap.FromStream(str);
				return image;
            }
        }


		#endregion
	}
}
