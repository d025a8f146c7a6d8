using System;
using System.Windows;
using System.Windows.Data;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Holds a copy of an element's DataContext and raises DataContextChanged whenever that copy is
    /// set. After Bind, the element's context changes flow into it through its DataContextChanged event.
    /// </summary>
    public class DataContextChangeEventHelper
    {
        #region Fields

        object dataContext;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContextChangeEventHelper"/> class.
        /// </summary>
        /// <param name="frameworkElement">The framework element.</param>
        public DataContextChangeEventHelper(FrameworkElement frameworkElement)
        {
            FrameworkElement = frameworkElement;
            // Captures the current context before Bind. No handler can be attached yet, so this
            // first set raises no event.
            DataContext = FrameworkElement.DataContext;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the framework element.
        /// </summary>
        /// <value>The framework element.</value>
        public FrameworkElement FrameworkElement { get; private set; }

        /// <summary>
        /// Gets or sets the data context.
        /// </summary>
        /// <value>The data context.</value>
        public object DataContext
        {
            get { return dataContext; }
            set
            {
                // The event fires on every set, even when the value has not changed.
                dataContext = value;
                if (DataContextChanged != null)
                {
                    DataContextChanged(this, EventArgs.Empty);
                }
                
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when [data context changed].
        /// </summary>
        public event EventHandler DataContextChanged;
        #endregion

        #region Public methods

        public void Bind()
        {
            // The element's DataContextChanged event is observed, so later changes on the element,
            // including inherited ones, reach the setter above and raise the event.
            FrameworkElement.DataContextChanged += (sender, e) => DataContext = e.NewValue;
        }
        #endregion
    }
}
