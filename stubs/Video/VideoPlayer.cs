// Stand-in for XNA's VideoPlayer and Video, which MonoGame DesktopGL leaves unimplemented (every method throws).
// Compiled with the game, these types shadow MonoGame's. The placeholder video is one blank frame.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public Texture2D Frame { get; set; }
    }

    public class VideoPlayer
    {
        Video video;

        public MediaState State { get; private set; } = MediaState.Stopped;

        public bool IsLooped { get; set; }

        public void Play(Video video)
        {
            this.video = video;
            State = MediaState.Playing;
        }

        public void Stop() => State = MediaState.Stopped;

        public Texture2D GetTexture() => video.Frame;
    }

    public class VideoPlaceholderReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            var device = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            var frame = new Texture2D(device, 1, 1);
            frame.SetData(new[] { Color.Black });
            return new Video { Frame = frame };
        }
    }
}
