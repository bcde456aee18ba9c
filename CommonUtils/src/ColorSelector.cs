/*
 * A composite control made of a label, a colour preview box and a "..." button. The button opens
 * the ColorDialog assigned from outside, seeded with the current colour. When the user picks OK,
 * the control stores the colour as an ARGB int, calls ColorChangedHandler and repaints the
 * preview. The preview's Paint handler fills the box with the stored colour.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace CommonUtils
{
    public class ColorSelector : Control
    {
        public delegate void ColorChanged(int color);
        /// <summary>
        /// This is invoked only after the dialog path. Setting Color in code does not call it.
        /// </summary>
        public ColorChanged ColorChangedHandler;

        /// <summary>
        /// ARGB int. The value -1 has all bits set, which FromArgb reads as opaque white.
        /// </summary>
        private int _color = -1;
        /// <summary>
        /// The setter repaints the preview without calling ColorChangedHandler.
        /// </summary>
        public int Color
        {
            get { return _color; }
            set
            {
                _color = value;
                m_PicBox.Refresh();
            }
        }

        private PictureBox m_PicBox;
        private Label m_Label;
        private string _tag;
        /// <summary>
        /// This string Tag hides Control.Tag, and its value is copied to the inner label's Tag.
        /// </summary>
        [Browsable(true)]
        public string Tag
        {
            get { return _tag; }
            set
            {
                _tag = value;
                if (m_Label != null)
                    m_Label.Tag = _tag;
            }
        }

        private Button m_Button;

        /// <summary>
        /// Must be assigned for the button to do anything, because m_Button_Click returns at once
        /// when it is null.
        /// </summary>
        [Browsable(true)]
        public ColorDialog m_ColorDialog;

        private string _text;
        [Browsable(true)]
        public string TText
        {
            get { return _text; }
            set
            {
                _text = value;
                m_Label.Text = value;
            }
        }

        public ColorSelector()
        {
            Init();
        }

        /// <summary>
        /// Child positions add this control's Location at construction time, and tab indices are
        /// offset from its TabIndex at that time. Later changes to either are not applied to the
        /// children.
        /// </summary>
        private void Init()
        {
            m_PicBox = new PictureBox();
            m_PicBox.BorderStyle = BorderStyle.FixedSingle;
            m_PicBox.Location = new Point(Location.X + 122, Location.Y + 2);
            m_PicBox.Size = new Size(56, 23);
            m_PicBox.TabIndex = TabIndex + 1;
            m_PicBox.TabStop = false;
            m_PicBox.Paint += m_PicBox_Paint;

            m_Label = new Label();
            m_Label.AutoSize = true;
            m_Label.Location = new Point(Location.X+2, Location.Y + 7);
            m_Label.Size = new Size(67, 13);
            m_Label.TabIndex = TabIndex;
            // Init runs from the constructor, so _tag and _text are still null here: the label
            // gets an empty Tag and a null Text until TText or Tag is set.
            m_Label.Tag = (_tag != null ? _tag : "");
            m_Label.Text = _text;

            m_Button = new Button();
            m_Button.Location = new Point(Location.X + 185, Location.Y + 2);
            m_Button.Size = new Size(28, 23);
            m_Button.TabIndex = TabIndex+2;
            m_Button.Text = "...";
            m_Button.UseVisualStyleBackColor = true;
            m_Button.Click += m_Button_Click;

            Size = new Size(210, 27);
            Controls.Add(m_Label);
            Controls.Add(m_PicBox);
            Controls.Add(m_Button);
        }

        private void m_Button_Click(object sender, System.EventArgs e)
        {
            if(m_ColorDialog == null)
                return;
            // The dialog opens on the stored colour, not on its own last choice.
            m_ColorDialog.Color = System.Drawing.Color.FromArgb(_color);
            if (m_ColorDialog.ShowDialog() == DialogResult.OK)
            {
                // The colour is stored before the handler runs, so a handler that reads Color
                // already sees the new value.
                _color = m_ColorDialog.Color.ToArgb();
                if (ColorChangedHandler != null)
                    ColorChangedHandler(m_ColorDialog.Color.ToArgb());
                m_PicBox.Refresh();
            }
        }

        private void m_PicBox_Paint(object sender, PaintEventArgs e)
        {
            // Fills the whole client area with the stored colour on every repaint.
            Brush b = new SolidBrush(System.Drawing.Color.FromArgb(_color));
            e.Graphics.FillRectangle(b, m_PicBox.ClientRectangle);
        }
    }
}
