/*
 * Holds six key strings prefixed "strings-people." in two sets of three, for children and for
 * partners, named for zero, one and multiple.
 */
namespace PropertyKeys
{
    static class StringsPeople
    {
        public const string MultipleChildren = "strings-people.multiple-children";
        public const string MultiplePartners = "strings-people.multiple-partners";
        public const string OneChild = "strings-people.one-child";
        public const string OnePartner = "strings-people.one-partner";
        public const string ZeroChildren = "strings-people.zero-children";
        public const string ZeroPartners = "strings-people.zero-partners";
    }
}
