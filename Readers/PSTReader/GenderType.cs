/*
 * Gender codes: 0 unspecified, 1 female, 2 male.
 */
namespace PrinoVex.Recovery.Email
{
    enum GenderType
    {
        Unspecified = 0,
        Female = 1,
        Male = 2
    }
}
