using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Util
{
    /// <summary>
    /// The writable data folder. It is a folder of its own, because the first launch deletes it
    /// whole before unpacking.
    /// </summary>
    public static string GetDataPath()
    {
        return Application.persistentDataPath + "/data/";
    }

    public static string md5(string source)
    {
        using (MD5 md5 = MD5.Create())
        {
            return Convert.ToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(source))).ToLowerInvariant();
        }
    }

    public static string md5file(string file)
    {
        using (FileStream fs = File.OpenRead(file))
        using (MD5 md5 = MD5.Create())
        {
            return Convert.ToHexString(md5.ComputeHash(fs)).ToLowerInvariant();
        }
    }
}
