// Stand-in for the host framework's RaltaLia.Windows.Forms: the form and module base classes,
// the module menu with its id provider, the translation provider and the thread-safe setters.
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
	public interface IInitializable
	{
		int Initialize();
	}

	public class LVInstrumentEventArgs : EventArgs
	{
	}

	// A form that translates itself once loaded, then passes the translation down to the
	// forms it holds.
	public class LVForm : Form
	{
		protected HelpProvider mHelpProvider = new HelpProvider();

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			OnTranslate(this, e);
		}

		public virtual void OnTranslate(object sender, EventArgs e)
		{
			LVLanguagePropertyProvider provider = LVLanguage.LanguagePropertyProviderHashtable[this] as LVLanguagePropertyProvider;
			ITranslatableContainer container = this as ITranslatableContainer;
			if (provider != null && container != null)
				provider.Translate(container.GetRessMgr());
			TranslateChildren(Controls, sender, e);
		}

		private static void TranslateChildren(Control.ControlCollection controls, object sender, EventArgs e)
		{
			foreach (Control control in controls)
			{
				LVForm form = control as LVForm;
				if (form != null)
					form.OnTranslate(sender, e);
				else
					TranslateChildren(control.Controls, sender, e);
			}
		}
	}

	public class LVModuleForm : LVForm
	{
		// Connects the module menu's events to the menu handlers.
		protected virtual void Initialize()
		{
			LVModuleMenu menu = Menu as LVModuleMenu;
			if (menu != null)
			{
				menu.MenuItemClick += new EventHandler(OnMenuItemClick);
				menu.MenuPopUp += new EventHandler(OnMenuPopUp);
			}
		}

		protected virtual void OnMenuItemClick(object sender, EventArgs e)
		{
		}

		protected virtual void OnMenuPopUp(object sender, EventArgs e)
		{
		}
	}

	public abstract class LVModule
	{
		protected IFactory mAcqFactory;
		private readonly ArrayList controls = new ArrayList();

		public IFactory AcqFactory
		{
			get { return mAcqFactory; }
		}

		public IList Controls
		{
			get { return controls; }
		}

		public LVModuleForm ModuleForm
		{
			get
			{
				foreach (object control in controls)
					if (control is LVModuleForm)
						return (LVModuleForm)control;
				return null;
			}
		}

		public virtual void Dispose()
		{
			controls.Clear();
		}

		public abstract void StartInstrument(Type instrument);

		protected abstract void InitializeAcq();

		protected abstract void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri);

		protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);

		protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);
	}

	public class LVModuleMenuEventArgs : EventArgs
	{
		private readonly string id;

		public LVModuleMenuEventArgs(string id)
		{
			this.id = id;
		}

		public string Id
		{
			get { return id; }
		}
	}

	// A main menu whose items, named by the id provider, raise click and pop-up events with their id.
	public class LVModuleMenu : MainMenu
	{
		public event EventHandler MenuItemClick;
		public event EventHandler MenuPopUp;

		public LVIdPropertyProvider IdProvider { get; set; }

		public void EnableItemEvents()
		{
			EnableItemEvents(MenuItems);
		}

		private void EnableItemEvents(Menu.MenuItemCollection items)
		{
			foreach (MenuItem item in items)
			{
				string id = IdProvider.GetId(item);
				if (id != null && item.MenuItems.Count == 0)
					item.Click += delegate { Raise(MenuItemClick, id); };
				else if (id != null)
					item.Popup += delegate { Raise(MenuPopUp, id); };
				EnableItemEvents(item.MenuItems);
			}
		}

		private void Raise(EventHandler handler, string id)
		{
			if (handler != null)
				handler(this, new LVModuleMenuEventArgs(id));
		}
	}

	public class LVIdPropertyProvider : Component
	{
		private readonly Hashtable ids = new Hashtable();

		public LVIdPropertyProvider(IContainer container)
		{
			container.Add(this);
		}

		public void SetId(object item, string id)
		{
			ids[item] = id;
		}

		public string GetId(object item)
		{
			return (string)ids[item];
		}
	}

	// Holds the translation id of each control or menu item and sets their texts from a resource manager.
	public class LVLanguagePropertyProvider : Component
	{
		private readonly Hashtable translationIds = new Hashtable();

		public LVLanguagePropertyProvider(IContainer container)
		{
			container.Add(this);
		}

		public void SetTranslationID(object item, string id)
		{
			translationIds[item] = id;
		}

		public void Translate(ResourceManager resources)
		{
			foreach (DictionaryEntry entry in translationIds)
			{
				string text = resources.GetString((string)entry.Value);
				if (entry.Key is Control)
					LVThreadSafe.SetText((Control)entry.Key, text);
				else if (entry.Key is MenuItem)
					((MenuItem)entry.Key).Text = text;
			}
		}
	}

	public static class LVThreadSafe
	{
		public static void SetText(Control control, string text)
		{
			if (control.InvokeRequired)
				control.Invoke(new MethodInvoker(delegate { control.Text = text; }));
			else
				control.Text = text;
		}

		public static void SetPropertyFromResKey(object target, Type resourceType, string key, string property)
		{
			SetPropertyFromResKey(target, resourceType, key, property, null);
		}

		// Sets a property of the target to the resource string of the key, on the target's thread.
		public static void SetPropertyFromResKey(object target, Type resourceType, string key, string property, object[] index)
		{
			string text = LVLanguage.GetResourceManager(resourceType).GetString(key);
			PropertyInfo info = target.GetType().GetProperty(property);
			Control control = target as Control;
			if (control != null && control.InvokeRequired)
				control.Invoke(new MethodInvoker(delegate { info.SetValue(target, text, index); }));
			else
				info.SetValue(target, text, index);
		}
	}
}
