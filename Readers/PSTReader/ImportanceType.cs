/*
 * Importance codes 0 to 2, with Normal as 1.
 */
namespace PrinoVex.Recovery.Email
{
    enum ImportanceType
    {
        Low = 0,
        Normal = 1,
        High = 2
    }
}
