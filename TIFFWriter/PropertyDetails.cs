/*
 * Describes one calendar property row; ShowInTiff defaults to true when constructed.
 */
namespace TIFFWriter
{
    class PropertyDetails
    {
        public string Name;
        public string DisplayName;
        public bool ShowInTiff;
        public PropertyDetails()
        {
            this.ShowInTiff = true;
        }
    }
}
