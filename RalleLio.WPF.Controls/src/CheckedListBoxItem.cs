using System;
using System.Windows;
using System.Windows.Controls;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Represents a <see cref="CheckedListBox"/> item.
    /// </summary>
    
    public class CheckedListBoxItem : ListBoxItem
    {
        #region Fields

        /// <summary>
        /// The <see cref="CheckedListBoxItem"/>'s def check box name in the style resource.
        /// </summary>
        public const string CheckBoxName = "CheckBox";

        /// <summary>
        /// The CheckedListBox found by GetListBox. After the first lookup it is reused and never
        /// searched for again.
        /// </summary>
        CheckedListBox checkedListBox;
        CheckBox checkBox;
        /// <summary>
        /// Set when the item becomes selected, so the click that selects an item does not also
        /// toggle it unless CheckOnClick is on.
        /// </summary>
        bool selectionChanged;

        #endregion

        #region DependencyProperties

        /// <summary>
        /// Identifies the IsChecked dependancy property.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register
        (
            "IsChecked",
            typeof(bool?),
            typeof(CheckedListBoxItem),
        new PropertyMetadata(false, OnIsCheckedChanged));

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedListBoxItem"/> class.
        /// </summary>
        public CheckedListBoxItem() : base()
        {
            // The default style must provide a CheckBox part named CheckBoxName, which
            // OnApplyTemplate looks up.
            DefaultStyleKey = typeof(CheckedListBoxItem);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the check box elemnt.
        /// </summary>
        /// <value>The check box.</value>
        public CheckBox CheckBox
        {
            get { return checkBox; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a Boolean value that represents whether the item is checked or not.
        /// </summary>
        /// <value>Nullable boolean that indicates whether the item is checked or not. If none value is passed theb the item is indeterminate check state </value>
        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// In implementing style logic, invoked when System.Windows.Controls.ListBoxItem.IsSelected
        /// becomes true.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnSelected(RoutedEventArgs e)
        {
            selectionChanged = true;
            base.OnSelected(e);
        }

        /// <summary>
        /// Invoked when an unhandled System.Windows.UIElement.MouseLeftButtonDown routed
        /// event reaches an element in its route that is derived from this class. Implement
        /// this method to add class handling for this event.
        /// </summary>
        /// <param name="e">System.Windows.Input.MouseButtonEventArgs that contains the event data.</param>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            CheckedListBox checkedListBox = GetListBox(Parent as FrameworkElement);           
            if(checkedListBox != null)
            {
                if(checkedListBox.CheckOnClick)
                {
                    // An unchecked item becomes checked. An indeterminate (null) item matches
                    // neither branch and stays unchanged.
                    if(IsChecked != null)
                    {
                        if(IsChecked == false)
                        {
                            IsChecked = true;
                            return;
                        }
                    }
                    if(IsChecked == true)
                    {
                        IsChecked = false;
                        return;
                    }

                }
                else
                {
                    // Without CheckOnClick, only a click on an item that was already selected
                    // toggles it; the click that selected it only clears the flag.
                    if(!selectionChanged)
                    {
                        if(IsSelected)
                        {
                            if(IsChecked != null)
                            {
                                if(IsChecked == false)
                                {
                                    IsChecked = true;
                                    return;
                                }
                            }
                          
                            if(IsChecked == true)
                            {
                                IsChecked = false;
                                return;
                            }

                        }
                    } else
                    {
                        selectionChanged = false;
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Walks the logical Parent chain up to the first CheckedListBox and caches it. It returns
        /// null when there is none, for example in a visual-only container.
        /// </summary>
        private CheckedListBox GetListBox(FrameworkElement element)
        {
            if(this.checkedListBox != null)
            {
                return checkedListBox;
            }
            if(element != null)
            {
                if(!(element is CheckedListBox))
                {
                    return GetListBox(element.Parent as FrameworkElement);
                }
            }
           
            if(element is CheckedListBox)
            {
                checkedListBox = element as CheckedListBox;
                return checkedListBox;
            }
            return null;
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CheckedListBoxItem item = d as CheckedListBoxItem;
            if(item != null)
            {
                // The search starts at the item itself, and the cached list box is returned if one
                // was already found.
                CheckedListBox listBox = item.GetListBox(item);
                if(listBox != null)
                {
                    listBox.OnCheckedChanged(new CheckedChangedEventArgs(item));
                }
            }
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or
        /// internal processes (such as a rebuilding layout pass) call System.Windows.Controls.Control.ApplyTemplate().
        /// In simplest terms, this means the method is called just before a UI element
        /// displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            checkBox = GetTemplateChild(CheckBoxName) as CheckBox;
            if(checkBox != null)
            {
                // The template's check box binds to this item, so its IsChecked can bind to the
                // item's IsChecked.
                checkBox.DataContext = this;
            }
        }
        #endregion
    }
}
