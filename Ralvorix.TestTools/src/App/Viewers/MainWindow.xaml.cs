using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Ralvorix.TestTools.App.Scanning;

namespace App.Viewers
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class ScanWindow
    {
        /// <summary>
        /// One instance for the window's lifetime supplies both the parameter lists shown for each
        /// method and the scans themselves.
        /// </summary>
        private readonly ScanResultCache _apiCaller = new ScanResultCache();

        public ScanWindow()
        {
            InitializeComponent();
            SetupScanMethods();
        }

        private void SetupScanMethods()
        {
            var scanMethods = new List<ScanMethodItem>();
            // One list item per ScanMethod value. The image path comes from the value's name, so a
            // member named X maps to Images\X.png.
            foreach (var value in Enum.GetValues(typeof(ScanMethod)))
            {
                scanMethods.Add(new ScanMethodItem
                {
                    Value = (ScanMethod)value,
                    Image = $@"Images\{value}.png"
                });
            }

            ScanMethodList.ItemsSource = scanMethods;

            // The handler is attached before SelectedIndex is set below, so the initial selection
            // already fills the settings list and enables the button.
            ScanMethodList.SelectionChanged += (sender, args) =>
            {
                if (ScanMethodList.SelectedItem == null)
                {
                    ResultView.DataContext = null;
                    ScanButton.IsEnabled = false;
                    return;
                }

                var method = ((ScanMethodItem)ScanMethodList.SelectedItem).Value;

                // A method with no parameter entry returns early, so the list and the button keep
                // their state from the previous selection.
                if (!_apiCaller.GetParameters().ContainsKey(method))
                    return;

                ResultView.ItemsSource = _apiCaller.GetParameters()[method];
                ScanButton.IsEnabled = true;
            };

            // This must stay after the subscription above, or the first method's settings would
            // not be shown at startup.
            ScanMethodList.SelectedIndex = 0;
        }

        private void btnScan_Click(object sender, RoutedEventArgs e)
        {
            // The viewer is cleared first, so a cancelled or failed scan never leaves the previous
            // result on screen.
            JsonViewer.JsonData = null;
            if (ScanMethodList.SelectedItem == null)
                return;
            var method = ((ScanMethodItem) ScanMethodList.SelectedItem).Value;
            if (MessageBox.Show($"Scanning {method} data can take a while. Do you want to proceed?",
                    $"Start {method} scan", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk) != MessageBoxResult.OK)
                return;

            // The wait cursor is cleared separately in the success branch and in the catch branch.
            Mouse.OverrideCursor = Cursors.Wait;
            Mouse.UpdateCursor();

            ScanResult result = null;
            // The timing covers both the scan and handing the JSON to the viewer. For example,
            // 1234 ms is shown as "1.23s".
            var sw = Stopwatch.StartNew();
            try
            {
                result = _apiCaller.ScanForData(method);
                JsonViewer.JsonData = result.GetBodyJson();

                Mouse.OverrideCursor = null;
                Mouse.UpdateCursor();
            }
            catch (Exception ex)
            {
                Mouse.OverrideCursor = null;
                Mouse.UpdateCursor();
                MessageBox.Show($"Error scanning {method}: {ex.Message}", "Error occurred", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }

            sw.Stop();

            // The result stays null when ScanForData throws, and then only the exception message
            // box appears. A successful scan whose body is blank or the literal "null" shows no
            // success box.
            if (result?.IsSuccess() == true)
            {
                if (string.IsNullOrWhiteSpace(result.GetBodyJson()) || result.GetBodyJson() == "null")
                    return;

                MessageBox.Show($"Successfully scanned {method} in {sw.ElapsedMilliseconds/1000.0:F2}s", "Scan successful", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else if (result != null)
            {
                MessageBox.Show(result.GetMessage(), string.IsNullOrEmpty(result.GetErrorDetails()) ? "Error occurred" : result.GetErrorDetails(), MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
        }
    }
}
