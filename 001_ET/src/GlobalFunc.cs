/*
 * Static helpers: an alphanumeric check, lowercase-hex MD5 digests with optional repetition and
 * salt, an RC4-style character cipher, enum listing, and compact display of large numbers. The
 * numeric overloads funnel into the decimal versions of NumberToString and MathNumberDouble, which
 * floor to two decimals before a unit suffix is added. Encrypt and Decrypt run the same keystream,
 * so either one undoes the other.
 */
using ET;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
public static class GlobalFunc
{
    //正则表达 是否匹配
    public static bool CheckMatch(string value)
    {
        // The * quantifier lets the empty string match; any character outside ASCII letters and
        // digits, such as a space or an accented letter, fails.
        return Regex.IsMatch(value, @"^[a-zA-Z0-9]*$");
    }

    public static string md5(string Value)
    {
        // Hashes the UTF-8 bytes of Value and renders each of the 16 digest bytes as two lowercase
        // hex digits, giving a 32-character string.
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] bt = System.Text.Encoding.UTF8.GetBytes(Value);

        byte[] output = md5.ComputeHash(bt);
        string Out = "";
        for (int i = 0; i < output.Length; ++i)
        {
            Out += output[i].ToString("x2");
        }
        return Out;
    }

    public static string md5(string value, int count)
    {
        string str = md5(value);
        // Runs count extra rounds after the first hash, so count 0 hashes once and count 2 hashes
        // three times, each round hashing the hex text of the previous one.
        for (int i = 0; i < count; ++i)
        {
            str = md5(str);
        }
        return str;
    }

    public static string md5(string value, object salt)
    {
        // The salt's ToString text is appended before hashing, so value "a" with salt 5 hashes
        // "a5".
        return md5(value + salt.ToString());
    }
    public static string md5(string value, object salt,int count)
    {
        string str = md5(value, salt);
        for (int i = 0; i < count; ++i)
        {
            str = md5(str,salt);
        }
        return str;
    }

    public static string md5tochar(string value)
    {
        string strMd5 = md5(value);
        string strTemp = string.Empty;
        for (int i = 0; i < strMd5.Length; i++)
        {
            // Each of the 32 hex characters is hashed on its own and the digests are joined into a
            // 1024-character string, which is hashed again below.
            strTemp += md5(strMd5[i].ToString());
        }
        strTemp = md5(strTemp);
        // strTemp is read once as the salt, so that fixed text is appended on each of the four
        // hashes this call makes.
        strTemp = md5(strTemp, strTemp, 3);
        return strTemp;
    }

    public static string md5ForLen(string value,int len)
    {
        // len must be between 0 and 32, the digest length; outside that range Substring throws
        // ArgumentOutOfRangeException.
        return md5(value).Substring(0,len);
    }

    public static string jiami(string value,string ckey = "YOUR_CIPHER_KEY")
    {
        // Same as Encrypt, because the cipher XORs a keystream; jiami and jiemi give the same
        // output for the same key.
        return Encrypt(value, ckey);
    }
    public static string jiemi(string value, string ckey = "YOUR_CIPHER_KEY")
    {
        return Decrypt(value, ckey);
    }

    public static string Encrypt(string value, string ckey= "YOUR_CIPHER_KEY")
    {
        // Empty input is returned at once. ckey must be non-empty, because the key schedule below
        // reads key[0] before it checks the length.
        if (value == string.Empty || value == "")
        {
            return value;
        }

        int[] rBox = new int[256];
        for (int i = 0; i < 256; ++i)
        {
            rBox[i] = i;
        }

        char[] tkey = (ckey).ToCharArray();
        int[] key = new int[tkey.Length];
        for (int i = 0; i < tkey.Length; ++i)
        {
            key[i] = (int)tkey[i];
        }

        char[] tdata = value.ToCharArray();
        int[] data = new int[tdata.Length];
        for (int i = 0; i < tdata.Length; ++i)
        {
            data[i] = (int)tdata[i];
        }

        int j = 0,
            k = 0;
        int keyLen = (key.Length);
        for (int i = 0; i < 256; ++i)
        {
            int rBoxTemp = rBox[i];
            // j accumulates mod 256 while k cycles through the key, so a 3-character key feeds
            // key[0], key[1], key[2], key[0] and so on into the 256 swaps of the identity
            // permutation.
            j += rBoxTemp + key[k];
            if (j >= 256)
            {
                j %= 256;
            }

            rBox[i] = rBox[j];
            rBox[j] = rBoxTemp;

            ++k;
            if (k >= keyLen)
            {
                k = 0;
            }
        }

        int x = 0, y = 0;
        int dataLen = (data.Length);
        int[] ret = new int[dataLen];
        // Each step advances x, swaps rBox[x] with rBox[y], and XORs the character code with rBox
        // at (old rBox[x] + new rBox[x]) mod 256; the keystream depends only on the key, never on
        // the data.
        for (int i = 0; i < dataLen; ++i)
        {
            ++x;
            x %= 256;

            int rBoxX = rBox[x];
            y += rBoxX;
            y %= 256;

            rBox[x] = rBox[y];
            rBox[y] = rBoxX;

            int temp = rBoxX + rBox[x];
            temp %= 256;
            // The keystream value is below 256, so only the low 8 bits of each UTF-16 code unit
            // change; characters above 255 keep their high byte, and the output may hold
            // unprintable characters.
            ret[i] = (data[i] ^ rBox[temp]);
        }

        char[] cRet = new char[ret.Length];
        for (int i = 0; i < ret.Length; ++i)
        {
            cRet[i] = (char)ret[i];
        }

        string strRet = new string(cRet);
        return strRet;
    }

    public static string Decrypt( string value,string ckey= "YOUR_CIPHER_KEY")
    {
        // Matches Encrypt step for step; XOR with the same keystream restores the input, so
        // Decrypt(Encrypt(s, k), k) equals s.
        if (value == string.Empty || value == "")
        {
            return value;
        }

        int[] rBox = new int[256];
        for (int i = 0; i < 256; ++i)
        {
            rBox[i] = i;
        }

        char[] tkey = (ckey).ToCharArray();
        int[] key = new int[tkey.Length];
        for (int i = 0; i < tkey.Length; ++i)
        {
            key[i] = (int)tkey[i];
        }

        char[] tdata = value.ToCharArray();
        int[] data = new int[tdata.Length];
        for (int i = 0; i < tdata.Length; ++i)
        {
            data[i] = (int)tdata[i];
        }

        int j = 0, k = 0;
        int keyLen = (key.Length);
        for (int i = 0; i < 256; ++i)
        {
            int rBoxTemp = rBox[i];
            j += rBoxTemp + key[k];
            if (j >= 256)
                j %= 256;
            rBox[i] = rBox[j];
            rBox[j] = rBoxTemp;
            ++k;
            if (k >= keyLen)
                k = 0;
        }

        int x = 0, y = 0;
        int dataLen = (data.Length);
        int[] arrRet = new int[dataLen];
        for (int i = 0; i < dataLen; ++i)
        {
            ++x;
            x %= 256;

            int rBoxX = rBox[x];
            y += rBoxX;
            y %= 256;

            rBox[x] = rBox[y];
            rBox[y] = rBoxX;

            int temp = rBoxX + rBox[x];
            temp %= 256;
            arrRet[i] = data[i] ^ rBox[temp];
        }

        char[] cRet = new char[arrRet.Length];
        for (int i = 0; i < arrRet.Length; ++i)
        {
            cRet[i] = (char)arrRet[i];
        }

        return new string(cRet);
    }
    /// <summary>
    /// 获取枚举的列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static List<T> GetEnumList<T>()
    {
        List<T> list = new List<T>();
        // Enum.GetValues returns values sorted by the unsigned magnitude of their underlying
        // value, not by declaration order, and throws ArgumentException if T is not an enum.
        foreach (var item in System.Enum.GetValues(typeof(T)))
        {
            list.Add((T)item);
        }
        return list;
    }
    /// <summary>
    /// 将数值转化为有效单位
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string NumberToString(int value)
    {
        // Routes through decimal so every overload shares the decimal path below; every int and
        // long fits in decimal.
        return NumberToString(decimal.Parse(value.ToString()));
    }

    public static string NumberToString(float value)
    {
        // The explicit float-to-decimal cast throws OverflowException for NaN, infinities or
        // magnitudes beyond decimal's range of about 7.9e28.
        return NumberToString((decimal)value);
    }

    public static string NumberToString(double value)
    {
        return NumberToString((decimal)value);
    }

    public static string NumberToString(long value)
    {
        return NumberToString(decimal.Parse(value.ToString()));
    }

    public static double MathNumberDouble(int value, int wei)
    {
        return MathNumberDouble(decimal.Parse(value.ToString()), wei);
    }

    public static double MathNumberDouble(float value, int wei)
    {
        return MathNumberDouble(decimal.Parse(value.ToString()), wei);
    }

    public static double MathNumberDouble(double value, int wei)
    {
        return MathNumberDouble(decimal.Parse(value.ToString()), wei);
    }

    public static double MathNumberDouble(long value, int wei)
    {
        return MathNumberDouble(decimal.Parse(value.ToString()) , wei);
    }

    public static double MathNumberDouble(decimal value, int wei)
    {
        // The 10^wei multiply and divide cancel, so wei changes nothing beyond double rounding.
        // The value is floored to two decimals: 12.3456 gives floor(1234.56)/100 = 12.34, and
        // -1.234 gives -1.24.
        return Math.Floor(((double)value * Math.Pow(10, wei)) / (Math.Pow(10, wei)) * 100) / 100;
    }

    #region 数值单位转换
    /// <summary>
    /// 将数值转化为有效单位
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string NumberToString(decimal value)
    {
        double val = (double)value;
        string ret = string.Empty;
        int cardinary = 1000;
        //小于1000
        if (value < cardinary)
        {
            // Every negative value takes this branch, so -5000 prints as -5000 with no K suffix.
            ret = MathNumberDouble(value, 2).ToString();
        }
        //小于1000^2,大于等于1000
        else if (val >= cardinary && val < Math.Pow(cardinary, 2))
        {
            // 1500 / 1000 gives 1.5K; 999999 gives 999.99K, because flooring never rounds up into
            // the next unit.
            ret = string.Format("{0}K", MathNumberDouble(value / cardinary , 2));
        }
        //小于1000^3,大于等于1000^2
        else if (val >= Math.Pow(cardinary, 2) && val < Math.Pow(cardinary, 3))
        {
            // 1234567 / 10^6 = 1.234567, floored to 1.23 and printed as 1.23M; double.ToString
            // uses the current culture's decimal separator.
            ret = string.Format("{0}M", MathNumberDouble(val / Math.Pow(cardinary, 2), 2));
        }
        //小于1000^4,大于等于1000^3
        else if (val >= Math.Pow(cardinary, 3) && val < Math.Pow(cardinary, 4))
        {
            ret = string.Format("{0}G", MathNumberDouble(val / Math.Pow(cardinary, 3) , 2));
        }
        //小于1000^5,大于等于1000^4
        else if (val >= Math.Pow(cardinary, 4) && val < Math.Pow(cardinary, 5))
        {
            ret = string.Format("{0}T", MathNumberDouble(val / Math.Pow(cardinary, 4), 2));
        }
        //小于1000^6,大于等于1000^5
        else if (val >= Math.Pow(cardinary, 5) && val < Math.Pow(cardinary, 6))
        {
            ret = string.Format("{0}P", MathNumberDouble(val / Math.Pow(cardinary, 5) , 2));
        }
        //小于1000^7,大于等于1000^6
        else if (val >= Math.Pow(cardinary, 6) && val < Math.Pow(cardinary, 7))
        {
            ret = string.Format("{0}E", MathNumberDouble(val / Math.Pow(cardinary, 6) , 2));
        }
        //小于1000^8,大于等于1000^7
        else if (val >= Math.Pow(cardinary, 7) && val < Math.Pow(cardinary, 8))
        {
            ret = string.Format("{0}Z", MathNumberDouble(val / Math.Pow(cardinary, 7), 2));
        }
        //小于1000^9,大于等于1000^8
        else if (val >= Math.Pow(cardinary, 8) && val < Math.Pow(cardinary, 9))
        {
            ret = string.Format("{0}Y", MathNumberDouble(val / Math.Pow(cardinary, 8) , 2));
        }
        //小于1000^10,大于等于1000^9
        else if (val >= Math.Pow(cardinary, 9) && val < Math.Pow(cardinary, 10))
        {
            ret = string.Format("{0}B", MathNumberDouble(val / Math.Pow(cardinary, 9) , 2));
        }
        //小于1000^11,大于等于1000^10
        else if (val >= Math.Pow(cardinary, 10) && val < Math.Pow(cardinary, 11))
        {
            ret = string.Format("{0}N", MathNumberDouble(val / Math.Pow(cardinary, 10), 2));
        }
        //小于1000^12,大于等于1000^11
        else if (val >= Math.Pow(cardinary, 11) && val < Math.Pow(cardinary, 12))
        {
            ret = string.Format("{0}D", MathNumberDouble(val / Math.Pow(cardinary, 11) , 2));
        }
        //大于等于1000^12
        else
        {
            // Values of 1000^12 and above print as this symbol instead of a number.
            ret = "∞";
        }
        return ret;
    }
    #endregion
}
