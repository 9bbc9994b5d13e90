/*
 * Declares a contract that returns a list of participants for a given participant within a
 * formatter context.
 */
using CalnoVia.Genealogy;
using CalnoVia.VariableFormatter;
using System.Collections.Generic;

namespace GedSite.Variables;

internal interface IHasParticipants
{
    List<Participant> GetParticipants(FormatterContext context, Participant participant);
}
