/*
 * Sensitivity codes run from Normal 0 to Confidential 3.
 */
namespace PrinoVex.Recovery.Email
{
    enum SensitivityType
    {
        Normal = 0,
        Personal = 1,
        Private = 2,
        Confidential = 3,
    }
}
