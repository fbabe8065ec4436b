/*
 * Checks how the main page fills its TV and cinema lists from the two feeds, including when one
 * feed fails, is cut short or holds more entries than the list shows.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Filmtipset.Tests
{
    public class TvbioTests
    {
        internal static App Start()
        {
            App app = new App();
            // The app's constructor has already navigated, so both feed downloads have started;
            // RunUntilIdle keeps waiting while they are pending, because WebClient reports its
            // async operations to the Dispatcher as the current synchronization context.
            app.Dispatcher.RunUntilIdle();
            return app;
        }

        [Fact]
        public void MainPageListsTvAndCinemaFilms()
        {
            using (new FeedServer())
            {
                tvbio page = (tvbio)Start().RootFrame.Content;

                List<Tv> tv = page.listTvShows.ItemsSource.Cast<Tv>().ToList();
                // TV entries keep feed order, and the logo path comes from the channel name: svt1
                // gives /Images/svt1.png.
                Assert.Equal(new[] { "svt1", "svt1", "tv3", "kanal5", "tv4" }, tv.Select(t => t.TvInfo.Channel));
                Assert.Equal("21:00", tv[0].Time);
                Assert.Equal("/Images/svt1.png", tv[0].TvLogo.OriginalString);
                Assert.Equal(new[] { "91 minuter", "188 minuter", "96 minuter" },
                    page.listboxBio.ItemsSource.Cast<Movie>().Select(m => m.Length));
            }
        }

        [Fact]
        public void UnreachableTvFeedShowsMessageAndCinemaListStillFills()
        {
            using (FeedServer server = new FeedServer())
            {
                // The feed is removed before Start, so the TV request gets a 404, which WebClient
                // reports as a WebException.
                server.Feeds.Remove("tv.xml");
                StringWriter console = new StringWriter();
                // MessageBox.Show prints to the console, so capturing it shows the message.
                System.Console.SetOut(console);

                tvbio page = (tvbio)Start().RootFrame.Content;

                Assert.Contains("WebException", console.ToString());
                Assert.Null(page.listTvShows.ItemsSource);
                Assert.Equal(3, page.listboxBio.ItemsSource.Cast<Movie>().Count());
            }
        }

        [Fact]
        public void BrokenCinemaFeedLeavesCinemaListEmptyWhileTvListShows()
        {
            using (FeedServer server = new FeedServer())
            {
                // Cutting the feed to its first 100 characters leaves XML that cannot be read.
                server.Feeds["bio.xml"] = server.Feeds["bio.xml"].Substring(0, 100);

                tvbio page = (tvbio)Start().RootFrame.Content;

                Assert.Equal(5, page.listTvShows.ItemsSource.Cast<Tv>().Count());
                Assert.Null(page.listboxBio.ItemsSource);
            }
        }

        [Fact]
        public void TvListIsCappedAt50()
        {
            using (FeedServer server = new FeedServer())
            {
                string entry = "<Tv><TvInfo><Channel>tv3</Channel><Time>20:00:00</Time></TvInfo></Tv>";
                // Sixty entries are given, and 50 are expected back.
                server.Feeds["tv.xml"] = "<TvList><Data><Tvs>" + string.Concat(Enumerable.Repeat(entry, 60)) + "</Tvs></Data></TvList>";

                Assert.Equal(50, ((tvbio)Start().RootFrame.Content).listTvShows.ItemsSource.Cast<Tv>().Count());
            }
        }
    }
}
