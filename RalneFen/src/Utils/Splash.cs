using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RalneFen.Utils
{
    /// <summary>
    /// The start-up screen: the splash image with the product name and a message under it.
    /// </summary>
    public class Splash : Window
    {
        private readonly Image _image = new Image { Stretch = Stretch.None };
        private readonly TextBlock _subTitle = new TextBlock { FontSize = 18, HorizontalAlignment = HorizontalAlignment.Center };
        private readonly TextBlock _message = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };

        public Splash()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var panel = new StackPanel();
            panel.Children.Add(_image);
            panel.Children.Add(_subTitle);
            panel.Children.Add(_message);
            Content = panel;
        }

        public ImageSource BackgroundImage
        {
            get { return _image.Source; }
            set { _image.Source = value; }
        }

        public string SubTitle
        {
            get { return _subTitle.Text; }
            set { _subTitle.Text = value; }
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }
    }
}
