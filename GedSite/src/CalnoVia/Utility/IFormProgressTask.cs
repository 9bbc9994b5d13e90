using System.ComponentModel;

namespace CalnoVia.Utility;

/// <summary>
/// A long task run on a background worker under a progress form. <see cref="Run"/> shows the form,
/// which calls <see cref="DoWork"/> on the worker thread and <see cref="RunWorkerCompleted"/> on
/// the UI thread; the task raises <see cref="WorkCompleted"/> from there for its caller.
/// </summary>
public interface IFormProgressTask
{
    event RunWorkerCompletedEventHandler WorkCompleted;

    /// <summary>
    /// The progress form of the running task.
    /// </summary>
    object GetProgressForm { get; }

    void Run();

    void DoWork(object sender, DoWorkEventArgs e);

    void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e);
}
