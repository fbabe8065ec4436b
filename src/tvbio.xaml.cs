/*
 * Builds a page with a list of TV listing entries, a list of movies from BioUrl and a row of
 * channel images. Loading the page starts the TV listing download. Its completion handler fills
 * the TV list and only then starts the second download, so the bio list always waits for the first
 * response. Both downloads decode text as ISO-8859-1 and parse it with XmlSerializer into the
 * listing types. Selecting an item in either list opens the movie page for its Imdb value, and
 * each channel image opens the channel page with that channel's key.
 */
using System;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

namespace Filmtipset
{
    public partial class tvbio : PhoneApplicationPage
    {
        public tvbio()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Failures while creating or starting the request are swallowed, which leaves the TV
            // list empty and the bio download never started.
            try
            {
                WebClient tvClient = new WebClient();
                tvClient.Encoding = Encoding.GetEncoding("iso-8859-1");
                tvClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientTv_DownloadStringCompleted);
                tvClient.DownloadStringAsync(new Uri(FilmtipsetProps.TvUrl));
            }
            catch
            {

            }
        }

        private void clientTv_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // Result throws if the download failed or was cancelled. The catch below then
                // shows the exception text instead of filling the list.
                string res = e.Result;
                XmlSerializer serializer = new XmlSerializer(typeof(TvList));
                TvList tvList = (TvList)serializer.Deserialize(new StringReader(res));
                List<Tv> tvData = new List<Tv>();
                int i = 0;
                foreach (Tv tv in tvList.Data.Tvs.Tv)
                {
                    // Caps the list at 50 entries; i counts the entries added.
                    if (i == 50)
                        break;

                    // The logo and trimmed time are set on every entry reached, even on entries
                    // skipped below for an empty channel. The path follows the same
                    // "/Images/<channel>.png" pattern the channel page uses for its icon.
                    tv.TvLogo =  new Uri("/Images/" + tv.TvInfo.Channel + ".png", UriKind.Relative);
                    // Same trimming as on the channel page: the last three characters of the time
                    // text are removed.
                    tv.Time = tv.TvInfo.Time.Substring(0, tv.TvInfo.Time.Length - 3);
                    // Entries with an empty channel are left out and do not count toward the cap.
                    // So up to 50 entries that have a channel are shown, however many empty ones
                    // come before them.
                    if (tv.TvInfo.Channel != "")
                    {
                        tvData.Add(tv);
                        i++;
                    }
                }
                listTvShows.ItemsSource = tvData;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
            }


            // Started here, after the TV list has been handled, even when that failed. So the
            // second request is only made once the first has completed.
            try
            {
                WebClient bioClient = new WebClient();
                bioClient.Encoding = Encoding.GetEncoding("iso-8859-1");
                bioClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientBio_DownloadStringCompleted);
                bioClient.DownloadStringAsync(new Uri(FilmtipsetProps.BioUrl));
            }
            catch
            {

            }
        }

        private void clientBio_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                string res = e.Result;
                XmlSerializer serializer = new XmlSerializer(typeof(VideoList));
                VideoList videoList = (VideoList)serializer.Deserialize(new StringReader(res));
                List<Movie> movieList = new List<Movie>();
                foreach (Movie movie in videoList.Data.Movies.Movie)
                {
                    // Appends a unit to the length text, so "120" becomes "120 minuter".
                    movie.Length += " minuter";
                    movieList.Add(movie);
                }
                listboxBio.ItemsSource = movieList;
                

            }
            catch
            {

            }
        }

        private void listTvShows_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so no navigation happens then.
            Tv selectedTv = (sender as ListBox).SelectedItem as Tv;

            if (selectedTv != null)
                NavigationService.Navigate(new Uri("/ViewSingleMovie.xaml?imdb=" + selectedTv.Imdb, UriKind.Relative));
        }

        private void listboxBio_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same pattern as the TV list, but for Movie items from the bio list.
            Movie selectedMovie = (sender as ListBox).SelectedItem as Movie;

            if (selectedMovie != null)
                NavigationService.Navigate(new Uri("/ViewSingleMovie.xaml?imdb=" + selectedMovie.Imdb, UriKind.Relative));
        }

        /// <summary>
        /// Each tap handler passes a fixed channel key. The channel page uses it both as its icon
        /// file name and as the exact value to match against TvInfo.Channel.
        /// </summary>
        private void ImgChSVT1_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=svt1", UriKind.Relative));
        }

        private void ImgChSVT2_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=svt2", UriKind.Relative));
        }

        private void ImgChTV3_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=tv3", UriKind.Relative));
        }

        private void ImgChTV4_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=tv4", UriKind.Relative));
        }

        private void ImgChTV4Plus_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=tv4plus", UriKind.Relative));
        }

        private void ImgChKanal5_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=kanal5", UriKind.Relative));
        }

        private void ImgChTV6_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=tv6", UriKind.Relative));
        }

        private void ImgChSjuan_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=sjuan", UriKind.Relative));
        }

        private void ImgChTV8_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=tv8", UriKind.Relative));
        }

        private void ImgChKanal9_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=kanal9", UriKind.Relative));
        }

        private void ImgChTV11_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=tv11", UriKind.Relative));
        }

        private void ImgChSVT24_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/TvChannel.xaml?channel=svt24", UriKind.Relative));
        }
    }
}
