// Stand-in for the UtilityLibrary wizard pages, which no package registry serves. Written from FrmMain's calls:
// a page shows its Title, Description and HeaderImage; the welcome and final pages add Description2 and an image of ImageList.
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary.Wizards
{
    /// <summary>
    /// a page of the wizard with Title, Description and HeaderImage at its top
    /// </summary>
    public class WizardPageBase : UserControl
    {
        private string title, description;
        private Image headerImage;

        public string Title
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; Invalidate(); }
        }

        public Image HeaderImage
        {
            get { return headerImage; }
            set { headerImage = value; Invalidate(); }
        }

        public bool HelpAvailable { get; set; }

        public ImageList ImageList { get; set; }

        public int ImageIndex { get; set; }

        public int Index { get; set; }

        public WizardForm WizardPageParent { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (HeaderImage != null)
                e.Graphics.DrawImage(HeaderImage, Width - 60, 4, 56, 56);
            using (Font bold = new Font(Font, FontStyle.Bold))
                e.Graphics.DrawString(Title, bold, Brushes.Black, 10, 10);
            e.Graphics.DrawString(Description, Font, Brushes.Black, new RectangleF(20, 30, Width - 90, 30));
            e.Graphics.DrawLine(Pens.Gray, 0, 64, Width, 64);
        }
    }

    /// <summary>
    /// the first page: HeaderImage at its left, the image at ImageIndex, Title, Description and Description2
    /// </summary>
    public class WizardWelcomePage : WizardPageBase
    {
        private string description2;

        public string Description2
        {
            get { return description2; }
            set { description2 = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (HeaderImage != null)
                e.Graphics.DrawImage(HeaderImage, 0, 0, 150, Height);
            if (ImageList != null && ImageIndex < ImageList.Images.Count)
                e.Graphics.DrawImage(ImageList.Images[ImageIndex], 170, 20);
            using (Font bold = new Font(Font.FontFamily, 12, FontStyle.Bold))
                e.Graphics.DrawString(Title, bold, Brushes.Black, new RectangleF(170, 60, Width - 180, 40));
            e.Graphics.DrawString(Description, Font, Brushes.Black, new RectangleF(170, 110, Width - 180, 60));
            e.Graphics.DrawString(Description2, Font, Brushes.Black, new RectangleF(170, 180, Width - 180, 60));
        }
    }

    /// <summary>
    /// the last page, drawn as the welcome page
    /// </summary>
    public class WizardFinalPage : WizardWelcomePage
    {
        public bool FinishPage { get; set; }

        public bool WelcomePage { get; set; }
    }
}
