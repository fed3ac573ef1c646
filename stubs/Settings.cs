// Stand-in for the host framework's settings, RaltaLia.Settings: a Setting gives an item for
// each of its properties; an item reads and writes the property, raises SettingsChanged when a
// set changes it, and carries what the property grid shows (name, category, visibility, range,
// allowed values) from the property's attributes.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Settings
{
	public enum StartStopStatus
	{
		Stopped,
		Started
	}

	public delegate void SettingsHandler(object sender, SettingEventArgs args);

	public class SettingEventArgs : EventArgs
	{
		private readonly SettingItem setting;

		public SettingEventArgs(SettingItem setting)
		{
			this.setting = setting;
		}

		public SettingItem Setting
		{
			get { return setting; }
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class TranslationAttribute : Attribute
	{
		public TranslationAttribute(string resourceTypeName, int order, string categoryKey, string displayNameKey, string descriptionKey)
		{
			ResourceTypeName = resourceTypeName;
			Order = order;
			CategoryKey = categoryKey;
			DisplayNameKey = displayNameKey;
			DescriptionKey = descriptionKey;
		}

		public string ResourceTypeName { get; private set; }
		public int Order { get; private set; }
		public string CategoryKey { get; private set; }
		public string DisplayNameKey { get; private set; }
		public string DescriptionKey { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class StepAttribute : Attribute
	{
		public StepAttribute(float coarseStep, float fineStep)
		{
			CoarseStep = coarseStep;
			FineStep = fineStep;
		}

		public float CoarseStep { get; private set; }
		public float FineStep { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class ValidationAttribute : Attribute
	{
		public ValidationAttribute(Type type, object bottom, object up, string format, bool allowOutOfRange)
		{
			Bottom = bottom;
			Up = up;
			Format = format;
			AllowOutOfRange = allowOutOfRange;
		}

		public object Bottom { get; private set; }
		public object Up { get; private set; }
		public string Format { get; private set; }
		public bool AllowOutOfRange { get; private set; }
	}

	public class SettingItem
	{
		private readonly Setting owner;
		private readonly PropertyInfo property;
		private readonly TranslationAttribute translation;
		private readonly ValidationAttribute validation;
		private bool visible = true;
		private bool readOnly;
		private object[] allowedEnumValues;

		public event SettingsHandler SettingsChanged;

		internal SettingItem(Setting owner, PropertyInfo property)
		{
			this.owner = owner;
			this.property = property;
			translation = (TranslationAttribute)Attribute.GetCustomAttribute(property, typeof(TranslationAttribute));
			validation = (ValidationAttribute)Attribute.GetCustomAttribute(property, typeof(ValidationAttribute));
			StepAttribute step = (StepAttribute)Attribute.GetCustomAttribute(property, typeof(StepAttribute));
			if (validation != null)
			{
				Bottom = validation.Bottom;
				Up = validation.Up;
			}
			if (step != null)
				CoarseStep = step.CoarseStep;
		}

		public string Name
		{
			get { return property.Name; }
		}

		public Type PropertyType
		{
			get { return property.PropertyType; }
		}

		public int Order
		{
			get { return translation == null ? 0 : translation.Order; }
		}

		public string DisplayName
		{
			get { return Translate(translation == null ? null : translation.DisplayNameKey) ?? Name; }
		}

		public string Category
		{
			get { return Translate(translation == null ? null : translation.CategoryKey); }
		}

		public object Value
		{
			get { return property.GetValue(owner, null); }
			set
			{
				if (value != null && !property.PropertyType.IsInstanceOfType(value))
					value = property.PropertyType.IsEnum ? Enum.ToObject(property.PropertyType, value) : Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture);
				if (Equals(Value, value))
					return;
				property.SetValue(owner, value, null);
				SettingsHandler handler = SettingsChanged;
				if (handler != null)
					handler(owner, new SettingEventArgs(this));
				owner.OnItemChanged(this);
			}
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value)
					return;
				visible = value;
				owner.OnItemChanged(this);
			}
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				if (readOnly == value)
					return;
				readOnly = value;
				owner.OnItemChanged(this);
			}
		}

		public object Up { get; set; }
		public object Bottom { get; set; }
		public object CoarseStep { get; set; }

		public object[] AllowedEnumValues
		{
			get { return allowedEnumValues; }
			set { allowedEnumValues = value; owner.OnItemChanged(this); }
		}

		// Refuses a value outside the item's validation range.
		internal void CheckRange(object value)
		{
			if (validation == null || validation.AllowOutOfRange || Bottom == null || Up == null)
				return;
			double number = Convert.ToDouble(value);
			if (number < Convert.ToDouble(Bottom) || number > Convert.ToDouble(Up))
				throw new ArgumentOutOfRangeException(Name, value, string.Format("{0}: {1} .. {2}", DisplayName, Bottom, Up));
		}

		private string Translate(string key)
		{
			if (translation == null || string.IsNullOrEmpty(key))
				return null;
			Type resources = owner.GetType().Assembly.GetType(translation.ResourceTypeName);
			return resources == null ? null : LVLanguage.GetResourceManager(resources).GetString(key);
		}
	}

	// Base of an instrument's settings; shows its visible items to a property grid, grouped by
	// category in the order of their Translation attribute.
	public class Setting : ICustomTypeDescriptor
	{
		private readonly Hashtable items = new Hashtable();

		// Raised when an item's value, visibility, read-only state or allowed values change.
		public event EventHandler ItemChanged;

		public SettingItem this[string name]
		{
			get
			{
				lock (items)
				{
					SettingItem item = (SettingItem)items[name];
					if (item == null)
					{
						item = new SettingItem(this, GetType().GetProperty(name));
						items[name] = item;
					}
					return item;
				}
			}
		}

		public virtual void WriteSetting(string name)
		{
		}

		public virtual void WriteAllSettings()
		{
		}

		internal void OnItemChanged(SettingItem item)
		{
			EventHandler handler = ItemChanged;
			if (handler != null)
				handler(item, EventArgs.Empty);
		}

		internal static SettingItem ItemOf(ITypeDescriptorContext context)
		{
			Setting setting = context == null ? null : context.Instance as Setting;
			return setting == null || context.PropertyDescriptor == null ? null : setting[context.PropertyDescriptor.Name];
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			ArrayList list = new ArrayList();
			foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(GetType(), attributes))
			{
				SettingItem item = this[descriptor.Name];
				if (item.Visible && item.Category != null)
					list.Add(new SettingPropertyDescriptor(item, descriptor, list.Count));
			}
			list.Sort();
			for (int i = 0; i < list.Count; i++)
				((SettingPropertyDescriptor)list[i]).Rank = list.Count - i;
			return new PropertyDescriptorCollection((PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor)));
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}

	// An item as the property grid sees it: its translated name and category, its read-only
	// state, and its value read and written through the item.
	internal class SettingPropertyDescriptor : PropertyDescriptor, IComparable
	{
		private readonly SettingItem item;
		private readonly int position;

		public SettingPropertyDescriptor(SettingItem item, PropertyDescriptor descriptor, int position)
			: base(descriptor)
		{
			this.item = item;
			this.position = position;
		}

		// The grid sorts categories and names; leading zero-width spaces keep them in their order.
		internal int Rank { get; set; }
		public override string Category { get { return new string('\u200B', item.Order) + item.Category; } }
		public override string DisplayName { get { return new string('\u200B', Rank) + item.DisplayName; } }
		public override Type ComponentType { get { return typeof(Setting); } }
		public override bool IsReadOnly { get { return item.ReadOnly; } }
		public override Type PropertyType { get { return item.PropertyType; } }
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }
		public override object GetValue(object component) { return item.Value; }

		// Refuses what the item does not allow, as the framework's editor does.
		public override void SetValue(object component, object value)
		{
			if (item.AllowedEnumValues != null && Array.IndexOf(item.AllowedEnumValues, value) < 0)
				throw new ArgumentException(value + " is not available.");
			item.CheckRange(value);
			item.Value = value;
		}

		public int CompareTo(object other)
		{
			SettingPropertyDescriptor descriptor = (SettingPropertyDescriptor)other;
			return item.Order != descriptor.item.Order ? descriptor.item.Order.CompareTo(item.Order) : position.CompareTo(descriptor.position);
		}
	}

	// Offers the enumeration's values, or only the item's AllowedEnumValues once they are set.
	public class EnumerationConverter : EnumConverter
	{
		public EnumerationConverter(Type type)
			: base(type)
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			SettingItem item = Setting.ItemOf(context);
			return item == null || item.AllowedEnumValues == null || item.AllowedEnumValues.Length > 0;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			SettingItem item = Setting.ItemOf(context);
			if (item == null || item.AllowedEnumValues == null)
				return base.GetStandardValues(context);
			return new StandardValuesCollection(item.AllowedEnumValues);
		}

	}

	public class FloatTypeConverter : SingleConverter
	{
	}

	public class IntTypeConverter : Int32Converter
	{
	}
}
