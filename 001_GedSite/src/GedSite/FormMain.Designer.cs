using System.Drawing;

namespace GedSite
{
    public partial class FormMain
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // FormMain
            //
            this.ClientSize = new Size(1000, 700);
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
