// The phone's part: starts the app, runs its UI thread until idle and prints the page shown; then
// does each step that the arguments name, "tap <element>" or "select <list> <n>", printing the
// page shown after each.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Filmtipset;

App app = new App();
app.Dispatcher.RunUntilIdle();
Print(app.RootFrame.Content);
for (int i = 0; i < args.Length; i++)
{
    object page = app.RootFrame.Content;
    if (args[i] == "tap")
        ((FrameworkElement)Named(page, args[++i])).RaiseTap();
    else
    {
        ListBox list = (ListBox)Named(page, args[++i]);
        list.SelectedItem = list.ItemsSource.Cast<object>().ElementAt(int.Parse(args[++i]));
    }
    app.Dispatcher.RunUntilIdle();
    Print(app.RootFrame.Content);
}

static object Named(object page, string name)
{
    return page.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
}

// Each named list's items with their values, each named text and image source.
static void Print(object page)
{
    Console.WriteLine("== " + page.GetType().FullName);
    foreach (FieldInfo field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
    {
        object element = field.GetValue(page);
        if (element is TextBlock text)
            Console.WriteLine(field.Name + ": " + text.Text);
        else if (element is Image image)
            Console.WriteLine(field.Name + ": " + image.Source?.UriSource);
        else if (element is ListBox list)
        {
            Console.WriteLine(field.Name + ":");
            foreach (object item in list.ItemsSource ?? new object[0])
                Console.WriteLine("  " + string.Join(", ", item.GetType().GetProperties()
                    .Where(p => p.PropertyType.Namespace == "System").Select(p => p.Name + "=" + p.GetValue(item))));
        }
    }
}
