// Stand-in for YEngine (see Engine.cs): game objects, the camera, the sky box, fonts and the frame-rate counter.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SgMotion;
using SynapseGaming.LightingSystem.Rendering;

namespace YEngine
{
    public enum BoundingBoxTypes { AABB, BoundingBox }

    // A placed model. Its bounding box is axis aligned, for both box types: BoundingBoxSize centred on the
    // position once it is set, else the model's bounds, scaled and moved to the position.
    public class GameObject
    {
        Vector3? boundingBoxSize;
        readonly BoundingSphere modelBounds;

        public GameObject(ref Model model, Vector3 position, BoundingBoxTypes boundingBoxType)
        {
            Model = model;
            Position = position;
            if (model != null)
                foreach (ModelMesh mesh in model.Meshes)
                    modelBounds = BoundingSphere.CreateMerged(modelBounds, mesh.BoundingSphere);
        }

        public Model Model { get; }
        public Vector3 Position { get; set; }
        public Vector3 Scale { get; set; } = Vector3.One;
        public Vector3 EulerRotation { get; set; }
        public bool IsDisposable { get; set; }
        public Vector3 BoundingBoxSize { set => boundingBoxSize = value; }

        public BoundingBox BoundingBox
        {
            get
            {
                if (boundingBoxSize.HasValue)
                    return new BoundingBox(Position - boundingBoxSize.Value / 2, Position + boundingBoxSize.Value / 2);
                Vector3 radius = new Vector3(modelBounds.Radius);
                return new BoundingBox(Position + (modelBounds.Center - radius) * Scale, Position + (modelBounds.Center + radius) * Scale);
            }
        }

        // The limits the object is meant to move within; not enforced, as the game places objects outside them.
        public void SetBoundaryPoints(Vector3 min, Vector3 max) { }
    }

    // An animated (skinned) object, drawn through its SunBurn scene object.
    public class AnimationGO
    {
        public Vector3 position;
        public Vector3 scale = Vector3.One;
        public AnimationController animationController = new AnimationController();
        readonly SceneObject sceneObject = new SceneObject(null);
        Vector3 boundingBoxSize;

        public AnimationGO(SkinnedModel model) { }

        public Vector3 Rotation { get; set; }
        public Vector3 BoundingBoxSize { set => boundingBoxSize = value; }
        public BoundingBox BoundingBox => new BoundingBox(position - boundingBoxSize / 2, position + boundingBoxSize / 2);

        // its World is kept by the game (Enemy.UpDateWorld)
        public SceneObject AnimationSceneObject => sceneObject;

        public void PlayAnimation(string clipName, TimeSpan blendTime = default(TimeSpan)) =>
            animationController.StartClip(new AnimationClip(clipName));
    }

    public class Camera
    {
        public Camera(Vector3 position, Vector3 lookAt)
        {
            Position = position;
            LookAt = lookAt;
        }

        public Vector3 Position { get; set; }
        public Vector3 LookAt { get; set; }
        // the vertical field of view, in degrees
        public float FOV { get; set; } = 50;

        public Matrix ViewMatrix => Matrix.CreateLookAt(Position, LookAt, Vector3.Up);

        public Matrix ProjectionMatrix => Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(FOV),
            Engine.GraphicsDevice.Viewport.AspectRatio, 1f, 20000f);
    }

    // Plain: the sky is not drawn.
    public class SkyBox
    {
        public SkyBox(Model model, Effect effect, TextureCube cubeMap, Vector3 position, GameScreen screen) { }
        public int Size { get; set; }
        public bool IsDisposable { get; set; }
        public void Draw() { }
    }

    public class FontManager
    {
        readonly Dictionary<string, SpriteFont> fonts = new Dictionary<string, SpriteFont>();

        public FontManager(ref SpriteFont defaultFont)
        {
            DefaultFont = defaultFont;
        }

        public SpriteFont DefaultFont { get; }

        public void Add(string name, ref SpriteFont font) => fonts[name] = font;

        public SpriteFont this[string name] => fonts.TryGetValue(name, out SpriteFont font) ? font : DefaultFont;
    }

    // Draws the frames drawn in the last second, in the top left corner, inside the game's sprite batch.
    public class FrameRateCounter
    {
        int frames, frameRate;
        TimeSpan elapsed;
        DateTime last = DateTime.Now;

        public bool IsDisposable { get; set; }

        public void Draw()
        {
            DateTime now = DateTime.Now;
            elapsed += now - last;
            last = now;
            frames++;
            if (elapsed >= TimeSpan.FromSeconds(1))
            {
                frameRate = frames;
                frames = 0;
                elapsed -= TimeSpan.FromSeconds(1);
            }
            Engine.SpriteBatch.DrawString(Engine.Services.GetService<FontManager>()["FPSFont"], "FPS: " + frameRate,
                new Vector2(Engine.SafeArea.Left, Engine.SafeArea.Top), Color.Gray);
        }
    }
}
