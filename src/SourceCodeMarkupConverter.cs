using System.Net;
using System.Text.RegularExpressions;

namespace BraroRen.TypograFixImpl
{
  public class SourceCodeMarkupConverter
  {
    // Some RegEx that matches this:
    // <font color="#000000">
    // <font color="#0071c5">
    // <font color="#6f008a">
    // [ \x{000001-000020} ]static[ \x{000001-000020} ][ \x{000001-000020} ]</font><font color="#000000">void</font>[ \x{000001-000020} ]<font color="#000000">Main</font><font color="#000000">(</font><font color="#0071c5">string</font><font color="#000000">[</font><font color="#000000">]</font><font color="#000000">args</font><font color="#000000">)</font>
    public static string Convert(string html)
    {

      // Brackets are escaped first so that only the color tags added below keep bare brackets.
      var result = html.Replace("[", "\\[").Replace("]", "\\]").Replace("<br/>", string.Empty);
      result = Regex.Replace(result, @"<font color=\"".(......)"">", m => Util.ToExpandedColor(m.Groups[1].Value));
      result = Regex.Replace(result, @"<font ([^>])+>", string.Empty);
      result = Regex.Replace(result, @"<(/?)(pre|code|blockquote)>", string.Empty);
      result = result.Replace(@"</font>", @"[#000000000]");

      // Decoding comes last so that decoded "<" characters in code are not removed as tags.
      return WebUtility.HtmlDecode(result);
    }
  }
}
