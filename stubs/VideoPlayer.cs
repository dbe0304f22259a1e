// Stand-in for XNA's Video and VideoPlayer, which MonoGame DesktopGL leaves unimplemented (it
// throws NotImplementedException). These source types take precedence over MonoGame's (CS0436).
// A video plays for its Duration and then stops; there is no decoder here, so GetTexture has no
// frames to give and returns null.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Video
    {
        public TimeSpan Duration { get; internal set; }
    }

    public sealed class VideoPlayer : IDisposable
    {
        private Video _video;
        private readonly Stopwatch _clock = new Stopwatch();

        public VideoPlayer()
        {
            // A disposed Game clears the readers registered at start; a later game needs it again.
            VideoReader.Register();
        }

        public MediaState State
        {
            get
            {
                if (_video != null && _clock.IsRunning && _clock.Elapsed >= _video.Duration)
                    Stop();
                return _clock.IsRunning ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            _video = video;
            _clock.Restart();
        }

        public void Stop()
        {
            _clock.Stop();
        }

        public Texture2D GetTexture()
        {
            return null;
        }

        public void Dispose()
        {
            Stop();
            _video = null;
        }
    }

    // Reads the video .xnb that the content builder writes: file name, duration in milliseconds,
    // width, height, frames per second and soundtrack type.
    internal sealed class VideoReader : ContentTypeReader<Video>
    {
        [ModuleInitializer]
        internal static void Register()
        {
            ContentTypeReaderManager.AddTypeCreator("Microsoft.Xna.Framework.Content.VideoReader", () => new VideoReader());
        }

        protected override Video Read(ContentReader input, Video existingInstance)
        {
            var video = new Video();
            input.ReadObject<string>();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadObject<int>());
            input.ReadObject<int>();
            input.ReadObject<int>();
            input.ReadObject<float>();
            input.ReadObject<int>();
            return video;
        }
    }
}
