using System.Drawing;

namespace CalnoVia.Windows;

public partial class FormProgress
{
    private ProgressBar progressBar;
    private Label labelMessage;
    private Button buttonCancel;

    private void InitializeComponent()
    {
        this.progressBar = new ProgressBar();
        this.labelMessage = new Label();
        this.buttonCancel = new Button();
        this.SuspendLayout();
        //
        // progressBar
        //
        this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.progressBar.Location = new Point(12, 12);
        this.progressBar.Size = new Size(436, 23);
        //
        // labelMessage
        //
        this.labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.labelMessage.AutoEllipsis = true;
        this.labelMessage.Location = new Point(12, 44);
        this.labelMessage.Size = new Size(436, 20);
        //
        // buttonCancel
        //
        this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonCancel.Location = new Point(358, 74);
        this.buttonCancel.Size = new Size(90, 26);
        this.buttonCancel.Click += this.ButtonCancel_Click;
        //
        // FormProgress
        //
        this.ClientSize = new Size(460, 112);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.labelMessage);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormProgress";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
}
