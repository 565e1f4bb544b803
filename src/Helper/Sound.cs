using System;
using System.Windows;
using System.Windows.Controls;

namespace Helper
{
    /// <summary>
    /// A sound file of the application played through a MediaElement on the given canvas;
    /// IsPlaying holds from Play until the media ends or Stop.
    /// </summary>
    public class Sound
    {
        private MediaElement _media = new MediaElement();
        private bool _isplaying = false;

        public Sound(string source, Canvas _parentcanvas)
        {
            _media.AutoPlay = false;
            _media.Source = new Uri(source, UriKind.Relative);
            _media.MediaEnded += new RoutedEventHandler(_media_MediaEnded);
            _parentcanvas.Children.Add(_media);
        }

        public bool IsPlaying
        {
            get
            {
                return _isplaying;
            }
        }

        public void Play()
        {
            _media.Position = TimeSpan.FromSeconds(0);
            _media.Play();
            _isplaying = true;
        }

        public void Stop()
        {
            _media.Stop();
            _isplaying = false;
        }

        void _media_MediaEnded(object sender, RoutedEventArgs e)
        {
            _isplaying = false;
        }
    }
}
