/*
 * Shows an arbitrary object as a tree of its public properties read by reflection, plus a second
 * tree showing the path from the root to the selected node. Setting CurrentObject rebuilds
 * everything: a root node for the object, one child per property sorted by name, skipping blocked
 * names and, when ShowNonBrowsableProperties is false, properties hidden by Browsable or
 * EditorBrowsable attributes, and for enumerable objects an [Items] node listing the elements.
 * Only one level is built at a time; deeper levels are built on demand from the object kept in
 * each node's Tag when the expand button is released. Every header is an ExplorerNode, whose
 * CanNavigateDown flag is also exposed as a Visibility and reports changes so the display can
 * follow when a node is expanded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Viewers
{
    /// <summary>
    /// Interaction logic for ObjectViewer.xaml
    /// </summary>
    public sealed partial class ObjectViewer : UserControl
    {
        /// <summary>
        /// Header template for every node in the main tree; the navigation tree uses the second
        /// template.
        /// </summary>
        private readonly DataTemplate valueTemplate;
        private readonly DataTemplate valueTemplateForNavigation;

        /// <summary>
        /// Properties with these names are never listed, whatever the object's type.
        /// </summary>
        private static readonly string[] BLOCKED_PROPERTIES = 
        {
            "ExtensionData",
            "SyncRoot"
        };

        public ObjectViewer()
            : this(null)
        { }

        /// <summary>
        /// The templates are looked up before CurrentObject is set because setting a non-null
        /// object already rebuilds the tree through the change callback, which needs them; the
        /// explicit build afterwards covers a null object, where no change callback fires, and
        /// simply clears both trees.
        /// </summary>
        public ObjectViewer(object currentObject)
        {
            InitializeComponent();
            valueTemplate = FindResource("PropertyTemplate") as DataTemplate;
            valueTemplateForNavigation = FindResource("PropertyTemplateForNavigation") as DataTemplate;
            CurrentObject = currentObject;
            BuildObjectExplorer();
        }

        #region CurrentObject Property

        public static readonly DependencyProperty CurrentObjectProperty = DependencyProperty.Register("CurrentObject",
            typeof(object), typeof(ObjectViewer), new UIPropertyMetadata(null, OnCurrentObjectPropertyChanged));

        public object CurrentObject
        {
            get { return GetValue(CurrentObjectProperty); }
            set { SetValue(CurrentObjectProperty, value); }
        }

        private static void OnCurrentObjectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ObjectViewer;
            if (control != null)
                control.BuildObjectExplorer();
        }

        #endregion

        #region ShowNonBrowsableProperties Property

        /// <summary>
        /// No change callback is registered, so a new value only affects nodes built after the
        /// change.
        /// </summary>
        public static readonly DependencyProperty ShowNonBrowsablePropertiesProperty = DependencyProperty.Register("ShowNonBrowsableProperties",
            typeof(bool), typeof(ObjectViewer), new UIPropertyMetadata(true));

        public bool ShowNonBrowsableProperties
        {
            get { return (bool)GetValue(ShowNonBrowsablePropertiesProperty); }
            set { SetValue(ShowNonBrowsablePropertiesProperty, value); }
        }

        #endregion

        #region ShowNavigationTreeview Property

        public static readonly DependencyProperty ShowNavigationTreeviewProperty = DependencyProperty.Register("ShowNavigationTreeview",
            typeof(bool), typeof(ObjectViewer), new UIPropertyMetadata(true, OnShowNavigationTreeviewChanged));

        public bool ShowNavigationTreeview
        {
            get { return (bool)GetValue(ShowNavigationTreeviewProperty); }
            set { SetValue(ShowNavigationTreeviewProperty, value); }
        }

        private static void OnShowNavigationTreeviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ObjectViewer;
            if (control != null)
                control.tvNavigation.Visibility = (control.ShowNavigationTreeview ? Visibility.Visible : Visibility.Collapsed);
        }

        #endregion

        #region Events Handlers

        private void tvFlatView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            BuildNavigationObjectExplorer();
        }

        private void nodeExpandButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            OnTreeViewItemExpand();
        }

        #endregion

        private void OnTreeViewItemExpand()
        {
            // Acts on the currently selected node; with no selection nothing happens.
            var selectedItem = tvFlatView.SelectedItem as TreeViewItem;
            if (selectedItem == null) return;
            if (!selectedItem.HasItems)
            {
                // A node without children gets them built from its Tag; a null Tag adds nothing,
                // and the node is then marked as no longer navigable either way, so it is built
                // only once.
                BuildObjectExplorer(selectedItem.Tag, selectedItem);
                if (selectedItem.HasItems)
                    selectedItem.IsExpanded = true;
                ((ExplorerNode)selectedItem.Header).CanNavigateDown = false;
            }
            else
            {
                // A node that already has children is only expanded, never rebuilt.
                if (!selectedItem.IsExpanded)
                    selectedItem.IsExpanded = true;
            }
        }

        #region Private Methods

        private void BuildObjectExplorer()
        {
            tvFlatView.Items.Clear();
            tvNavigation.Items.Clear();
            if (CurrentObject == null) return;
            var nodeObject = CurrentObject;
            // The root shows the object's ToString() as its name and is not marked navigable,
            // since its first level is built right away.
            var rootNode = new TreeViewItem
            {
                Tag = CurrentObject,
                Header = new ExplorerNode(nodeObject.ToString(), nodeObject.GetType().Name, nodeObject, false),
                HeaderTemplate = valueTemplate
            };
            tvFlatView.Items.Add(rootNode);

            BuildObjectExplorer(nodeObject, rootNode);
            if (rootNode.HasItems)
                rootNode.ExpandSubtree();
        }

        private void BuildObjectExplorer(object nodeObject, TreeViewItem parent)
        {
            if (nodeObject == null) return;
            var objecType = nodeObject.GetType();

            // GetProperties returns public instance and static properties; matching the blocked
            // names is case-sensitive.
            var properties = from p in objecType.GetProperties()
                             where !BLOCKED_PROPERTIES.Contains(p.Name)
                             orderby p.Name
                             select p;

            foreach (var propInfo in properties)
            {
                var isPropertyNavigatable = true;
                // When hidden properties should not show, Browsable(false) hides a property, and
                // otherwise EditorBrowsable with state Never hides it.
                if (!ShowNonBrowsableProperties)
                {
                    var browsableAttribute = GetAttribute<BrowsableAttribute>(propInfo);
                    if (browsableAttribute != null)
                        isPropertyNavigatable = browsableAttribute.Browsable;

                    if (isPropertyNavigatable)
                    {
                        var editorBrowsableAttribute = GetAttribute<EditorBrowsableAttribute>(propInfo);
                        if (editorBrowsableAttribute != null && editorBrowsableAttribute.State == EditorBrowsableState.Never)
                            isPropertyNavigatable = false;
                    }
                }

                if (isPropertyNavigatable)
                {
                    try
                    {
                        // Indexers, write-only properties and getters that throw fail here and are
                        // left out silently by the empty catch.
                        var currentNodeObject = propInfo.GetValue(nodeObject, null);
                        var newChild = new TreeViewItem
                        {
                            Tag = currentNodeObject,
                            Header = new ExplorerNode(propInfo.Name, propInfo.PropertyType.Name, currentNodeObject,
                                currentNodeObject != null && IsNodeNavigatable(propInfo.PropertyType)),
                            HeaderTemplate = valueTemplate
                        };
                        parent.Items.Add(newChild);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Strings also implement IEnumerable, so a string root also gets an [Items] node
            // listing its characters.
            var asList = nodeObject as IEnumerable;
            if (asList != null)
                BuildListExplorer(asList, parent);
        }

        private void BuildListExplorer(IEnumerable asList, TreeViewItem parent)
        {
            // The [Items] node has no Tag and cannot be navigated; it only groups the elements.
            var listNode = new TreeViewItem
            {
                Header = new ExplorerNode("[Items]", "List", null, false),
                HeaderTemplate = valueTemplate
            };
            parent.Items.Add(listNode);

            var counter = 0;
            Type itemType;
            foreach (var item in asList)
            {
                // Null elements get an empty type name and are never navigable; the short-circuit
                // also keeps a null type away from IsNodeNavigatable.
                itemType = item?.GetType();
                var newChild = new TreeViewItem
                {
                    Tag = item,
                    Header = new ExplorerNode(string.Format("Item[{0}]", counter),
                        itemType == null ? string.Empty : itemType.Name, item, item != null && IsNodeNavigatable(itemType)),
                    HeaderTemplate = valueTemplate
                };
                listNode.Items.Add(newChild);
                counter++;
            }
        }

        private void BuildNavigationObjectExplorer()
        {
            tvNavigation.Items.Clear();
            var currentNode = tvFlatView.SelectedItem as TreeViewItem;
            // Walking up Parent stops at the root, whose parent is the TreeView rather than a
            // TreeViewItem; popping the stack then yields the root first.
            var stack = new Stack<TreeViewItem>();
            while (currentNode != null)
            {
                stack.Push(currentNode);
                currentNode = currentNode.Parent as TreeViewItem;
            }

            TreeViewItem current = null;
            while (stack.Count > 0)
            {
                var node = stack.Pop().Header as ExplorerNode;
                if (node != null)
                {
                    // Each copy is nested in the previous one, so selecting Item[0] under [Items]
                    // gives a single expanded chain root > [Items] > Item[0], all marked
                    // non-navigable.
                    var newCurrent = new TreeViewItem
                    {
                        Header = new ExplorerNode(node.Name, node.Type, node.Value, false),
                        HeaderTemplate = valueTemplateForNavigation,
                        IsExpanded = true
                    };
                    if (current == null)
                        tvNavigation.Items.Add(newCurrent);
                    else
                        current.Items.Add(newCurrent);
                    current = newCurrent;
                }
            }
        }

        /// <summary>
        /// Looks up attributes including inherited ones and returns the first match, or null when
        /// the property has none.
        /// </summary>
        public static T GetAttribute<T>(PropertyInfo pInfo) where T : Attribute
        {
            var attributes = pInfo.GetCustomAttributes(typeof(T), true);
            return (attributes.Length == 0) ? default(T) :
                attributes.OfType<T>().First();
        }

        /// <summary>
        /// Returns false only for bool, byte, short, int, long, float, double, string and enum
        /// types; every other type, including other value types such as decimal or DateTime, counts
        /// as navigable. The type must not be null.
        /// </summary>
        public static bool IsNodeNavigatable(Type nodeType)
        {
            var isNodeNavigatable = true;
            if (nodeType == typeof(Boolean) ||
                nodeType == typeof(Byte) ||
                nodeType == typeof(Int16) ||
                nodeType == typeof(Int32) ||
                nodeType == typeof(Int64) ||
                nodeType == typeof(Single) ||
                nodeType == typeof(Double) ||
                nodeType == typeof(String))
                isNodeNavigatable = false;
            else if (nodeType.IsEnum)
                isNodeNavigatable = false;

            return isNodeNavigatable;
        }

        #endregion

        /// <summary>
        /// Header data for one tree node: a display name, a type name, the value, and whether the
        /// node can still be expanded by building its children.
        /// </summary>
        private sealed class ExplorerNode : INotifyPropertyChanged
        {
            public ExplorerNode(string name, string type, object value, bool canNavigateDown)
            {
                Name = name;
                Type = type;
                Value = value;
                CanNavigateDown = canNavigateDown;
            }

            public string Name { get; }
            public string Type { get; }
            public object Value { get; }

            private bool _canNavigateDown;
            public bool CanNavigateDown
            {
                // The getter is private; outside code reads the flag through
                // CanNavigateDownVisibility.
                private get { return _canNavigateDown; }
                set
                {
                    // Setting the same value raises nothing; a change raises notifications for
                    // both the flag and its Visibility form, because the latter is derived from
                    // it.
                    if (value == _canNavigateDown) return;
                    _canNavigateDown = value;
                    OnPropertyChanged("CanNavigateDown");
                    OnPropertyChanged("CanNavigateDownVisibility");
                }
            }

            public Visibility CanNavigateDownVisibility
            {
                get { return CanNavigateDown ? Visibility.Visible : Visibility.Collapsed; }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
