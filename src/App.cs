using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace Filmtipset
{
    public class App : Application
    {
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Creates the frame and opens the main page.
        /// </summary>
        public App()
        {
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigate(new Uri("/tvbio.xaml", UriKind.Relative));
        }
    }
}
