/*
 * Wraps one MediaElement, added to the given canvas on construction, that plays a relative-URI
 * media file on demand and can loop. Play is ignored until the element has raised Loaded or
 * DownloadProgressChanged, and it restarts from the beginning each time. Looping adds a timeline
 * marker at the loop time, and its MarkerReached handler rewinds to zero. The marker is added when
 * the media opens, or at once by PlayInBackGround if the media is already open. Play sets
 * IsPlaying, and Stop or the end of the media clears it.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Helper
{
    public class Sound
    {
        private Canvas _parentcanvase;
        private string _source;
        private MediaElement _me = new MediaElement();
        /// <summary>
        /// -1 means no loop; any other value is the loop point in milliseconds.
        /// </summary>
        private int _looptime = -1;
        private bool _loaded = false;
        private bool _opened = false;
		public bool IsPlaying = false;
        public MediaElement GetMediaElement()
        {
            return _me;
        }

        /// <summary>
        /// Initializes a new instance of the Sound class. It does not play automatically.
        /// </summary>
        /// <param name="source">Source</param>
        /// <param name="parentcanvase">ParentCanvas</param>
        public Sound(string source, Canvas parentcanvase)
        {
            Uri u = new Uri(source, UriKind.Relative);
            _me.Source = u;
			// AutoPlay is off, so nothing sounds until Play.
			_me.AutoPlay = false;
            _me.Loaded += new RoutedEventHandler(_me_Loaded);
			_me.DownloadProgressChanged += new RoutedEventHandler(_me_Loaded);
            _me.MediaEnded += new RoutedEventHandler(_me_MediaEnded);
            _me.MediaOpened += new RoutedEventHandler(_me_MediaOpened);            
            _parentcanvase = parentcanvase;
            _source = source;
            parentcanvase.Children.Add(_me);
        }

        void _me_MediaOpened(object sender, RoutedEventArgs e)
        {
            _opened = true;
            if (_looptime == -1) //No looptime
                return;

            TimelineMarker tm = new TimelineMarker();
            tm.Time = TimeSpan.FromMilliseconds(_looptime);
            tm.Text = "foo";
            tm.Type = "yada";
            _me.Markers.Add(tm);
            _me.MarkerReached += new TimelineMarkerRoutedEventHandler(_me_MarkerReached);
        }

        void _me_MarkerReached(object sender, TimelineMarkerRoutedEventArgs e)
        {
            _me.Position = TimeSpan.FromMilliseconds(0);
        }
        void _me_MediaEnded(object sender, RoutedEventArgs e)
        {
            IsPlaying = false;

        }

		void _me_Loaded(object sender, RoutedEventArgs e)
		{
			_loaded = true;
		}
        public void Play()
        {
			// Calls made before loading are dropped, not queued, and IsPlaying stays false.
			if (!_loaded) return;
			IsPlaying = true;
            _me.Stop();
            _me.Position = TimeSpan.FromMilliseconds(0);
            _me.Play();

        }

        public void PlayInBackGround(int looptime)
        {
            // Before the media opens, MediaOpened adds the marker; after it, the marker is added here.
            _looptime = looptime;
            if (_opened) _me_MediaOpened(_me, null);
            Play();

        }

        public void Stop()
        {
            IsPlaying = false;
            _me.Stop();
        }
    }
}
