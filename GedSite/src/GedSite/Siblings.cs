/*
 * Gathers a person's siblings from every family in which the father, then the mother, is a parent,
 * taking child participants other than the subject that the output's person filter shows.
 * Father-side siblings therefore come first in the list.
 */
using CalnoVia.Genealogy;
using CalnoVia.Properties;

namespace GedSite
{
    internal sealed class Siblings
    {
        private readonly OutputContext _outputContext;

        public Siblings(OutputContext outputContext)
        {
            _outputContext = outputContext;
        }

        public List<Person> GetSiblings(Person subject)
        {
            var siblings = new List<Person>();

            SiblingsByParent(siblings, subject.Father, subject);
            SiblingsByParent(siblings, subject.Mother, subject);

            return siblings;
        }

        private void SiblingsByParent(List<Person> siblings, Person? parent, Person subject)
        {
            if (parent is null)
            {
                return;
            }

            foreach (var family in parent.GetFamiliesWhereParent())
            {
                foreach (var participant in family.Participants)
                {
                    // The Contains check keeps a full sibling, found through both parents, from
                    // being added twice; the subject is excluded by reference, not by equality.
                    if (!ReferenceEquals(participant.Person, subject)  && participant.IsChild && _outputContext.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.Other) && !siblings.Contains(participant.Person))
                    {
                        siblings.Add(participant.Person);
                    }
                }
            }
        }
    }
}
