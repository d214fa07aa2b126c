using System.Configuration;

namespace DorreTor.eDoc.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The setting's default value, as the property type when <paramref name="deserialize"/> is
        /// true, else as written in its DefaultSettingValue.
        /// </summary>
        public object GetDefaultValue(string name, bool deserialize)
        {
            SettingsProperty property = Properties[name];
            if (!deserialize)
                return property.DefaultValue;
            SettingsPropertyValue value = new SettingsPropertyValue(property);
            value.SerializedValue = property.DefaultValue;
            return value.PropertyValue;
        }
    }
}
