using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// System helpers of the update code.
/// </summary>
public static class UESysUtil
{
    /// <summary>
    /// The MD5 of the stream's content, as 32 lower-case hex digits.
    /// </summary>
    public static string GetMD5Str(Stream stream)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(stream);
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
