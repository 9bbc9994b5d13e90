using System.Collections;

namespace CalnoVia.Utility;

/// <summary>
/// A fixed-length set of flags indexed by number, such as a person's ID.
/// </summary>
public class BooleanBitArray
{
    private readonly BitArray _bits;

    /// <summary>
    /// All flags start false.
    /// </summary>
    public BooleanBitArray(int length)
    {
        _bits = new BitArray(length);
    }

    public bool this[int index]
    {
        get => _bits[index];
        set => _bits[index] = value;
    }
}
