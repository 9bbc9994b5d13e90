using CalnoVia.Genealogy;

namespace GedSite;

/// <summary>
/// The families of a person as the site shows them: only the people the person filter lets into
/// family sections, with the family-heading roles (subject, partner, child) in place of the
/// database roles, so family heading sentences can name them.
/// </summary>
internal sealed class FamilyParticipants
{
    private readonly OutputContext _oc;

    public FamilyParticipants(OutputContext outputContext)
    {
        _oc = outputContext;
    }

    /// <summary>With false, a family with neither a shown partner nor a shown child is left out.</summary>
    public bool AllSpouses { get; set; }

    public string RoleSubject { get; set; } = Participant.kRolePrincipal;

    public string RolePartner { get; set; } = Participant.kRoleParent;

    public string RoleChild { get; set; } = Participant.kRoleChild;

    /// <summary>
    /// Copies of the families where the person is a parent, holding the person, the partner and
    /// the children that may be shown, in the family's order.
    /// </summary>
    public List<Family> GetFilteredFamiliesOfParent(Person? parent)
    {
        var result = new List<Family>();
        if (parent == null)
        {
            return result;
        }

        foreach (Family family in parent.GetFamiliesWhereParent())
        {
            var copy = new Family(family.ID) { Marriage = family.Marriage };
            copy.Tags.AddRange(family.Tags);
            copy.Exhibits.AddRange(family.Exhibits);
            bool hasOthers = false;
            foreach (Participant participant in family.Participants)
            {
                string role;
                if (participant.Person == parent)
                {
                    role = RoleSubject;
                }
                else if (participant.IsParent)
                {
                    if (!_oc.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.FamilyPartner))
                    {
                        continue;
                    }
                    role = RolePartner;
                    hasOthers = true;
                }
                else if (GetChildrenFilter(participant))
                {
                    role = RoleChild;
                    hasOthers = true;
                }
                else
                {
                    continue;
                }

                copy.Participants.Add(new Participant(participant.Person, participant.Code, participant.IsPrimary, role)
                {
                    Label = participant.Label,
                    LabelFather = participant.LabelFather,
                    LabelMother = participant.LabelMother,
                });
            }

            if (AllSpouses || hasOthers)
            {
                result.Add(copy);
            }
        }

        return result;
    }

    /// <summary>The participants of the families that pass the filter, each person once.</summary>
    public Participants GetChildren(List<Family> families, Predicate<Participant> filter)
    {
        var children = new Participants();
        foreach (Family family in families)
        {
            foreach (Participant participant in family.Participants)
            {
                if (filter(participant) && children.Get(participant.Person) == null)
                {
                    children.Add(participant);
                }
            }
        }
        return children;
    }

    public bool GetChildrenFilter(Participant participant)
    {
        return participant.IsChild && _oc.PersonFilter.ShowPersonByArea(participant.Person, PersonFilterArea.FamilyChild);
    }

    public bool GetPrimaryChildrenFilter(Participant participant)
    {
        return participant.IsPrimary && GetChildrenFilter(participant);
    }

    /// <summary>The parent when the filter lets parents be shown; otherwise null.</summary>
    public Person? GetParent(Person? parent)
    {
        if (parent != null && _oc.PersonFilter.ShowPersonByArea(parent, PersonFilterArea.ParentsAndSibling))
        {
            return parent;
        }
        return null;
    }
}
