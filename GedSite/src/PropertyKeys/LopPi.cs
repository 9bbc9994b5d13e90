/*
 * Names two settings under lop-pi., Field and Value, and lists twenty-two value constants for
 * Field.
 */
namespace PropertyKeys {
	static class LopPi {
		public const string Field = "lop-pi.field";
		/// <summary>
		/// Several field values share a stem and differ only in a suffix, such as "name",
		/// "name-reversed" and "name-rev-mi", or "age-l" and "age-lad". Each must therefore be
		/// matched as a whole string.
		/// </summary>
		public const string Field_Manual = "manual";
		public const string Field_Name = "name";
		public const string Field_NameMiddleInitials = "name-middle-initials";
		public const string Field_NameReversed = "name-reversed";
		public const string Field_NameRevMi = "name-rev-mi";
		public const string Field_GivenName = "given-name";
		public const string Field_Surname = "surname";
		public const string Field_Gender = "gender";
		public const string Field_Id = "id";
		public const string Field_Lifespan = "lifespan";
		public const string Field_PrimaryImage = "primary-image";
		public const string Field_Father = "father";
		public const string Field_Mother = "mother";
		public const string Field_DateBirth = "date-birth";
		public const string Field_YearBirth = "year-birth";
		public const string Field_DateDeath = "date-death";
		public const string Field_YearDeath = "year-death";
		public const string Field_AgeAd = "age-ad";
		public const string Field_AgeL = "age-l";
		public const string Field_AgeLad = "age-lad";
		public const string Field_AgeDeath = "age-death";
		public const string Field_DateLastEdited = "date-last-edited";
		public const string Value = "lop-pi.value";
	}
}
