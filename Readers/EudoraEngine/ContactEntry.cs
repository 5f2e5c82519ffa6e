/*
 * Holds integer offset and length pairs for an address and a note.
 */
namespace TORTEZA.EudoraEngine
{
	public struct ContactEntry
	{
		public int Address_Offset;
		public int Address_Length;
		public int Note_Offset;
		public int Note_Length;
	};
}
