namespace Filmtipset
{
    public static class FilmtipsetProps
    {
        /// <summary>
        /// The feed server's address; it points at this machine by default.
        /// </summary>
        public static string Server = "http://127.0.0.1:8000/";

        public static string TvUrl
        {
            get { return Server + "tv.xml"; }
        }

        public static string BioUrl
        {
            get { return Server + "bio.xml"; }
        }

        public static string MovieUrl(string imdb)
        {
            return Server + "movies/" + imdb + ".xml";
        }
    }
}
