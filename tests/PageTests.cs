/*
 * Each test starts a feed server and the app, acts on the main page as a user would, runs the
 * dispatcher until idle so that the new page's download completes, then checks the page the frame
 * shows.
 */
using System.Linq;
using Filmtipset.Images;
using Xunit;

namespace Filmtipset.Tests
{
    /// <summary>
    /// The pages that the main page opens.
    /// </summary>
    public class PageTests
    {
        [Fact]
        public void TappingLogoOpensChannelPageWithItsFilmsThatHaveAnImage()
        {
            using (new FeedServer())
            {
                App app = TvbioTests.Start();

                ((tvbio)app.RootFrame.Content).ImgChSVT1.RaiseTap();
                app.Dispatcher.RunUntilIdle();

                TvChannel page = (TvChannel)app.RootFrame.Content;
                Assert.Equal("/Images/svt1.png", page.ChannelIcon.Source.UriSource.OriginalString);
                Assert.Equal("Svt1", page.ChannelDesc.Text);
                // The main list holds two svt1 entries, but only one is expected here.
                Tv film = Assert.Single(page.listTvMovies.ItemsSource.Cast<Tv>());
                Assert.Equal("tt0111161", film.Imdb);
                Assert.Equal("21:00", film.Time);
            }
        }

        [Fact]
        public void ChannelPageListStaysWhenDownloadFails()
        {
            using (FeedServer server = new FeedServer())
            {
                App app = TvbioTests.Start();
                // The feed is removed after Start, so the main page has already loaded and only
                // the channel page's own request gets the 404.
                server.Feeds.Remove("tv.xml");

                ((tvbio)app.RootFrame.Content).ImgChTV3.RaiseTap();
                app.Dispatcher.RunUntilIdle();

                Assert.Null(((TvChannel)app.RootFrame.Content).listTvMovies.ItemsSource);
            }
        }

        [Fact]
        public void ChoosingCinemaFilmOpensFilmPage()
        {
            using (new FeedServer())
            {
                App app = TvbioTests.Start();
                tvbio main = (tvbio)app.RootFrame.Content;

                // Setting SelectedItem raises SelectionChanged at once; the test expects the film
                // page to be open once the dispatcher has run.
                main.listboxBio.SelectedItem = main.listboxBio.ItemsSource.Cast<Movie>().First();
                app.Dispatcher.RunUntilIdle();

                ViewSingleMovie page = (ViewSingleMovie)app.RootFrame.Content;
                Assert.Equal("Smultronstället", page.MovieName.Text);
                Assert.Equal("91 minuter", page.MovieLength.Text);
            }
        }
    }
}
