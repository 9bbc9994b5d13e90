/*
 * Declares a rule that decides, from three people, whether to use a pronoun and who counts as last
 * named.
 */
using CalnoVia.Genealogy;

namespace GedSite.Variables;

internal interface IPronounRule
{
    bool UsePronoun(Person subject, Person current, Person lastNamed);
    Person GetLastNamed(Person subject, Person current, Person lastNamed);
}
