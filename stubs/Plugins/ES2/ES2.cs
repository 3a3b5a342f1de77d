// Stand-in for the Easy Save 2 plug-in: Save/Load of a string under "path?encrypt=true&password=…&tag=…",
// each tag stored AES-encrypted (PBKDF2 key from the password, HMAC-checked) so a wrong password or damage throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ES2
{
    public static void Save(string value, string identifier)
    {
        string path, password, tag;
        Parse(identifier, out path, out password, out tag);
        Dictionary<string, byte[]> tags;
        try { tags = ReadTags(path); }
        catch (Exception) { tags = new Dictionary<string, byte[]>(); }
        tags[tag] = Encrypt(Encoding.UTF8.GetBytes(value), password);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write(tags.Count);
            foreach (var pair in tags)
            {
                w.Write(pair.Key);
                w.Write(pair.Value.Length);
                w.Write(pair.Value);
            }
        }
    }

    public static T Load<T>(string identifier)
    {
        string path, password, tag;
        Parse(identifier, out path, out password, out tag);
        byte[] data;
        if (!ReadTags(path).TryGetValue(tag, out data)) throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + path);
        // Only string works as T: any other type throws InvalidCastException, while Easy Save 2
        // loads ints, floats, arrays and Unity types.
        return (T)(object)Encoding.UTF8.GetString(Decrypt(data, password));
    }

    static void Parse(string identifier, out string path, out string password, out string tag)
    {
        int q = identifier.IndexOf('?');
        path = q < 0 ? identifier : identifier.Substring(0, q);
        if (!Path.IsPathRooted(path)) path = Path.Combine(Application.persistentDataPath, path);
        password = "";
        tag = "";
        // Only password and tag are read and encrypt is ignored, so every tag is encrypted, while
        // Easy Save 2 encrypts only when encrypt=true is given.
        if (q < 0) return;
        foreach (string part in identifier.Substring(q + 1).Split('&'))
        {
            int eq = part.IndexOf('=');
            string key = eq < 0 ? part : part.Substring(0, eq), val = eq < 0 ? "" : part.Substring(eq + 1);
            if (key == "password") password = val;
            else if (key == "tag") tag = val;
        }
    }

    static Dictionary<string, byte[]> ReadTags(string path)
    {
        var tags = new Dictionary<string, byte[]>();
        using (var r = new BinaryReader(File.OpenRead(path)))
        {
            int count = r.ReadInt32();
            if (count < 0) throw new InvalidDataException("ES2: damaged file " + path);
            for (int i = 0; i < count; i++)
            {
                string tag = r.ReadString();
                int length = r.ReadInt32();
                if (length < 0 || length > r.BaseStream.Length - r.BaseStream.Position) throw new InvalidDataException("ES2: damaged file " + path);
                tags[tag] = r.ReadBytes(length);
            }
        }
        return tags;
    }

    // Layout of one tag: salt(16) iv(16) hmac(32) ciphertext.
    static byte[] Encrypt(byte[] plain, string password)
    {
        byte[] salt = RandomNumberGenerator.GetBytes(16), iv = RandomNumberGenerator.GetBytes(16), keys = Keys(password, salt);
        byte[] cipher;
        using (Aes aes = Aes.Create())
        {
            aes.Key = Slice(keys, 0, 32);
            cipher = aes.EncryptCbc(plain, iv);
        }
        byte[] mac = HMACSHA256.HashData(Slice(keys, 32, 32), Concat(iv, cipher));
        return Concat(Concat(salt, iv), Concat(mac, cipher));
    }

    static byte[] Decrypt(byte[] data, string password)
    {
        if (data.Length < 64) throw new CryptographicException("ES2: damaged data");
        byte[] keys = Keys(password, Slice(data, 0, 16)), iv = Slice(data, 16, 16), cipher = Slice(data, 64, data.Length - 64);
        byte[] mac = HMACSHA256.HashData(Slice(keys, 32, 32), Concat(iv, cipher));
        if (!CryptographicOperations.FixedTimeEquals(mac, Slice(data, 32, 32))) throw new CryptographicException("ES2: wrong password or damaged data");
        using (Aes aes = Aes.Create())
        {
            aes.Key = Slice(keys, 0, 32);
            return aes.DecryptCbc(cipher, iv);
        }
    }

    static byte[] Keys(string password, byte[] salt)
    {
        return Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 64);
    }

    static byte[] Slice(byte[] a, int start, int length)
    {
        byte[] r = new byte[length];
        Array.Copy(a, start, r, 0, length);
        return r;
    }

    static byte[] Concat(byte[] a, byte[] b)
    {
        byte[] r = new byte[a.Length + b.Length];
        a.CopyTo(r, 0);
        b.CopyTo(r, a.Length);
        return r;
    }
}
