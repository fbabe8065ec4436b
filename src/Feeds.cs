using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Filmtipset
{
    /// <summary>
    /// The TV feed: TvList/Data/Tvs/Tv.
    /// </summary>
    public class TvList
    {
        public TvData Data { get; set; }
    }

    public class TvData
    {
        public Tvs Tvs { get; set; }
    }

    public class Tvs
    {
        [XmlElement]
        public List<Tv> Tv { get; set; }
    }

    public class Tv
    {
        public TvInfo TvInfo { get; set; }
        public string Image { get; set; }
        public string Imdb { get; set; }
        // Set by the pages from TvInfo.Time.
        public string Time { get; set; }
        // Set by the main page from the channel; not in the feed.
        [XmlIgnore]
        public Uri TvLogo { get; set; }
    }

    public class TvInfo
    {
        public string Channel { get; set; }
        public string Time { get; set; }
    }

    /// <summary>
    /// The cinema feed: VideoList/Data/Movies/Movie.
    /// </summary>
    public class VideoList
    {
        public VideoData Data { get; set; }
    }

    public class VideoData
    {
        public Movies Movies { get; set; }
    }

    public class Movies
    {
        [XmlElement]
        public List<Movie> Movie { get; set; }
    }

    public class Movie
    {
        public string Name { get; set; }
        public string Length { get; set; }
        public string Imdb { get; set; }
    }
}
