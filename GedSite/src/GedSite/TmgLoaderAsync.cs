/*
 * Loads a TMG project on a background worker behind a progress form, then publishes the attribute
 * names found in the data. Run creates the form and starts it with this task. DoWork builds the
 * Project, forwards its progress through the worker, loads the tables and converts them.
 * RunWorkerCompleted fills the attributes data list on success and then raises WorkCompleted
 * whether or not an error occurred. The progress form must exist before DoWork runs, since DoWork
 * writes its messages.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using CalnoVia.Utility;
using CalnoVia.Genealogy;
using CalnoVia.Properties;
using CalnoVia.Text;
using CalnoVia.TMG;
using CalnoVia.Windows;
using CalnoVia.Xml;
using CalnoVia.VariableFormatter;
using System.Reflection;
using System.Windows.Forms;

namespace GedSite;

	internal sealed class TmgLoaderAsync : IFormProgressTask, IDisposable
	{
		private readonly Control _owner;
		private readonly PropertiesContext _pc;
		private readonly string _filePath;
		private readonly int _dsid;
		private readonly string sentenceLanguage;
		private readonly string siteLanguage;

		private FormProgress? _progressForm;
		private bool _disposedValue;

		public TmgLoaderAsync(Control owner, string filePath, int dsid, PropertiesContext propertiesContext)
		{
			_owner = owner;
			_filePath = filePath;
			_dsid = dsid;
			_pc = propertiesContext;

			// Both language keys are read once at construction and passed to the Project in
			// DoWork.
			siteLanguage = propertiesContext.File.GetValueString("language.site-language");
			sentenceLanguage = propertiesContext.File.GetValueString("language.sentence-language");
		}

		/// <summary>
		/// Unset until DoWork creates the project; read it only after WorkCompleted reports no
		/// error.
		/// </summary>
		public Project TmgProject { get; private set; } = null!;
		public IPrinterCodes? PrinterCodes { get; set; }

		public event RunWorkerCompletedEventHandler? WorkCompleted;

		public object GetProgressForm => _progressForm!;

		public void Run()
		{
			log.Debug("Running {0}", nameof(TmgLoaderAsync));
			_progressForm = new FormProgress(_owner, _pc.GetName("ui.button-cancel"))
			{
				TaskDescription = "loading datafile",
				Title = ApplicationInformation.ApplicationName + " " + _pc.GetName("ui.load-data-file-progress-title")
			};
			_progressForm.ShowAndStart(this);
		}

		public void DoWork(object? sender, DoWorkEventArgs e)
		{
			MemoryUsage mu = new MemoryUsage();
			// The worker is kept so ProgressChanged can relay the project's percentages through
			// it.
			worker = sender as BackgroundWorker;

			var dateFormatterContext = OutputContext.GetDateFormatterContext(_pc);
			TmgProject = new Project(_filePath, _dsid, siteLanguage, sentenceLanguage, PrinterCodes, _pc, dateFormatterContext);
			TmgProject.SourceDispatcher.UnknownFormat = _pc.GetStringsValue("strings-tmg.unknown-format");
			// STOP source elements are handled by ConditionalPeriodHandlerHtml.
			TmgProject.SourceDispatcher.RegisterHandler("STOP", typeof(ConditionalPeriodHandlerHtml));

			// Subscribed before LoadTables so that loading progress reaches the worker.
			this.TmgProject.ProgressChanged += this.ProgressChanged;
			this._progressForm!.Message = string.Format(this._pc.GetName("ui.database-loading"), this._filePath);
			this.TmgProject.LoadTables(true);
			this._progressForm.Message = string.Format(this._pc.GetName("ui.database-converting"), this._filePath);
			this.TmgProject.Convert();
			mu.Log();
		}

		private void ProgressChanged(object? sender, ProgressChangedEventArgs e)
		{
			this.worker!.ReportProgress(e.ProgressPercentage);
		}

		public void RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error == null)
			{
				this.SetAttributeNames();
			}

			WorkCompleted?.Invoke(this, e);
		}

		private void SetAttributeNames()
		{
			List<IPropertySourceListItem> attributeNames = new List<IPropertySourceListItem>();
			// Attribute names come from the first person only, each used as both key and display
			// text; with no people an empty list is still registered.
			Person? person = this.TmgProject.PersonConverter.People.FirstOrDefault();
			if (person != null)
				foreach (KeyValuePair<string, string> pair in person.Attributes)
				{
					attributeNames.Add(new PropertySourceListItem(pair.Key, pair.Key));
				}
			this._pc.AddDataList("attributes", attributeNames);
		}

		private void Dispose(bool disposing)
		{
			if (!this._disposedValue)
			{
				if (disposing)
				{
					// Only the progress form is owned and disposed here.
					_progressForm?.Dispose();
				}

				this._disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
		private BackgroundWorker? worker;

		private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);
	}
