using System.Globalization;

namespace CalnoVia.Utility;

/// <summary>
/// A latitude and longitude in decimal degrees.
/// </summary>
public class GeoCoordinate
{
    public GeoCoordinate(double latitude, double longitude)
    {
        Latitude = latitude;
        Longitude = longitude;
    }

    public double Latitude { get; }

    public double Longitude { get; }

    /// <summary>
    /// Formats with the invariant culture: {0} is the latitude and {1} the longitude, e.g.
    /// "{{y:{0},x:{1}}}" gives "{y:41.1375,x:-104.804}".
    /// </summary>
    public string Format(string format)
    {
        return string.Format(CultureInfo.InvariantCulture, format, Latitude, Longitude);
    }

    /// <summary>
    /// "latitude,longitude" with the invariant culture.
    /// </summary>
    public override string ToString()
    {
        return Format("{0},{1}");
    }

    /// <summary>
    /// Reads a coordinate in decimal degrees ("41.1375", "-104.804"), or as degrees, minutes and
    /// seconds with a hemisphere letter ("41°8'15\"N", "104 48 14.4 W"; S and W are negative).
    /// Text that does not read gives false and 0.
    /// </summary>
    public static bool TryParseCoordinate(string? text, out double value)
    {
        value = 0;
        if (string.IsNullOrWhiteSpace(text))
            return false;
        string s = text!.Trim();
        if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            return true;

        value = 0;
        int sign = 1;
        char last = char.ToUpperInvariant(s[s.Length - 1]);
        char first = char.ToUpperInvariant(s[0]);
        if (last is 'N' or 'S' or 'E' or 'W')
        {
            sign = last is 'S' or 'W' ? -1 : 1;
            s = s.Substring(0, s.Length - 1);
        }
        else if (first is 'N' or 'S' or 'E' or 'W')
        {
            sign = first is 'S' or 'W' ? -1 : 1;
            s = s.Substring(1);
        }
        string[] parts = s.Split(new[] { ' ', '°', '\'', '"', '′', '″', ':' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts.Length > 3)
            return false;
        double result = 0;
        double scale = 1;
        foreach (string part in parts)
        {
            if (!double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out double n))
                return false;
            result += n / scale;
            scale *= 60;
        }
        if (result < 0)
        {
            result = -result;
            sign = -sign;
        }
        value = sign * result;
        return true;
    }
}
