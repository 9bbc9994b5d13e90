/*
 * Declares a delegate that takes a text and a default value and returns a string.
 */
using System.Numerics;

namespace CalnoVia.Utility;

public delegate string IndefiniteArticleHandler(string text, string defaultValue);
