namespace CalnoVia.Properties;

/// <summary>
/// CSS padding in pixels, given in CSS order: top, right, bottom, left.
/// </summary>
public sealed class CssPadding
{
    public CssPadding(int top, int right, int bottom, int left)
    {
        Top = top;
        Right = right;
        Bottom = bottom;
        Left = left;
    }

    public int Top { get; }

    public int Right { get; }

    public int Bottom { get; }

    public int Left { get; }
}
