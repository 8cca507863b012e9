using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Checks the signature block at the end of a downloaded file: everything before
/// "-----BEGIN ELEMENT SIGNATURE-----\n" is signed (RSA, SHA-256), the block holds the signature in
/// base64 up to "-----END ELEMENT SIGNATURE-----". The public key is the package's
/// Signature/element_public_key (PEM); without it no file passes.
/// </summary>
public static class UESignature
{
    private const string BEGIN_SIGNATURE = "-----BEGIN ELEMENT SIGNATURE-----\n";
    private const string END_SIGNATURE = "-----END ELEMENT SIGNATURE-----";
    private const string PUBLIC_KEY_PATH = "Signature/element_public_key";

    public static bool VerifyFile(string path)
    {
        if (!File.Exists(path))
            return false;

        string text = File.ReadAllText(path, Encoding.UTF8);
        int begin = text.IndexOf(BEGIN_SIGNATURE);
        if (begin < 0)
            return false;

        int sigStart = begin + BEGIN_SIGNATURE.Length;
        int end = text.IndexOf(END_SIGNATURE, sigStart);
        if (end < 0)
            return false;

        byte[] signature;
        try
        {
            signature = Convert.FromBase64String(text.Substring(sigStart, end - sigStart).Trim());
        }
        catch (FormatException)
        {
            return false;
        }

        TextAsset key = Resources.Load(PUBLIC_KEY_PATH) as TextAsset;
        if (key == null)
            return false;

        byte[] content = Encoding.UTF8.GetBytes(text.Substring(0, begin));
        try
        {
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportFromPem(key.text);
                return rsa.VerifyData(content, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            }
        }
        catch (CryptographicException)
        {
            return false;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }
}
