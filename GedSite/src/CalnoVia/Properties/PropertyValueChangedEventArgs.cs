namespace CalnoVia.Properties;

/// <summary>
/// A value changed in the property editor. A handler may replace the value; the editor stores the
/// value it holds after the handlers ran.
/// </summary>
public class PropertyValueChangedEventArgs : EventArgs
{
    public PropertyValueChangedEventArgs(PropertyValue propertyValue)
    {
        PropertyValue = propertyValue;
    }

    public PropertyValue PropertyValue { get; }
}

/// <summary>
/// The key and value of one setting.
/// </summary>
public class PropertyValue
{
    public PropertyValue(string key, string value)
    {
        Key = key;
        Value = value;
    }

    public string Key { get; }

    public string Value { get; set; }
}
