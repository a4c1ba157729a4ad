using System;

namespace BraroRen.TypograFixImpl
{
  public static class Util
  {
    // "0071c5" (the hex digits of an HTML colour) becomes "[#000113197]"
    public static string ToExpandedColor(string hexColor)
    {
      var r = Convert.ToInt32(hexColor.Substring(0, 2), 16);
      var g = Convert.ToInt32(hexColor.Substring(2, 2), 16);
      var b = Convert.ToInt32(hexColor.Substring(4, 2), 16);
      return String.Format("[#{0:000}{1:000}{2:000}]", r, g, b);
    }
  }
}
