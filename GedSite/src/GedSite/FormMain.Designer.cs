using System.Drawing;

namespace GedSite
{
    public partial class FormMain
    {
        private CalnoVia.PropertyControls.PropertiesControl propertiesControl;

        private void InitializeComponent()
        {
            this.propertiesControl = new CalnoVia.PropertyControls.PropertiesControl();
            this.SuspendLayout();
            //
            // propertiesControl
            //
            this.propertiesControl.Dock = DockStyle.Fill;
            this.propertiesControl.Name = "propertiesControl";
            //
            // FormMain
            //
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.propertiesControl);
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
