// Stand-in for Aspose.Email.License: no licence file is accepted; the caller goes on unlicensed, as it does without one.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            if (!File.Exists(licenseName))
                throw new FileNotFoundException("Licence file not found.", licenseName);
            throw new InvalidOperationException("The licence is not accepted.");
        }
    }
}
