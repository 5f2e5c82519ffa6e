// Stand-in for Aspose.Email.License: no licence can be verified here, so every licence is refused.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        /// <summary>Throws for a missing licence file, and refuses any file that is there.</summary>
        public void SetLicense(string licenseName)
        {
            if (!File.Exists(licenseName))
            {
                throw new FileNotFoundException("Cannot find license '" + licenseName + "'.", licenseName);
            }
            throw new InvalidOperationException("The license '" + licenseName + "' is not valid.");
        }
    }
}
