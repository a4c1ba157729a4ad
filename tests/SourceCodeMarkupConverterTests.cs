/*
 * Checks SourceCodeMarkupConverter on HTML as an editor copies it.
 */
using BraroRen.TypograFixImpl;
using Xunit;

namespace Tests
{
  public class SourceCodeMarkupConverterTests
  {
    [Fact]
    public void ConvertTurnsHighlightedHtmlIntoColourMarkup()
    {
      var html = "<pre><font face=\"Consolas\"><font color=\"#0071c5\">string</font>"
        + "<font color=\"#000000\">[] s = </font><br/>"
        + "<font color=\"#a31515\">&quot;a&lt;b&quot;</font></font></pre>";

      // Each font colour becomes an expanded marker, and every closing font tag, the face-only one
      // too, emits black; br and pre vanish and brackets get escaped.
      Assert.Equal(
        "[#000113197]string[#000000000][#000000000]\\[\\] s = [#000000000]"
        + "[#163021021]\"a<b\"[#000000000][#000000000]",
        SourceCodeMarkupConverter.Convert(html));
    }
  }
}
