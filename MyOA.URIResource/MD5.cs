using System;

namespace MyOA.URIResource
{
    /// <summary>The base64 MD5 digest that the object store takes as Content-MD5; "" when it can't be made.</summary>
    public class MD5
    {
        public string CreateMDString(byte[] data)
        {
            try
            {
                using (var md5 = System.Security.Cryptography.MD5.Create())
                {
                    return Convert.ToBase64String(md5.ComputeHash(data));
                }
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
