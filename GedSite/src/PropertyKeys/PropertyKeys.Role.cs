/*
 * Holds six key strings prefixed "role." plus two option words for Mode.
 */
namespace PropertyKeys
{
    static class Role
    {
        public const string A = "role.a";
        public const string F = "role.f";
        public const string Label = "role.label";
        public const string M = "role.m";
        /// <summary>
        /// Mode's options are one-for-all and per-gender.
        /// </summary>
        public const string Mode = "role.mode";
        public const string Mode_OneForAll = "one-for-all";
        public const string Mode_PerGender = "per-gender";
        public const string Name = "role.name";
    }
}
