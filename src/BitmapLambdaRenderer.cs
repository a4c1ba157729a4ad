using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using Microsoft.CSharp;

namespace BraroRen.TypograFixImpl
{
  /// <summary>
  /// Compiles rendering snippets in memory and keeps one temporary PNG per distinct snippet until
  /// it is removed or the renderer is disposed.
  /// </summary>
  public class BitmapLambdaRenderer : IDisposable
  {
    private readonly string codeTemplate;

    public Dictionary<string, string> sourceCodeAndGeneratedPaths = new Dictionary<string, string>();

    public BitmapLambdaRenderer()
    {
      // Without the embedded template resource, codeTemplate stays null and Add throws on
      // substitution.
      using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
          @"BraroRen.TypograFixImpl.BitmapRenderingTemplate.txt"))
      {
        if (s != null)
        {
          using (var sr = new StreamReader(s))
          {
            codeTemplate = sr.ReadToEnd();
          }
        }
      }
    }

    /// <summary>
    /// Results are keyed by the exact source text, so a repeat call returns the first file even
    /// when bitmapSize differs.
    /// </summary>
    public string Add(string sourceCode, Size bitmapSize)
    {
      // if the source code has already been added, simply return the stored value
      if (sourceCodeAndGeneratedPaths.ContainsKey(sourceCode))
      {
        return sourceCodeAndGeneratedPaths[sourceCode];
      }

      // Create Instance of CompilerParameters
      CompilerParameters compilerParameters = new CompilerParameters
      {
        GenerateInMemory = true,
        GenerateExecutable = false
      };

      var providerOptions = new Dictionary<string, string> {{"CompilerVersion", "v4.0"}};
      var cSharpCodeProvider = new CSharpCodeProvider(providerOptions);

      // add references to System.Drawing.dll and System.Core.dll
      compilerParameters.ReferencedAssemblies.Add("System.Drawing.dll");
      compilerParameters.ReferencedAssemblies.Add("System.Core.dll");

      // parse code source here
      var source = codeTemplate.Replace(@"%%%", sourceCode);
      var compilerResults = cSharpCodeProvider.CompileAssemblyFromSource(compilerParameters, source);
      cSharpCodeProvider.Dispose();
      if (compilerResults.Errors.HasErrors)
      {
        throw new Exception("Compilation failed -- errors in file");
      }

      // create instance of newly compiled code
      var asm = compilerResults.CompiledAssembly;
      // Only the first compiled type is used; it needs a public parameterless constructor and a
      // public Render taking the path and size.
      var type = asm.GetTypes()[0];
      var obj = Activator.CreateInstance(type);

      // get name of temp file to be stored for this source
      string tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + @".png");

      // invoke method to write bitmap
      var mi = type.GetMethod(@"Render");
      mi.Invoke(obj, new object[] { tempFile, bitmapSize });
      // The path is recorded only after Render returns, so a snippet whose rendering throws is not
      // cached.
      sourceCodeAndGeneratedPaths.Add(sourceCode, tempFile);

      // return generated path
      return tempFile;
    }

    public void Remove(string key)
    {
      // if the source code has been added, delete its file and forget it
      if (sourceCodeAndGeneratedPaths.ContainsKey(key))
      {
        File.Delete(sourceCodeAndGeneratedPaths[key]);
        sourceCodeAndGeneratedPaths.Remove(key);
      }
    }


    public void Dispose()
    {
      foreach (var tempFile in sourceCodeAndGeneratedPaths.Values)
      {
        File.Delete(tempFile);
      }
    }
  }
}
