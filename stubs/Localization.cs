// Stand-in for the host framework's RaltaLia.Localization: the language registry and the
// resource managers of the instruments' translations.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Localization
{
	public interface ITranslatableContainer
	{
		ResourceManager GetRessMgr();
	}

	public static class LVLanguage
	{
		private static readonly IDictionary providers = new Hashtable();

		// Translation property provider of each translatable form, by form.
		public static IDictionary LanguagePropertyProviderHashtable
		{
			get { return providers; }
		}

		public static string GetLanguage()
		{
			return CultureInfo.CurrentUICulture.Name;
		}

		// The translation resources of an instrument assembly: its Resources.Translation.Strings.
		public static ResourceManager GetTranslateResManager(Assembly assembly)
		{
			const string suffix = ".Resources.Translation.Strings.resources";
			foreach (string name in assembly.GetManifestResourceNames())
				if (name.EndsWith(suffix))
					return new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
			return null;
		}

		// The resource manager of a generated resource class such as Strings.
		public static ResourceManager GetResourceManager(System.Type resourceType)
		{
			PropertyInfo property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			return (ResourceManager)property.GetValue(null, null);
		}
	}
}
