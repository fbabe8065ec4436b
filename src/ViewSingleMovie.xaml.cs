/*
 * Shows one cinema film: the imdb query value picks the feed that MovieUrl builds, downloaded as
 * Latin-1 text; when the completion comes back on the UI thread, the XML is read into a Movie
 * whose name and length fill the two text blocks.
 */
using System;
using System.Net;
using System.Text;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Xml.Serialization;
using System.IO;

namespace Filmtipset
{
    public partial class ViewSingleMovie : PhoneApplicationPage
    {
        public ViewSingleMovie()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            string imdb;
            // Without an imdb key nothing is requested and the page stays empty.
            if (NavigationContext.QueryString.TryGetValue("imdb", out imdb))
            {
                WebClient movieClient = new WebClient();
                movieClient.Encoding = Encoding.GetEncoding("iso-8859-1");
                movieClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
                movieClient.DownloadStringAsync(new Uri(FilmtipsetProps.MovieUrl(imdb)));
            }
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed or cancelled download leaves the page empty.
            if (e.Error != null || e.Cancelled)
                return;

            XmlSerializer serializer = new XmlSerializer(typeof(Movie));
            Movie movie = (Movie)serializer.Deserialize(new StringReader(e.Result));
            MovieName.Text = movie.Name;
            // Length carries the bare number, so "91" shows as "91 minuter".
            MovieLength.Text = movie.Length + " minuter";
        }
    }
}
