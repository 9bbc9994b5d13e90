using CalnoVia.Utility;

namespace CalnoVia.Scripting;

/// <summary>
/// Wraps script code in a C# template read from the folder set: the template's
/// <c>ScriptClassName</c> becomes the class name and its <c>/*ScriptCode*/</c> the code.
/// </summary>
public class PrepareWithTemplate
{
    public const string kClassNameMarker = "ScriptClassName";
    public const string kCodeMarker = "/*ScriptCode*/";

    private readonly string _templatePath;
    private string _template;

    public PrepareWithTemplate(FolderSet folders, string templateRelPath)
    {
        _templatePath = folders.GetFilePath(templateRelPath);
        if (string.IsNullOrEmpty(_templatePath))
            throw new FileNotFoundException($"Script template '{templateRelPath}' not found", templateRelPath);
    }

    /// <summary>
    /// The template with the class name and the code put in.
    /// </summary>
    public string Prepare(string code, string className)
    {
        _template ??= File.ReadAllText(_templatePath);
        return _template.Replace(kClassNameMarker, className).Replace(kCodeMarker, code);
    }
}
