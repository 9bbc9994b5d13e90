namespace CalnoVia.Properties;

/// <summary>
/// One choice of a data list: the value stored and the name shown.
/// </summary>
public interface IPropertySourceListItem
{
    string Key { get; }

    string Name { get; }
}

public class PropertySourceListItem : IPropertySourceListItem
{
    public PropertySourceListItem(string key, string name)
    {
        Key = key;
        Name = name;
    }

    public string Key { get; }

    public string Name { get; }

    public override string ToString() => Name;
}
