// Stands in for the framework's helper RaldaVia.SDProcessing.U: GetShortName, which 003 uses for names over 63 characters.
using System;
using System.Security.Cryptography;
using System.Text;

namespace RaldaVia.SDProcessing
{
  public static partial class U
  {
    /// <summary>
    /// Cuts a name to maxLength characters; the last 9 become "_" and a hash of the whole name,
    /// so two long names with the same beginning stay different.
    /// </summary>
    public static string GetShortName(string name, int maxLength)
    {
      if (name == null || name.Length <= maxLength)
        return name;
      using (var md5 = MD5.Create())
      {
        var hash = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(name))).Replace("-", "").Substring(0, 8);
        return name.Substring(0, maxLength - 9) + "_" + hash;
      }
    }
  }
}
