namespace CalnoVia.Utility;

/// <summary>
/// Follows a string value and raises Changed when a new value differs from the current one.
/// </summary>
public class StringChange
{
    /// <summary>
    /// The last value set; null before the first.
    /// </summary>
    public string? CurrentValue { get; private set; }

    /// <summary>
    /// Raised by SetValue, before the new value is stored, when it differs from the current value
    /// (the first value always differs).
    /// </summary>
    public event EventHandler<StringChangedEventArgs>? Changed;

    /// <summary>
    /// Sets the value, raising Changed first when it differs under the comparison.
    /// </summary>
    public void SetValue(string value, StringComparison comparison)
    {
        if (CurrentValue is null || !string.Equals(CurrentValue, value, comparison))
        {
            var args = new StringChangedEventArgs(CurrentValue, value);
            CurrentValue = value;
            Changed?.Invoke(this, args);
        }
    }
}

/// <summary>
/// The old and new values of a <see cref="StringChange"/>.
/// </summary>
public class StringChangedEventArgs : EventArgs
{
    public StringChangedEventArgs(string? oldValue, string value)
    {
        OldValue = oldValue;
        Value = value;
    }

    public string? OldValue { get; }

    /// <summary>
    /// The new value.
    /// </summary>
    public string Value { get; }
}
