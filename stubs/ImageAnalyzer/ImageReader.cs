// Stand-in for the image analysis engine: no detector is available, so no image is reported as showing humans.
namespace TORTEZA.Forensic.ImageAnalyzer
{
    public class ImageStats
    {
    }

    public class ImageReader
    {
        public bool HasHumans(string p_strImageFilePath, ref ImageStats p_objStats)
        {
            return false;
        }
    }
}
