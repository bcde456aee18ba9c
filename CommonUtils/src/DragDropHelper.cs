/*
 * Adds drag-and-drop between places on one control, the one assigned to Control, by hooking its
 * mouse and drag events. A mouse press records a DragArg and a small square around the press
 * point. Moving with the left button out of that square raises Drag, whose handler must fill data,
 * and then DoDragDrop starts with the DragArg as its payload and Move as the only effect. On a
 * drop, the helper reads the DragArg back and rebuilds its mouse arguments in the control's client
 * coordinates. It then raises Drop and finally calls the finish callback registered on the
 * argument.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CommonUtils
{
    public class DragDropHelper : Component
    {
        public delegate void DragDropFinishHandler(object finishingObject);
        public delegate void DragHandler(Control sender, ref DragArg arg);
        public delegate void DragDropHandler(Control sender, ref DragDropArg arg);

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Half the side of the square, in pixels. Example: with 5 and a press at (100,50), the
        /// square is X 95, Y 45, 10 by 10. Rectangle.Contains excludes the right and bottom edges,
        /// so a move to x=105 starts the drag.
        /// </summary>
        private int m_treshold = 5;
        [Browsable(true)]
        [Category("Drag and drop")]
        public int DragTreshold
        {
            get { return m_treshold; }
            set { m_treshold = value; }
        }
        [Browsable(true)]
        [Category("Drag and drop")]
        public event DragHandler Drag;
        [Browsable(true)]
        [Category("Drag and drop")]
        public event DragDropHandler Drop;

        Control m_control;
        [Browsable(true)]
        [Category("Drag and drop")]
        public Control Control
        {
            set
            {
                // Unhooks the previous control and hooks the new one. Hooking sets AllowDrop true
                // and unhooking sets it false.
                if (m_control != null || (object)value != (object)m_control)
                {
                    UnhookControl(m_control);
                    HookControl(value);
                }
                m_control = value;
            }
            get { return m_control; }
        }

        private void HookControl(Control control)
        {
            if (control == null)
                return;
            control.AllowDrop = true;
            control.DragDrop += new DragEventHandler(control_DragDrop);
            control.DragEnter += new DragEventHandler(control_DragEnter);
            control.DragLeave += new EventHandler(control_DragLeave);
            control.DragOver += new DragEventHandler(control_DragOver);
            control.MouseDown += new MouseEventHandler(control_MouseDown);
            control.MouseMove += new MouseEventHandler(control_MouseMove);
        }

        private void UnhookControl(Control control)
        {
            if (control == null)
                return;
            control.AllowDrop = false;
            control.DragDrop -= control_DragDrop;
            control.DragEnter -= control_DragEnter;
            control.DragLeave -= control_DragLeave;
            control.DragOver -= control_DragOver;
            control.MouseDown -= control_MouseDown;
            control.MouseMove -= control_MouseMove;
        }

        /// <summary>
        /// Created on mouse down and passed by ref to the Drag handler, which may fill or replace
        /// it. The same object is then handed to DoDragDrop.
        /// </summary>
        DragArg m_actualArgs = null;
        private Rectangle boundaries = Rectangle.Empty;
        
        private void TerminatePreDrag()
        {
            TerminatePreDrag(false);
        }

        /// <summary>
        /// True between a press and either the start of a drag or its cancellation.
        /// </summary>
        private bool preDrag;
        /// <summary>
        /// With killArgs the pending arguments are dropped too. Without it they are kept for the
        /// drag about to start.
        /// </summary>
        private void TerminatePreDrag(bool killArgs)
        {
            preDrag = false;
            boundaries = Rectangle.Empty;
            if (killArgs == true)
                m_actualArgs = null;
        }

        private void control_MouseDown(object sender, MouseEventArgs e)
        {
            m_actualArgs = new DragArg(null, e, sender as Control);
            // The press and move points go through the same Parent conversion, so they can be
            // compared. The hooked control must have a Parent.
            Point point = ((Control)sender).Parent.PointToClient(e.Location);
            boundaries = new System.Drawing.Rectangle(point.X - DragTreshold, point.Y - DragTreshold, DragTreshold * 2, DragTreshold * 2);
            this.preDrag = true;
        }

        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving without the left button after a press cancels the pending drag.
            if (e.Button != MouseButtons.Left && this.preDrag == true)
            {
                TerminatePreDrag(true);
                return;
            }
            if (e.Button == MouseButtons.Left && this.preDrag == true)
            {
                Point point = ((Control)sender).Parent.PointToClient(e.Location);
                if (!boundaries.Contains(point))
                {
                    // Pre-drag ends before Drag is raised, so later moves do not start a second
                    // drag.
                    TerminatePreDrag();
                    // With no Drag subscriber, or a handler that leaves data null, the drag is
                    // cancelled and nothing is sent.
                    if (Drag != null)
                        Drag(sender as Control, ref m_actualArgs);
                    else
                    {
                        TerminatePreDrag(true);
                        return;
                    }
                    if (m_actualArgs.data == null)
                    {
                        TerminatePreDrag(true);
                        return;
                    }
                    // The drag starts from the source recorded at mouse down, allowing only Move.
                    m_actualArgs.source.DoDragDrop(m_actualArgs, DragDropEffects.Move);
                }
            }
        }

        private void control_DragEnter(object sender, DragEventArgs e)
        {
            // The drop is accepted only when the source allows Move.
            if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                e.Effect = DragDropEffects.Move;
        }

        private void control_DragDrop(object sender, DragEventArgs e)
        {            
            // The payload is requested by the DragArg type, and the method returns when none is
            // present.
            DragDropArg data = (DragDropArg)e.Data.GetData(typeof(DragArg));
            if (data == null)
                return;
            // e.X and e.Y are screen coordinates and are converted to m_control's client area.
            // Buttons come from the current Control.MouseButtons, while clicks and delta come from
            // the original press.
            System.Drawing.Point relativePoint = m_control.PointToClient(new Point(e.X, e.Y));
            MouseEventArgs newMouseArgs = new MouseEventArgs(System.Windows.Forms.Control.MouseButtons, data.mouseArgs.Clicks,
                relativePoint.X, relativePoint.Y, data.mouseArgs.Delta);
            data.mouseArgs = newMouseArgs;
            if (Drop != null)
            {
                // The handler can replace data by ref. Finish runs only when a Drop subscriber
                // exists, and it runs after the handler returns.
                Drop(m_control, ref data);
                ((DragArg)data).Finish();
            }
        }

        private void control_DragOver(object sender, DragEventArgs e)
        {
        }

        private void control_DragLeave(object sender, EventArgs e)
        {
        }

        public class DragDropArg : EventArgs
        {
            public Control source;
            public object data;
            public MouseEventArgs mouseArgs;
            /// <summary>
            /// A Drop handler sets this to true to stop the finish callback from running.
            /// </summary>
            public bool ignoreFinishDelegate;

            public DragDropArg(object data, MouseEventArgs mouseArgs, Control source)
            {
                this.data = data;
                this.mouseArgs = mouseArgs;
                this.source = source;
                ignoreFinishDelegate = false;
            }
        }

        public class DragArg : DragDropArg
        {
            public DragArg(object data, MouseEventArgs mouseArgs, Control source)
                : base(data, mouseArgs, source)
            {
                
            }

            DragDropFinishHandler finishDelegate;
            object finishingObject;
            /// <summary>
            /// Registers a callback that Finish calls with finishingObject once the Drop handler
            /// has returned.
            /// </summary>
            public void SetFinishDelegate(DragDropFinishHandler finishDelegate, object finishingObject)
            {
                this.finishDelegate = finishDelegate;
                this.finishingObject = finishingObject;
            }

            internal void Finish()
            {
                if (finishDelegate != null && ignoreFinishDelegate == false)
                    finishDelegate(finishingObject);
            }
        }

        public DragDropHelper()
        {
            InitializeComponent();
        }

        public DragDropHelper(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
