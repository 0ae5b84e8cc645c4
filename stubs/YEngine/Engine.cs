// Stand-in for YEngine, the maker's own XNA engine, which is not published: a small working replacement of what
// the game calls, written from its callers. This file: the engine's global state and its helpers.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace YEngine
{
    public enum StateOfGame { MainMenu, Game, Mode, Paused, Exit }

    public enum TriggerStates { None, Select, A, Exit, Pause, GameExit }

    public static class Engine
    {
        public static Camera camera;

        public static GraphicsDevice GraphicsDevice { get; private set; }
        public static SpriteBatch SpriteBatch { get; private set; }
        public static ContentManager Content { get; private set; }
        public static GameServiceContainer Services { get; private set; }
        public static GameTime GameTime { get; private set; } = new GameTime();
        public static Rectangle SafeArea { get; private set; }
        public static GameScreen BackgroundScreen { get; } = new GameScreen();

        public static Sound GameSound { get; set; }
        public static GamepadDevice GamePadDevice { get; set; }
        public static KeyboardDevice KeyBoardDevice { get; set; }
        public static StateOfGame StateOfGame { get; set; }
        public static TriggerStates TriggerState { get; set; }
        public static bool IsPaused { get; set; }
        public static bool InvertY { get; set; }
        public static bool LockGamePaddevice { get; set; }
        public static bool IsGameInShopping { get; set; }

        // The game is laid out for the Xbox's 1280x720; content names are given from the folder it runs in ("Content/...").
        public static void SetupEngine(GraphicsDeviceManager graphics)
        {
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.ApplyChanges();
            GraphicsDevice = graphics.GraphicsDevice;
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Services = new GameServiceContainer();
            Services.AddService(typeof(IGraphicsDeviceService), graphics);
            Content = new ContentManager(Services, "");
            SafeArea = GraphicsDevice.Viewport.TitleSafeArea;
        }

        public static void Update(GameTime gameTime)
        {
            GameTime = gameTime;
            KeyBoardDevice?.Update();
            GamePadDevice?.Update();
        }
    }

    // A timer over game time: CheckTimeCounter starts it on its first call and answers true, restarting it,
    // once the seconds have passed; timeFlagStart = false starts it anew.
    public class CheckTime
    {
        public bool timeFlagStart;
        TimeSpan start;

        public bool CheckTimeCounter(float seconds)
        {
            TimeSpan now = Engine.GameTime.TotalGameTime;
            if (!timeFlagStart)
            {
                start = now;
                timeFlagStart = true;
            }
            if ((now - start).TotalSeconds < seconds)
                return false;
            timeFlagStart = false;
            return true;
        }
    }

    public static class GlobalVariablePool
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void Add<T>(string key, T value) => values[key] = value;

        public static object GetValue(string key) => values.TryGetValue(key, out object value) ? value : null;
    }

    public static class RandomVarClass
    {
        static readonly Random random = new Random();

        // min inclusive, max exclusive
        public static int GetRandomInt(int min, int max) => random.Next(min, max);

        public static float GetRandomFloat() => (float)random.NextDouble();

        // a point of the box spanned by a and b
        public static Vector3 GetRandomVector3(Vector3 a, Vector3 b) =>
            new Vector3(MathHelper.Lerp(a.X, b.X, GetRandomFloat()), MathHelper.Lerp(a.Y, b.Y, GetRandomFloat()),
                MathHelper.Lerp(a.Z, b.Z, GetRandomFloat()));
    }

    public static class Util
    {
        public static Texture2D DrawRectangle(Color color)
        {
            var texture = new Texture2D(Engine.GraphicsDevice, 1, 1);
            texture.SetData(new[] { color });
            return texture;
        }

        // The pitch (X) and yaw (Y) that turn a model facing +Z at "to" towards "from".
        public static Vector3 AngleTo(Vector3 from, Vector3 to)
        {
            Vector3 direction = Vector3.Normalize(from - to);
            return new Vector3((float)Math.Asin(direction.Y), (float)Math.Atan2(direction.X, direction.Z), 0);
        }
    }

    public static class MathUtil
    {
        public static Matrix Vector3ToMatrix(Vector3 eulerRotation) =>
            Matrix.CreateFromYawPitchRoll(eulerRotation.Y, eulerRotation.X, eulerRotation.Z);
    }

    public static class YEngineUtilities
    {
        public static Vector2 Convert3DTo2D(Vector3 position)
        {
            Vector3 screen = Engine.GraphicsDevice.Viewport.Project(position, Engine.camera.ProjectionMatrix,
                Engine.camera.ViewMatrix, Matrix.Identity);
            return new Vector2(screen.X, screen.Y);
        }
    }
}
