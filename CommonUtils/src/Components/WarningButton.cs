/*
 * A button that shows a warning-shield image at its left and no text. The image comes from the
 * project resources through an image list the button builds itself. Both constructors run Init
 * after InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Components
{
    public class WarningButton : Button
    {
        private ImageList m_ImageList;
        private IContainer components;

        public WarningButton() : base()
        {
            InitializeComponent();
            Init();
        }

        public WarningButton(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Init clears Text, and ImageIndex 0 refers to the single image added here.
        /// </summary>
        private void Init()
        {
            m_ImageList = new ImageList();

            m_ImageList.Images.Add(Properties.Resources.warning_shield_16);
            this.ImageList = m_ImageList;
            // Fuchsia pixels in the image are drawn as transparent.
            m_ImageList.TransparentColor = Color.Fuchsia;
            this.Text = "";
            this.ImageIndex = 0;
            this.ImageAlign = ContentAlignment.MiddleLeft;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
