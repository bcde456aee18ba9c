/*
 * Builds a modal form from the child elements of a command node and copies the user's entries into
 * task variables. Each "numeric", "text" or "check" child becomes one control with a label beside
 * it, stacked one button height apart. Execute creates the dialog and the field list, walks the
 * children, sizes the form from the final m_Y, shows it, then writes every control's value to the
 * variable named by that child's Var attribute before calling Done. PlaceControl shares m_Dialog,
 * m_Y and m_Fields with Execute, so it can run only after Execute has created them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonUtils;
using System.Windows.Forms;
using System.Drawing;

namespace Wrapper
{
    public class DbXmlCmdDialog : DbXmlCmd
    {
        /// <summary>
        /// Pairs a created control with the name of the variable that receives its value once the
        /// dialog closes.
        /// </summary>
        private class Field
        {
            public Control m_Control;
            public String m_Variable;

            public Field(Control control,String var)
            {
                m_Control = control;
                m_Variable = var;
            }
        }

        public override int MaxDebugLevel
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Restricts a text box to the characters of one string: KeyPress stops typed keys, and
        /// TextChanged strips disallowed characters that arrive by paste or assignment.
        /// </summary>
        private class Chars
        {
            private String m_Chars;
            public Chars(String chars)
            {
                m_Chars = chars;
            }
            public void KeyPress(object sender, KeyPressEventArgs e)
            {
                // Setting Handled swallows the key; only the three listed control codes pass
                // without being in m_Chars, so other control keys such as Backspace are swallowed
                // unless the string contains them.
                if (m_Chars.IndexOf(e.KeyChar)==-1 && e.KeyChar != (char) 3 && e.KeyChar != (char) 24 && e.KeyChar != (char) 1) // Ctrl+C, Ctrl+X, Ctrl+A
                    e.Handled = true;
            }

            public void TextChanged(object sender, EventArgs e)
            {
                String text = ((Control)sender).Text;
                int s = text.Length;
                bool removed=false;
                StringBuilder result = new StringBuilder();
                for (int i = 0; i < s; i++)
                {
                    if (m_Chars.IndexOf(text[i]) == -1)
                        removed = true;
                    else
                        result.Append(text[i]);
                }
                // Text is reassigned only when something was dropped; the reassignment raises
                // TextChanged once more, but that pass removes nothing and stops. With
                // "0123456789" allowed, pasting "12a3" leaves "123".
                if (removed)
                    ((Control)sender).Text = result.ToString();
            }
        }

        private DbXmlDialog m_Dialog;



        /// <summary>
        /// Running vertical offset of the next row: PlaceControl places at it, and Execute advances
        /// it after each child.
        /// </summary>
        private int m_Y=0;
        private List<Field> m_Fields;

        public void PlaceControl(DbXmlNode node, Control control)
        {
            // Without a Text attribute the label numbers the row by position, so the third field
            // reads "Par 3" because two fields are already listed.
            String text = (String)m_Task.GetAttrAsExpDefault(node,
                                    "Text",
                                    "Par "+((Decimal)(m_Fields.Count+1)).ToString(),
                                    typeof(String));

            String cvar = m_Task.GetAttr(node, "Var", true);

            // Controls take the right half of the form and labels the left half, with the label
            // lowered two pixels.
            control.Location = new Point(m_Dialog.Size.Width / 2,m_Y);
            control.Parent = m_Dialog;

            Label l = new Label();
            l.AutoSize = false;
            l.Size = new Size(m_Dialog.Size.Width/2-5, l.Height);
            l.Location = new Point(5,m_Y+2);
            l.Text = text;

            l.Parent = m_Dialog;

            m_Fields.Add(new Field(control,cvar));
        }

 

        public override void Execute()
        {
            m_Dialog = new DbXmlDialog();

            m_Fields = new List<Field>();

            String t = (String)m_Task.GetAttrAsExp(m_Node,
                                "Text",
                                false,
                                typeof(String));
            if (t!=null)
                m_Dialog.Text = t;
            

            if (m_Node.m_Nodes != null)
            {
                // The first row starts half a button height below the top.
                m_Y = m_Dialog.button1.Size.Height/2;

                foreach(DbXmlNode n in m_Node.m_Nodes)
                {
                    switch(n.m_Name)
                    {
                        case "numeric":
                            Decimal num_min = (Decimal)m_Task.GetAttrAsExpDefault(n, 
                                                "Min", 
                                                Decimal.Zero, 
                                                typeof(Decimal));
                            Decimal num_max = (Decimal)m_Task.GetAttrAsExpDefault(n, 
                                                "Max", 
                                                (Decimal)100,
                                                typeof(Decimal));
                            
                            // Default falls back to Min, so an omitted Default always passes the
                            // range check below.
                            Decimal num_def = (Decimal)m_Task.GetAttrAsExpDefault(n,
                                                "Default",
                                                num_min,       //<-- Default to min.
                                                typeof(Decimal));
                            
                            // Min must be strictly below Max: Min 5 with Max 5 throws, while Min
                            // 0, Max 100 and no Default pass with value 0.
                            if (num_min>=num_max || num_def>num_max || num_def<num_min)
                            {
                                DbXmlExc.Throw(m_Node, "Parameters out of range (min>=max OR default>max OR default<min)");
                            }

                            NumericUpDown num = new System.Windows.Forms.NumericUpDown();

                            num.Width = m_Dialog.Size.Width/2-15;

                            num.Minimum = num_min;
                            num.Maximum = num_max;
                            num.Value = num_def;
                            PlaceControl(n,num);
                            break;
                        case "text":
                            String text_def = (String)m_Task.GetAttrAsExpDefault(n,
                                                "Default",
                                                "",
                                                typeof(String));

                            String chars = (String)m_Task.GetAttrAsExp(n,
                                                "Chars",
                                                false,
                                                typeof(String));

                            TextBox tb = new TextBox();

                            tb.Width = m_Dialog.Size.Width/2-15;

                            // The filter is attached only when a Chars attribute is given.
                            if (chars!=null)
                            {
                                Chars chars_text = new Chars(chars);

                                tb.KeyPress += new KeyPressEventHandler(chars_text.KeyPress);

                                tb.TextChanged += new EventHandler(chars_text.TextChanged);
                            }

                            // The default is assigned after the handlers are attached, so it is
                            // filtered too; "a1" with Chars "0123456789" becomes "1".
                            tb.Text = text_def;
                            PlaceControl(n,tb);
                            break;
                        case "check":
                            Boolean check_def = 
                                (Boolean)m_Task.GetAttrAsExpDefault(n,
                                    "Default",
                                    false,
                                    typeof(Boolean));

                            CheckBox check = new CheckBox();
                            check.Width = m_Dialog.Size.Width/2-15;
                            check.Checked = check_def;
                            PlaceControl(n,check);
                            break;
                        default:
                            // The error reports the source and line of the dialog node, not of the
                            // unknown child.
                            DbXmlExc.Throw(m_Node, 
                                           "Unknown element '{0}'", 
                                           n.m_Name);
                            break;
                    }
                    m_Y = m_Y + m_Dialog.button1.Size.Height;
                }
            }

            // Adds three button heights below the last row. With a button height of 23 and two
            // children: 11 + 2*23 + 69 = 126.
            m_Y = m_Y + m_Dialog.button1.Size.Height*3;

            m_Dialog.Size = new Size(m_Dialog.Size.Width, m_Y);

            // The result of ShowDialog is not checked, so the values are read back however the
            // form was closed.
            m_Dialog.ShowDialog();

            foreach(Field f in m_Fields)
            {
                // The exact type is compared, so only the three control types created above match;
                // anything else reaches the internal error branch.
                if (f.m_Control.GetType() == typeof(TextBox))
                {
                    m_Task.SetExpression(f.m_Variable,
                                         ((TextBox)f.m_Control).Text);
                }
                else if (f.m_Control.GetType()==typeof(NumericUpDown))
                {
                    m_Task.SetExpression(f.m_Variable,
                                          ((NumericUpDown)f.m_Control).Value);
                }
                else if (f.m_Control.GetType()==typeof(CheckBox))
                {
                    m_Task.SetExpression(f.m_Variable,
                                         ((CheckBox)f.m_Control).Checked);
                }
                else
                {
                    DbXmlExc.Throw(m_Node, "Internal error in DbXmlCmdDialog");
                }
            }

            // Done runs only after every variable has been set.
            Done();
        }
    }
}
