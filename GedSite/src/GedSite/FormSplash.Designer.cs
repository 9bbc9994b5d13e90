using System.Drawing;

namespace GedSite
{
    public partial class FormSplash
    {
        private Label labelProduct;
        private Label labelVersion;
        private PictureBox pictureBusy;

        private void InitializeComponent()
        {
            this.labelProduct = new Label();
            this.labelVersion = new Label();
            this.pictureBusy = new PictureBox();
            this.SuspendLayout();
            //
            // labelProduct
            //
            this.labelProduct.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);
            this.labelProduct.Location = new Point(12, 24);
            this.labelProduct.Size = new Size(336, 40);
            this.labelProduct.TextAlign = ContentAlignment.MiddleCenter;
            //
            // labelVersion
            //
            this.labelVersion.Location = new Point(12, 70);
            this.labelVersion.Size = new Size(336, 20);
            this.labelVersion.TextAlign = ContentAlignment.MiddleCenter;
            //
            // pictureBusy
            //
            this.pictureBusy.Location = new Point(164, 104);
            this.pictureBusy.Size = new Size(32, 32);
            this.pictureBusy.SizeMode = PictureBoxSizeMode.CenterImage;
            //
            // FormSplash
            //
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(360, 160);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.pictureBusy);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
