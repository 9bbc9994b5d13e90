/*
 * Renders a participant's linked name, followed by the role label in parentheses unless a flag
 * suppresses it. The constructor reads NWRL from the current code, which hides the label for every
 * principal. It reads ORP and ORW from the parameters, which hide the label only when a
 * principal's or witness's role has its standard value. GetPersonValue relies on the base class's
 * GetLinkedName for the name itself.
 */
using CalnoVia.Genealogy;
using CalnoVia.Genealogy.Forms;
using CalnoVia.Text;
using CalnoVia.VariableFormatter;
using System;

namespace GedSite.Variables
{
    internal sealed class PersonNameAndRoleLabelHandler : PersonValueHandler
    {
        private readonly bool _forWitnessOnly;
        private readonly bool _omitRolePrincipal;
        private readonly bool _omitRoleWitness;
        public PersonNameAndRoleLabelHandler(FormatterContext context, string parameters) : base(context, parameters)
        {
            var aCode = context.CurrentCode;
            // "A>" is removed only when the code is longer than four characters, so "A>NWRL"
            // becomes "NWRL" before it is split.
            if (aCode.Length > 4 && aCode.StartsWith("A>", StringComparison.OrdinalIgnoreCase))
                aCode = aCode.Substring(2);
            foreach (var aSplit in aCode.Split(':'))
            {
                if (aSplit.Equals("NWRL", StringComparison.OrdinalIgnoreCase))
                    _forWitnessOnly = true;
            }
            var splits = parameters.Split(':');
            for (var i = 0; i < splits.Length; ++i)
            {
                if (splits[i].Equals("ORP", StringComparison.OrdinalIgnoreCase))
                    _omitRolePrincipal = true;

                if (splits[i].Equals("ORW", StringComparison.OrdinalIgnoreCase))
                    _omitRoleWitness = true;
            }
        }

        public override string GetPersonValue(FormatterContext context, CalnoVia.Genealogy.Participant participant)
        {
            // The pooled builder goes back in finally, even when formatting throws.
            var asb = StringBuilderPool.Get();
            try
            {
                // A name recorded on the participant takes precedence over the person's own name.
                var ptg = participant.Name ?? participant.Person.Name;
                asb.Append(GetLinkedName(context, participant, ptg.Format()));

                if (IsLabelOfInterest(participant))
                    asb.Append(" (").Append(participant.Label).Append(')');

                return asb.ToString();
            }
            finally { StringBuilderPool.Return(asb); }
        }

        private bool IsLabelOfInterest(Participant participant)
        {
            // NWRL hides every principal's label. ORP hides it only when the role is "principal"
            // in any case, or exactly "00001".
            if (participant.IsPrincipal)
            {
                if (_forWitnessOnly)
                    return false;

                if (_omitRolePrincipal &&
                        (StringExtensions.EqualsIgnoreCase(participant.Role, "principal") ||
                         participant.Role.Equals("00001")))
                    return false;
            }
            else
            {
                // ORW applies to every non-principal, but hides the label only when the role is
                // "witness" in any case, or exactly "00002".
                if (_omitRoleWitness)
                    if (StringExtensions.EqualsIgnoreCase(participant.Role, "witness") ||
                         participant.Role.Equals("00002"))
                        return false;
            }
            return true;
        }
    }
}
