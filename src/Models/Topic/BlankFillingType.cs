/*
 * Explicit codes run from 0 to 14 without gaps and then jump to 20 and 21. Casting 15 to 19 gives
 * values with no member name.
 */
namespace ValroZo.Models.Topic
{
    public enum BlankFillingType
    {
        Default = 0,
        Telephone = 1,
        Name = 2,
        Email = 3,
        Company = 4,
        Position = 5,
        HomeTel = 6,
        HomeAddress = 7,
        PersonalWebsite = 8,
        CompanyWebsite = 9,
        Sex = 10,
        ImageCapture = 11,
        IdCard = 12,
        Passport = 13,
        Tel = 14,
        Nationality = 20,
        BirthDate = 21
    }
}
