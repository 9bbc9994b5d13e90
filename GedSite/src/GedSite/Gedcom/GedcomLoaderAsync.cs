using System.ComponentModel;
using System.Reflection;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Utility;
using CalnoVia.Windows;

namespace GedSite.Gedcom;

/// <summary>
/// Loads a GEDCOM file on a background worker while a progress form is shown, as
/// <see cref="TmgLoaderAsync"/> does for a TMG project, then publishes the attribute names.
/// </summary>
internal sealed class GedcomLoaderAsync : IFormProgressTask, IDisposable
{
	private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

	private readonly Control _owner;
	private readonly PropertiesContext _pc;
	private readonly string _filePath;
	private readonly string _charValue;

	private FormProgress? _progressForm;
	private BackgroundWorker? _worker;
	private bool _disposedValue;

	public GedcomLoaderAsync(Control owner, string filePath, PropertiesContext propertiesContext)
	{
		_owner = owner;
		_filePath = filePath;
		_pc = propertiesContext;
		// Read on the UI thread so DoWork does not read the property file.
		_charValue = propertiesContext.File.GetValueString("database.char-value");
	}

	public event RunWorkerCompletedEventHandler? WorkCompleted;

	public object GetProgressForm => _progressForm!;

	public void Run()
	{
		log.Debug("Running {0}", nameof(GedcomLoaderAsync));
		_progressForm = new FormProgress(_owner, _pc.GetName("ui.button-cancel"))
		{
			TaskDescription = "loading datafile",
			Title = ApplicationInformation.ApplicationName + " " + _pc.GetName("ui.load-data-file-progress-title")
		};
		_progressForm.ShowAndStart(this);
	}

	public void DoWork(object? sender, DoWorkEventArgs e)
	{
		_worker = sender as BackgroundWorker;
		_progressForm!.Message = string.Format(_pc.GetName("ui.database-loading"), _filePath);
		GedcomLoader.Load(_filePath, _charValue, ProgressChanged);
	}

	private void ProgressChanged(object? sender, ProgressChangedEventArgs e)
	{
		if (_worker?.WorkerReportsProgress == true)
			_worker.ReportProgress(e.ProgressPercentage);
	}

	public void RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
	{
		if (e.Error == null && !e.Cancelled)
			SetAttributeNames();
		WorkCompleted?.Invoke(this, e);
	}

	/// <summary>
	/// The attribute names of everybody, for the "attributes" data list.
	/// </summary>
	private void SetAttributeNames()
	{
		List<IPropertySourceListItem> attributeNames = new();
		foreach (string name in Database.People.SelectMany(p => p.Attributes.Keys).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
			attributeNames.Add(new PropertySourceListItem(name, name));
		_pc.AddDataList("attributes", attributeNames);
	}

	public void Dispose()
	{
		if (!_disposedValue)
		{
			_progressForm?.Dispose();
			_disposedValue = true;
		}
	}
}
