/*
 * A panel that does its own double buffering. It draws its BackColor and an optional image into a
 * BufferedGraphics buffer, then copies the buffer to the screen on each Paint. The built-in
 * OptimizedDoubleBuffer style is turned off, the buffer is reallocated at the current
 * DisplayRectangle whenever the panel resizes, and it is released in Dispose. Init must allocate
 * the buffer before the first Render and before the handlers are attached, since both draw into
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace CommonUtils
{
    public class DoubleBufferedPanel : Panel
    {
        /// <summary>
        /// The application-wide context from BufferedGraphicsManager.Current. The buffer it
        /// allocates is sized to DisplayRectangle as it was at the last allocation.
        /// </summary>
        private BufferedGraphicsContext m_Context;
        private BufferedGraphics m_BufPanel;

        private Image m_DoubleBufferImage;

        private System.ComponentModel.IContainer components;

        [Browsable(true)]
        [DefaultValue(null)]
        [Description(" ")]
        public Image DoubleBufferImage
        {
            get { return m_DoubleBufferImage; }
            set 
            { 
                // Invalidating makes the next Paint redraw the buffer with the new image.
                m_DoubleBufferImage = value;
                Invalidate();
            }
        }

        public DoubleBufferedPanel()
        {
            InitializeComponent();
            Init();
        }

        public DoubleBufferedPanel(System.ComponentModel.IContainer container)
        {
            // Adding to the container ties this panel's disposal to the container's.
            container.Add(this);     
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            SetBuffer();
            SetStyle();
            Render();
            SetHandlers();
        }

        private void SetBuffer()
        {
            // The old buffer is disposed before a new one is allocated at the current
            // DisplayRectangle, so each panel keeps only one buffer at a time.
            if (m_BufPanel != null)
                m_BufPanel.Dispose();
            m_Context = BufferedGraphicsManager.Current;
            using (Graphics target = CreateGraphics())
                m_BufPanel = m_Context.Allocate(target, DisplayRectangle);
        }

        private void SetHandlers()
        {
            Paint += DoubleBufferedPanel_Paint;
            Resize += DoubleBufferedPanel_Resize;
        }

        private void DoubleBufferedPanel_Resize(object sender, EventArgs e)
        {
            SetBuffer();
        }

        private void Render()
        {            
            PaintPanel();
            using (Graphics target = CreateGraphics())
                m_BufPanel.Render(target);
        }

        private void SetStyle()
        {
            // This private overload calls the inherited two-argument SetStyle, switching off
            // built-in double buffering because the panel manages its own.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        }

        private void DoubleBufferedPanel_Paint(object sender, PaintEventArgs e)
        {
            // The whole buffer is redrawn on every Paint and copied through a fresh Graphics from
            // CreateGraphics rather than e.Graphics.
            PaintPanel();
            using (Graphics target = CreateGraphics())
                m_BufPanel.Render(target);
        }

        private void PaintPanel()
        {
            Graphics g = m_BufPanel.Graphics;
            g.Clear(BackColor);
            if (m_DoubleBufferImage != null)
            {
                // The image is stretched to DisplayRectangle, whatever its own size.
                g.DrawImage(m_DoubleBufferImage, DisplayRectangle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The buffer is set to null after disposal so that it is released only once.
            if (disposing && m_BufPanel != null)
            {
                m_BufPanel.Dispose();
                m_BufPanel = null;
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
