using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using CalnoVia.Utility;

namespace CalnoVia.Windows;

/// <summary>
/// Shows the progress of a task run on a background worker. The worker gets the form as its
/// argument, reports progress in percent and may be cancelled by the Cancel button. The form
/// closes when the work ends; the task that made it disposes it.
/// </summary>
public partial class FormProgress : Form
{
    private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod()!);

    private readonly Control _owner;
    private readonly BackgroundWorker _worker;
    private IFormProgressTask? _task;
    private string _message = string.Empty;

    public FormProgress(Control owner, string cancelButtonText)
    {
        InitializeComponent();
        _owner = owner;
        buttonCancel.Text = cancelButtonText;
        _worker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true,
        };
        AllowCancel = false;
    }

    /// <summary>
    /// The window title.
    /// </summary>
    public string Title
    {
        get => Text;
        set => Text = value;
    }

    /// <summary>
    /// What the task does, for the log ("making site").
    /// </summary>
    public string TaskDescription { get; set; } = string.Empty;

    /// <summary>
    /// Whether the Cancel button is offered.
    /// </summary>
    public bool AllowCancel
    {
        get => buttonCancel.Visible;
        set => buttonCancel.Visible = value;
    }

    /// <summary>
    /// The line of text under the progress bar; may be set from the worker thread.
    /// </summary>
    public string Message
    {
        get => _message;
        set
        {
            _message = value ?? string.Empty;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => labelMessage.Text = _message));
            }
            else
            {
                labelMessage.Text = _message;
            }
        }
    }

    /// <summary>
    /// Shows the form over its owner and starts the task's work on the background worker.
    /// </summary>
    public void ShowAndStart(IFormProgressTask task)
    {
        _task = task;
        _worker.DoWork += task.DoWork;
        _worker.ProgressChanged += Worker_ProgressChanged;
        _worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

        log.Info("Starting {0}", TaskDescription);
        var ownerForm = _owner.FindForm();
        if (ownerForm is not null)
        {
            StartPosition = FormStartPosition.Manual;
            Location = new Point(ownerForm.Left + (ownerForm.Width - Width) / 2, ownerForm.Top + (ownerForm.Height - Height) / 2);
        }

        Show(ownerForm);
        _worker.RunWorkerAsync(this);
    }

    private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
    }

    private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Error is not null)
        {
            log.Error("{0} failed: {1}", TaskDescription, e.Error);
        }
        else
        {
            log.Info(e.Cancelled ? "Cancelled {0}" : "Finished {0}", TaskDescription);
        }

        Hide();
        _task!.RunWorkerCompleted(sender, e);
    }

    private void ButtonCancel_Click(object sender, EventArgs e)
    {
        buttonCancel.Enabled = false;
        _worker.CancelAsync();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // While the work runs, closing the window asks to cancel instead.
        if (_worker.IsBusy && e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            if (AllowCancel && buttonCancel.Enabled)
            {
                ButtonCancel_Click(this, EventArgs.Empty);
            }
        }

        base.OnFormClosing(e);
    }
}
