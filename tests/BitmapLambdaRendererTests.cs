/*
 * Checks BitmapLambdaRenderer end to end: Add compiles a lambda source, draws it into a PNG of the
 * requested size and returns the file path, while Remove and Dispose delete those files.
 */
using System;
using System.Drawing;
using System.IO;
using BraroRen.TypograFixImpl;
using Xunit;

namespace Tests
{
  public class BitmapLambdaRendererTests
  {
    private const string RedEllipse = "(g, size) => g.FillEllipse(Brushes.Red, 0, 0, size.Width, size.Height)";
    private const string BlueFill = "(g, size) => g.Clear(Color.Blue)";

    [Fact]
    public void AddRendersLambdaToPngOnceAndRejectsBadCode()
    {
      using (var renderer = new BitmapLambdaRenderer())
      {
        var path = renderer.Add(RedEllipse, new Size(40, 20));

        using (var bitmap = new Bitmap(path))
        {
          Assert.Equal(new Size(40, 20), bitmap.Size);
          // The 40x20 ellipse fills the centre pixel (20, 10) red, while corner (0, 0) lies
          // outside it and stays fully transparent.
          Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(20, 10).ToArgb());
          Assert.Equal(0, bitmap.GetPixel(0, 0).A);
        }
        // Adding the same source at the same size again returns the existing path rather than a
        // new file.
        Assert.Equal(path, renderer.Add(RedEllipse, new Size(40, 20)));

        var e = Assert.Throws<Exception>(() => renderer.Add("(g, size) => g.NoSuchMethod()", new Size(4, 4)));
        Assert.Contains("Compilation failed", e.Message);
      }
    }

    [Fact]
    public void RemoveAndDisposeDeleteRenderedPngs()
    {
      string red, blue;
      using (var renderer = new BitmapLambdaRenderer())
      {
        red = renderer.Add(RedEllipse, new Size(8, 8));
        blue = renderer.Add(BlueFill, new Size(8, 8));

        renderer.Remove(RedEllipse);
        Assert.False(File.Exists(red));
        // The renderer keys its generated paths by the lambda source text.
        Assert.False(renderer.sourceCodeAndGeneratedPaths.ContainsKey(RedEllipse));
        Assert.True(File.Exists(blue));
      }
      Assert.False(File.Exists(blue));
    }
  }
}
