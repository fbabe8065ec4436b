/*
 * Shows the TV listing entries for one channel, chosen by the "channel" query value. When the page
 * loads, it sets the channel icon and caption from that value and starts an asynchronous download
 * of the full TV listing. The completion handler keeps only the entries for that channel that have
 * an image, and binds them to the list. Selecting an entry opens the movie page for its Imdb
 * value.
 */
using System;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace Filmtipset.Images
{
    public partial class TvChannel : PhoneApplicationPage
    {
        /// <summary>
        /// Channel key taken from the query string. It is written in the Loaded handler before the
        /// download starts, so the completion handler can filter on it.
        /// </summary>
        string channelName;
        public TvChannel()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (NavigationContext.QueryString.TryGetValue("channel", out channelName))
            {

                ChannelIcon.Source = new BitmapImage(new Uri("/Images/" + channelName + ".png", UriKind.Relative));
                // For example, "svt1" is shown as "Svt1".
                ChannelDesc.Text = UppercaseFirst(channelName);
  
                

                WebClient progClient = new WebClient();
                progClient.Encoding = Encoding.GetEncoding("iso-8859-1");
                progClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
                progClient.DownloadStringAsync(new Uri(FilmtipsetProps.TvUrl));
            }
        }


    private string UppercaseFirst(string s)
    {
        // Check for empty string.
        if (string.IsNullOrEmpty(s))
        {
            return string.Empty;
        }
        // Return char and concat substring.
        return char.ToUpper(s[0]) + s.Substring(1);
    }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed or cancelled download leaves the list unbound, because reading Result in
            // those cases would throw.
            if (e.Error != null || e.Cancelled)
                return;

            string res = e.Result;
            XmlSerializer serializer = new XmlSerializer(typeof(TvList));
            TvList tvList = (TvList)serializer.Deserialize(new StringReader(res));
            List<Tv> tvData = new List<Tv>();

            foreach (Tv tv in tvList.Data.Tvs.Tv)
            {
                // Matching is an exact string comparison against the query value, so the key must
                // equal TvInfo.Channel character for character.
                if (tv.TvInfo.Channel == channelName && tv.Image != "")
                {
                    // Drops the last three characters of the time text, so "21:00:00" would
                    // display as "21:00".
                    tv.Time = tv.TvInfo.Time.Substring(0, tv.TvInfo.Time.Length - 3);
                    tvData.Add(tv);
                }
            }

            listTvMovies.ItemsSource = tvData;

        }

        private void listTvMovies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Tv selectedTv = (sender as ListBox).SelectedItem as Tv;

            if (selectedTv != null)
                NavigationService.Navigate(new Uri("/ViewSingleMovie.xaml?imdb=" + selectedTv.Imdb, UriKind.Relative));
        }
    }
}
