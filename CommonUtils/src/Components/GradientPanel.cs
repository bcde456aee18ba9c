/*
 * A Windows Forms panel that paints its whole background as a horizontal linear gradient and can
 * draw a solid border around its client area. The colors and the border flag sit in fields behind
 * plain properties, and OnPaint reads them on every repaint. Both constructors run
 * InitializeComponent and then Init, which sets the default gradient colors. The setters only
 * store values, so a change shows at the panel's next repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace CommonUtils.Components
{
    public class GradientPanel : Panel
    {
        /// <summary>
        /// Start and end colors of the gradient, set from system colors by Init until a caller
        /// assigns new ones.
        /// </summary>
        private Color m_Left;
        private Color m_Right;
        private Color m_BorderColor;
        /// <summary>
        /// The border is drawn only when this is true, and it starts false.
        /// </summary>
        private bool m_PaintBorder;
        private IContainer components;

        public GradientPanel():base()
        {
            InitializeComponent();
            Init();
        }

        public GradientPanel(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Init();
        }

        public Color BeginColor
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        public Color EndColor
        {
            get { return m_Right; }
            set { m_Right = value; }
        }

        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; }
        }

        [Browsable(true)]
        public bool PaintBorder
        {
            get { return m_PaintBorder; }
            set { m_PaintBorder = value; }
        }


        /// <summary>
        /// Being public, a later call resets both gradient colors to the defaults but leaves the
        /// border settings as they are.
        /// </summary>
        public void Init()
        {
            m_Left = System.Drawing.SystemColors.ActiveCaption;
            m_Right = System.Drawing.SystemColors.Control;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Gradient from the begin color at left to the end color at right
            LinearGradientBrush brush =
                new LinearGradientBrush(new Point(0, 0),
                                        new Point(Width, 0),
                                        m_Left, m_Right);

            Rectangle R = new Rectangle(0, 0, Width, Height);
            e.Graphics.FillRectangle(brush, R);

            // The border is drawn after the fill so that it lies on top of it.
            if (m_PaintBorder)
            {
                // Border
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle,
                    m_BorderColor, ButtonBorderStyle.Solid);
            }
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
