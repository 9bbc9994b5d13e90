using System.Reflection;
using System.Xml;
using CalnoVia.Utility;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;

namespace CalnoVia.Logger;

/// <summary>
/// Hands out loggers that write through log4net. Setting <see cref="ConfigFilePath"/> configures
/// log4net from that file. Besides its <c>log4net</c> element the file may hold a
/// <c>customProperties</c> element of <c>property</c> elements (<c>name</c>, <c>value</c>); each one
/// is kept in <see cref="CustomProperties"/> and set as a log4net global property, so the appenders
/// can use it as <c>%property{name}</c>. In a value, <c>{Name}</c> stands for the
/// <see cref="Environment.SpecialFolder"/> of that name.
/// </summary>
public class Log4NetFactory : ILoggerFactory
{
    private readonly ILoggerRepository _repository;
    private string _configFilePath = string.Empty;

    public Log4NetFactory()
    {
        _repository = log4net.LogManager.GetRepository(typeof(Log4NetFactory).Assembly);
    }

    /// <summary>
    /// The name of the logger configuration file that is searched for in the runtime folders.
    /// </summary>
    public string ConfigFilename { get; } = "log4net.config";

    /// <summary>
    /// The subfolder of the runtime configuration folder that may hold the logger configuration.
    /// </summary>
    public string RuntimeFolder { get; } = "Logger";

    /// <summary>
    /// The properties read from the configuration file; the indexer throws for a name the file
    /// does not define.
    /// </summary>
    public IDictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>(StringComparer.Ordinal);

    public string ConfigFilePath
    {
        get => _configFilePath;
        set
        {
            _configFilePath = value;
            ReadCustomProperties(value);
            XmlConfigurator.Configure(_repository, new FileInfo(value));
        }
    }

    /// <summary>
    /// Returns the configured appender of that name, or null.
    /// </summary>
    public IAppender? GetAppenderByName(string name)
    {
        return _repository.GetAppenders().FirstOrDefault(a => a.Name == name);
    }

    public ILogger GetLogger(string name)
    {
        return new Log4NetLogger(log4net.LogManager.GetLogger(_repository.Name, name));
    }

    private void ReadCustomProperties(string path)
    {
        var doc = new XmlDocument();
        doc.Load(path);
        foreach (XmlElement property in doc.SelectNodes("//customProperties/property")!)
        {
            var name = property.GetAttribute("name");
            var value = ExpandSpecialFolders(property.GetAttribute("value"));
            CustomProperties[name] = value;
            log4net.GlobalContext.Properties[name] = value;
            if (name == "LogFolderPath")
            {
                Directory.CreateDirectory(value);
            }
        }
    }

    private static string ExpandSpecialFolders(string value)
    {
        foreach (Environment.SpecialFolder folder in Enum.GetValues(typeof(Environment.SpecialFolder)))
        {
            var token = "{" + folder + "}";
            if (value.Contains(token))
            {
                value = value.Replace(token, Environment.GetFolderPath(folder));
            }
        }

        return value.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
    }
}
