using System;
using System.Drawing;
using System.IO;
using BraroRen.TypograFixImpl;

namespace Example
{
  public static class Program
  {
    public static void Main()
    {
      // highlighted HTML as an editor copies it
      var html = "<pre><font color=\"#0071c5\">int</font><font color=\"#000000\">[] a = </font>"
        + "<font color=\"#a31515\">&quot;x&lt;y&quot;</font></pre>";
      Console.WriteLine(SourceCodeMarkupConverter.Convert(html));

      // render a lambda and keep a copy of its PNG
      using (var renderer = new BitmapLambdaRenderer())
      {
        var path = renderer.Add("(g, size) => g.FillEllipse(Brushes.Red, 0, 0, size.Width, size.Height)",
          new Size(64, 48));
        File.Copy(path, "example.png", true);
        Console.WriteLine("example.png");
      }
    }
  }
}
