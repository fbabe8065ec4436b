// Stand-in for the phone and its SDK, which these machines lack and no registry serves: only the
// members that the app calls, page navigation, and the UI thread. No drawing, styles or bindings.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
    }

    public class FrameworkElement
    {
        public string Name { get; set; }
        public event EventHandler<RoutedEventArgs> Loaded;
        public event EventHandler<Input.GestureEventArgs> Tap;

        internal void RaiseLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }

        // The host's finger.
        public void RaiseTap()
        {
            if (Tap != null)
                Tap(this, new Input.GestureEventArgs());
        }
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.WriteLine("MessageBox: " + messageBoxText);
        }
    }

    /// <summary>
    /// The thread that creates the application is its UI thread: completions that the app's
    /// downloads post come back to it when the host runs Dispatcher.
    /// </summary>
    public class Application
    {
        public Dispatcher Dispatcher { get; private set; }

        public Application()
        {
            Dispatcher = new Dispatcher();
            SynchronizationContext.SetSynchronizationContext(Dispatcher);
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int pending;

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref pending);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref pending);
        }

        /// <summary>
        /// Runs what is posted until no operation is pending and nothing is left to run.
        /// </summary>
        public void RunUntilIdle()
        {
            Action work;
            while (queue.TryTake(out work, 50) || pending > 0)
                if (work != null)
                    work();
        }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }
    }
}

namespace System.Windows.Controls
{
    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public Media.Imaging.BitmapImage Source { get; set; }
    }

    public class ListBox : FrameworkElement
    {
        object selectedItem;
        public IEnumerable ItemsSource { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; internal set; }
    }

    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public void Navigate(Uri source)
        {
            frame.Navigate(source);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    // Named by the pages' XAML (shell:SystemTray.IsVisible); nothing here draws it.
    public static class SystemTray
    {
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : System.Windows.FrameworkElement
    {
        public NavigationContext NavigationContext { get; internal set; }
        public NavigationService NavigationService { get; internal set; }
    }

    /// <summary>
    /// Ties a page's XAML path in the app to its class; the build step writes one for each page.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class XamlPageAttribute : Attribute
    {
        public XamlPageAttribute(string path, Type page)
        {
            Path = path;
            Page = page;
        }

        public string Path { get; private set; }
        public Type Page { get; private set; }
    }

    public class PhoneApplicationFrame : System.Windows.FrameworkElement
    {
        public PhoneApplicationPage Content { get; private set; }

        /// <summary>
        /// Opens the page whose XAML lies at the path before '?', and hands it the query string.
        /// </summary>
        public void Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetCustomAttributes<XamlPageAttribute>())
                .First(p => p.Path == parts[0]).Page;
            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(type);
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext
            {
                QueryString = (parts.Length > 1 ? parts[1] : "").Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2))
                    .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1] : ""))
            };
            Content = page;
            page.RaiseLoaded();
        }
    }
}
