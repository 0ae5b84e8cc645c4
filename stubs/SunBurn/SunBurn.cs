// Stand-in for Synapse Gaming's SunBurn lighting and rendering system (SynapseGaming.LightingSystem.*), which no
// registry serves. A renderer, so plain: it keeps the scene objects and values the game hands it, clears the frame
// and draws no 3D.
// Its content types (the light rig Scene and the SceneEnvironment) load through the readers below.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using SynapseGaming.LightingSystem.Rendering;

namespace SynapseGaming.LightingSystem.Core
{
    public enum ObjectVisibility { None, Rendered, RenderedAndCastShadows }

    public enum UpdateType { Automatic }

    public enum DetailPreference { High, Medium }

    public interface IResourceManager { void AssignOwnership(IDisposable resource); }

    public interface IObjectManager { void Submit(SceneObject obj); void Remove(SceneObject obj); }

    public interface IRenderManager { void Render(); }

    public interface IAvatarManager { void Submit(Avatar avatar); void Remove(Avatar avatar); }

    public interface ILightManager { void Submit(Scene scene); }

    public class SceneInterface : IResourceManager, IObjectManager, IRenderManager, IAvatarManager, ILightManager
    {
        readonly List<IDisposable> owned = new List<IDisposable>();
        readonly List<object> objects = new List<object>();
        readonly GraphicsDeviceManager graphics;

        public SceneInterface(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        public IResourceManager ResourceManager => this;
        public IObjectManager ObjectManager => this;
        public IRenderManager RenderManager => this;
        public IAvatarManager AvatarManager => this;
        public ILightManager LightManager => this;
        public bool ShowConsole { get; set; }

        public void CreateDefaultManagers(bool useDeferredRendering) { }
        public void AssignOwnership(IDisposable resource) => owned.Add(resource);
        public void Submit(SceneObject obj) => objects.Add(obj);
        public void Remove(SceneObject obj) => objects.Remove(obj);
        public void Submit(Avatar avatar) => objects.Add(avatar);
        public void Remove(Avatar avatar) => objects.Remove(avatar);
        public void Submit(Scene scene) => objects.Add(scene);
        // Draws no 3D: the frame is cleared to the sky's colour.
        public void Render() => graphics.GraphicsDevice.Clear(Color.SlateGray);
        public void Update(GameTime gameTime) { }
        public void BeginFrameRendering(SceneState state) { }
        public void EndFrameRendering() { }

        public void Unload()
        {
            owned.ForEach(resource => resource.Dispose());
            owned.Clear();
            objects.Clear();
        }
    }

    public class SceneState
    {
        public void BeginFrameRendering(Matrix view, Matrix projection, GameTime gameTime, SceneEnvironment environment,
            FrameBuffers frameBuffers, bool renderingToScreen) { }
        public void EndFrameRendering() { }
    }

    public class SceneEnvironment { }

    public class Scene { }

    public class LightingSystemManager
    {
        public LightingSystemManager(IServiceProvider services, ContentManager content) { }
        public void Unload() { }
    }

    public class LightingSystemPreferences { }

    public class SceneEnvironmentReader : ContentTypeReader<SceneEnvironment>
    {
        /// <summary>
        /// The content stream is never read here, so every load gives an empty SceneEnvironment,
        /// whereas SunBurn's own reader builds the environment from the values stored in the
        /// content file.
        /// </summary>
        protected override SceneEnvironment Read(ContentReader input, SceneEnvironment existingInstance) => new SceneEnvironment();
    }

    public class SceneReader : ContentTypeReader<Scene>
    {
        /// <summary>
        /// The stored light rig is not read either: an empty Scene comes back, so
        /// LightManager.Submit gets no lights, unlike SunBurn's reader, which fills the scene from
        /// the file.
        /// </summary>
        protected override Scene Read(ContentReader input, Scene existingInstance) => new Scene();
    }
}

namespace SynapseGaming.LightingSystem.Rendering
{
    using SynapseGaming.LightingSystem.Core;

    public class SceneObject
    {
        public SceneObject(Model model) { Model = model; }
        public Model Model { get; }
        public UpdateType UpdateType { get; set; }
        public Matrix World { get; set; }
        public ObjectVisibility Visibility { get; set; }
        public RenderableMeshCollection RenderableMeshes { get; } = new RenderableMeshCollection();
    }

    public class RenderableMeshCollection : List<RenderableMesh> { }

    public class RenderableMesh
    {
        public IndexBuffer IndexBuffer { get; set; }
        public VertexBuffer VertexBuffer { get; set; }
        public int VertexBase { get; set; }
        public int VertexCount { get; set; }
        public int ElementStart { get; set; }
        public int PrimitiveCount { get; set; }
    }

    public class FrameBuffers : IDisposable
    {
        /// <summary>
        /// The arguments are ignored and no render targets are made, so Dispose has nothing to
        /// free; SunBurn's FrameBuffers hold the buffers its renderer draws into.
        /// </summary>
        public FrameBuffers(GraphicsDeviceManager graphics, DetailPreference precision, DetailPreference antialias) { }
        public void Dispose() { }
    }

    public class Avatar
    {
        public Avatar(AvatarRenderer renderer, AvatarDescription description) { }
        public ObjectVisibility Visibility { get; set; }
    }

    // SunBurn's splash: a blank screen until its time is up.
    public class SplashScreenGameComponent : DrawableGameComponent
    {
        static readonly TimeSpan splashTime = TimeSpan.FromSeconds(3);

        public SplashScreenGameComponent(Game game, GraphicsDeviceManager graphics) : base(game) { }

        public static bool DisplayComplete { get; private set; }

        public override void Update(GameTime gameTime)
        {
            if (gameTime.TotalGameTime >= splashTime)
                DisplayComplete = true;
        }

        public override void Draw(GameTime gameTime)
        {
            if (!DisplayComplete)
                GraphicsDevice.Clear(Color.Black);
        }
    }
}

namespace SynapseGaming.LightingSystem.Effects.Forward
{
    public class LightingEffect : Effect
    {
        public LightingEffect(Effect cloneSource) : base(cloneSource) { }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
    }
}

namespace SynapseGaming.LightingSystem.Editor
{
    public class LightingSystemEditor { }
    public class SgUtils { }
}

namespace SynapseGaming.LightingSystem.Effects { }
namespace SynapseGaming.LightingSystem.Effects.Techniques { }
namespace SynapseGaming.LightingSystem.Effects.Scene { }
namespace SynapseGaming.LightingSystem.Effects.Renderers { }
namespace SynapseGaming.LightingSystem.Effects.Deferred { }
namespace SynapseGaming.LightingSystem.Lights { }
namespace SynapseGaming.LightingSystem.Lights.Volume { }
namespace SynapseGaming.LightingSystem.Editing { }
namespace SynapseGaming.LightingSystem.Shadows { }
namespace SynapseGaming.LightingSystem.Physics { }
namespace SynapseGaming.LightingSystem.Visibility { }
namespace SynapseGaming.LightingSystem.Utilities { }
namespace SynapseGaming.LightingSystem.Samples { }
namespace SynapseGaming.LightingSystem.Modeling { }
namespace SynapseGaming.LightingSystem.Handlers { }
namespace SynapseGaming.LightingSystem.Cameras { }
namespace SynapseGaming.LightingSystem.Input { }
