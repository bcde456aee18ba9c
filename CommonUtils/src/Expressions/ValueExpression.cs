namespace CommonUtils.Expressions
{
    /// <summary>
    /// Expression result type is bool value
    /// </summary>
    public class ValueExpression :
        IExpression
    {
        private string m_name;

        /// <summary>
        /// This is needed to keep track if there is any changes in data
        /// structure used in expression
        /// </summary>
        private bool m_refreshFlag = false;

        /// <summary>
        /// Current expression value
        /// </summary>
        private bool m_value;

        public event ExpressionValueChanged ValueChanged;


        /// <summary>
        /// The refresh flag starts cleared whatever the initial value is.
        /// </summary>
        internal ValueExpression(string name, bool initialValue)
        {
            m_name = name;
            m_value = initialValue;
            m_refreshFlag = false;
        }

        public bool RefreshFlag
        {
            get { return m_refreshFlag; }
            set { m_refreshFlag = value; }
        }

        /// <summary>
        /// Sets the refresh flag if it is not set yet.
        /// The function always returns false, so refresh should be performed
        /// and callbacks should be evaluated.
        /// This flag must be cleared manually, using RefreshFlag.
        /// </summary>
        public bool Refresh()
        {
            // Both paths return false. The only effect of the call is leaving the flag set.
            if (m_refreshFlag)
                return false;

            m_refreshFlag = true;
            return false;
        }

        /// <summary>
        /// Sometimes it is hard to evaluation which expression's values have changed since last evaluation.
        /// Forcing callbacks can solve this problem, but only when there is a possibility to force callback.
        /// </summary>
        public void ForceCallbacks()
        {
            // Refresh always returns false, so each call sets RefreshFlag and raises ValueChanged
            // with the current value, even if it is unchanged.
            if( Refresh() == false && ValueChanged != null )
                ValueChanged(this, m_value);
        }

        public string Name 
        { 
            get 
            {
                return m_name;
            }
            internal set
            {
                m_name = value;
            }
        }

        public bool Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Assigning the same value neither sets the flag nor raises the event.
                bool Changed = m_value != value;
                m_value = value;

                if (Changed)
                {
                    // The flag is set before handlers run, so handlers already see RefreshFlag as
                    // true.
                    m_refreshFlag = true;
                    if (ValueChanged != null)
                        ValueChanged(this, m_value);
                }
            }
        }
    }
}
