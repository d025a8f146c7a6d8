/*
 * Shows a JSON string as a tree and offers copy, export, expand-all and collapse-all actions on
 * it. Setting JsonData clears the tree, parses the text with Newtonsoft's JToken.Parse and binds
 * the single root token as the TreeView's item source, then shows or hides the tree panel; parse
 * errors appear in a message box. Double-clicking a text block copies its text to the clipboard,
 * and the copy and export buttons use the raw JsonData string rather than the tree. Expand and
 * collapse run on a delayed DispatcherTimer under a wait cursor, then walk the item containers
 * recursively, waiting for generator status changes where containers do not yet exist. The timer
 * field is shared between requests, so a newer request stops a pending one and restores the cursor
 * it saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace App.Viewers
{
    /// <summary>
    /// Interaction logic for JsonViewer.xaml
    /// </summary>
    public sealed partial class JsonViewer : UserControl
    {
        /// <summary>
        /// Pending expand/collapse timer; its Tag holds the cursor that was in effect before the
        /// wait cursor, so a superseding request can put it back.
        /// </summary>
        private DispatcherTimer _expandCollapseTimer;

        public JsonViewer()
        {
            InitializeComponent();
        }

        #region JsonData Property

        /// <summary>
        /// Defaults to null; each change of value runs JsonDataChanged, which rebuilds the tree
        /// from scratch.
        /// </summary>
        public static readonly DependencyProperty JsonDataProperty = DependencyProperty.Register("JsonData", typeof(string), typeof(JsonViewer),
            new PropertyMetadata(null, JsonDataPropertyChanged));

        private static void JsonDataPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as JsonViewer;
            if (control == null) return;

            control.JsonDataChanged();
        }

        public string JsonData
        {
            get { return (string)GetValue(JsonDataProperty); }
            set { SetValue(JsonDataProperty, value); }
        }

        #endregion

        private void JsonDataChanged()
        {
            // ItemsSource is cleared first because WPF throws if Items is modified while an
            // ItemsSource is in use.
            tvFlatView.ItemsSource = null;
            tvFlatView.Items.Clear();

            var jsonText = JsonData;
            // Null, empty or whitespace-only text leaves the tree empty and hides the panel.
            if (String.IsNullOrWhiteSpace(jsonText))
            {
                pnlTreeview.Visibility = Visibility.Collapsed;
                return;
            }

            // JToken itself enumerates its children, so the root is wrapped in a one-element list
            // to make it a single top node.
            var jsonItems = new List<JToken>();
            try
            {
                // Malformed text throws here; the catch below shows the message, and the tree
                // stays empty while the panel keeps its previous visibility.
                var json = JToken.Parse(jsonText);
                if (json != null)
                    jsonItems.Add(json);

                tvFlatView.ItemsSource = jsonItems;
                if (tvFlatView.HasItems)
                {
                    // ContainerFromItem gives null when the root container has not been generated
                    // yet, and then the root simply stays collapsed.
                    var firstItem = tvFlatView.ItemContainerGenerator.ContainerFromItem(tvFlatView.Items[0]) as TreeViewItem;
                    if (firstItem != null)
                        firstItem.IsExpanded = true;
                }

                pnlTreeview.Visibility = Visibility.Visible;
            }
            catch (Exception exc) { MessageBox.Show("Could not open the JSON string:\r\n" + exc.Message); }
        }

        #region Event Handlers

        private void textBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click copies; single and triple clicks are ignored.
            if (e.ClickCount != 2) return;
            var textBlock = sender as TextBlock;
            if (textBlock == null) return;

            // Trim removes every leading and trailing double quote, so a value shown as "abc" is
            // copied as abc; a text of only quotes ends up empty and nothing is copied.
            var content = textBlock.Text?.Trim('"');

            if (!String.IsNullOrWhiteSpace(content))
                Clipboard.SetText(content);
        }

        private void OnExpandAllClick(object sender, RoutedEventArgs e)
        {
            ExpandAllTreeviewItems(true);
        }

        private void OnCollapseAllClick(object sender, RoutedEventArgs e)
        {
            ExpandAllTreeviewItems(false);
        }

        private void OnCopyClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var jsonToCopy = JsonData;
                // With no JSON loaded the click does nothing.
                if (String.IsNullOrWhiteSpace(jsonToCopy)) return;
                Clipboard.SetText(jsonToCopy);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error copying JSON to clipboard", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
        }

        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var jsonToExport = JsonData;
                if (String.IsNullOrWhiteSpace(jsonToExport)) return;

                var dlgSave = new SaveFileDialog()
                {
                    OverwritePrompt = true,
                    AddExtension = true,
                    Title = "Enter filename to export to",
                    DefaultExt = "json",
                    Filter = "JSON files (*.json)|*.json|All files (*.*)|*.*",
                    FilterIndex = 0
                };
                // ShowDialog returns a nullable bool; cancel gives false and null is treated as
                // false, so nothing is written.
                if (!dlgSave.ShowDialog(Window.GetWindow(this)).GetValueOrDefault()) return;

                // Writes the unmodified JsonData text, overwriting an existing file once the
                // dialog's overwrite prompt has been accepted.
                File.WriteAllText(dlgSave.FileName, jsonToExport);

                MessageBox.Show("JSON successfully exported to " + dlgSave.FileName, 
                    "Export successful", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error exporting JSON to file", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
        }

        #endregion

        private void ExpandAllTreeviewItems(bool expand)
        {
            // Nothing is scheduled when the tree has no root.
            if (tvFlatView.Items.IsEmpty) return;
            // A request still waiting is cancelled and its saved cursor restored first, so the
            // wait cursor is never captured as the original below.
            if (_expandCollapseTimer != null && _expandCollapseTimer.IsEnabled)
            {
                _expandCollapseTimer.Stop();
                Cursor = (Cursor)_expandCollapseTimer.Tag;
            }
            var originalCursor = Cursor;
            Cursor = Cursors.Wait;

            // The walk runs on the first tick, 500 ms later, on the application dispatcher;
            // stopping the timer inside the tick makes it run once, after which the saved cursor
            // returns.
            _expandCollapseTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.Normal, (s, e) =>
            {
                ExpandOrCollapseTreeViewItems(tvFlatView, tvFlatView.Items, expand);
                _expandCollapseTimer.Stop();

                Cursor = originalCursor;
            }, Application.Current.Dispatcher);

            _expandCollapseTimer.Tag = originalCursor;
            _expandCollapseTimer.Start();
        }

        /// <summary>
        /// If this level's containers already exist they are processed at once; otherwise the work
        /// is deferred to the generator's StatusChanged event.
        /// </summary>
        private void ExpandOrCollapseTreeViewItems(ItemsControl parent, ItemCollection items, bool expand)
        {
            var generator = parent.ItemContainerGenerator;

            if (generator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                ExpandOrCollapseGeneratedItems(items, expand, generator);
                return;
            }

            generator.StatusChanged += (sender, e) =>
            {
                ExpandOrCollapseGeneratedItems(items, expand, generator);
            };
        }

        private void ExpandOrCollapseGeneratedItems(ItemCollection items, bool expand, ItemContainerGenerator generator)
        {
            // StatusChanged also fires for other states, so the walk happens only once generation
            // has completed.
            if (generator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated) return;

            foreach (var item in items)
            {
                var current = generator.ContainerFromItem(item) as TreeViewItem;
                current.IsExpanded = expand;
                // Recursing with the child's own generator means levels whose containers appear
                // only after expansion are handled through their own StatusChanged events.
                ExpandOrCollapseTreeViewItems(current, current.Items, expand);
            }
        }
    }
}
