// Stand-in for the one member of Aliyun's OSS .NET SDK (Aliyun.OSS.SDK, not to be had here) that
// velmeVik's OSSOperation calls: OssUtils.ComputeContentMd5, the base64 MD5 that the store takes as Content-MD5.
using System;
using System.IO;

namespace Aliyun.OSS { }
namespace Aliyun.OSS.Common { }

namespace Aliyun.OSS.Util
{
    public static class OssUtils
    {
        /// <summary>Base64 of the MD5 of the stream's first partSize bytes, read from where it stands.</summary>
        public static string ComputeContentMd5(Stream input, long partSize)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] buffer = new byte[8192];
                long left = partSize;
                int read;
                while (left > 0 && (read = input.Read(buffer, 0, (int)Math.Min(buffer.Length, left))) > 0)
                {
                    md5.TransformBlock(buffer, 0, read, null, 0);
                    left -= read;
                }
                md5.TransformFinalBlock(new byte[0], 0, 0);
                return Convert.ToBase64String(md5.Hash);
            }
        }
    }
}
