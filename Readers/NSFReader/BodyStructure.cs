/*
 * Plain data holder pairing a sequence number with type and value strings.
 */
using System.Windows.Forms;
using TORTEZA.NSFReader;
using Logger;

namespace TORTEZA.NSFReader
{
    public class BodyStructure
    {
        public int BodySequence;
        public string BodyType;
        public string BodyValue;
    }
}
