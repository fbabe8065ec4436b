/*
 * Runs a small HTTP server for one test: it loads every .xml under the feeds folder, picks a free
 * loopback port, points FilmtipsetProps.Server at it and answers requests from Feeds on a
 * background task until disposed. Feeds is read at each request, so a test may change or remove a
 * feed after construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// The tests share FilmtipsetProps.Server and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Filmtipset.Tests
{
    /// <summary>
    /// Serves the sample feeds, or the changed ones that a test gives, on 127.0.0.1 and points
    /// FilmtipsetProps.Server at them; a path without a feed answers 404.
    /// </summary>
    sealed class FeedServer : IDisposable
    {
        public readonly Dictionary<string, string> Feeds = new Dictionary<string, string>();
        readonly HttpListener listener = new HttpListener();

        public FeedServer()
        {
            foreach (string file in Directory.GetFiles("feeds", "*.xml", SearchOption.AllDirectories))
                Feeds[Path.GetRelativePath("feeds", file)] = File.ReadAllText(file, Encoding.Latin1);
            // Port 0 makes the system pick a free port, which is released again so that the
            // HttpListener can bind it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            FilmtipsetProps.Server = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(FilmtipsetProps.Server);
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string feed;
                    // A request for /tv.xml has AbsolutePath /tv.xml, and dropping the slash gives
                    // the key tv.xml.
                    if (Feeds.TryGetValue(context.Request.Url.AbsolutePath.Substring(1), out feed))
                        context.Response.OutputStream.Write(Encoding.Latin1.GetBytes(feed));
                    else
                        context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
