/*
 * Declares an empty internal class that has no fields or members.
 */
namespace PrinoVex.Recovery.Edb
{
    class EdbFileHeader
    {
    }
}
