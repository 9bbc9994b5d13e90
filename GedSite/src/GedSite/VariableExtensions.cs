/*
 * Returns true only when the list's first emitter is an EmitVariable whose text is exactly
 * "CONTINUATION"; an empty list gives false.
 */
using System.Collections.Generic;

using CalnoVia.VariableFormatter;

namespace GedSite
{
  internal static class VariableExtensions
  {
    public static bool IsContinuation(this List<IEmitter> items)
    {
      if (items.Count > 0)
      {
        if (items[0] is EmitVariable ev)
        {
          return ev.VariableText.Equals("CONTINUATION");
        }
      }
      return false;
    }
  }
}
