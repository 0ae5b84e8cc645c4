// Stand-in for DPSF (Dynamic Particle System Framework) and its demo particle systems, which no registry serves.
// Plain: it keeps the emitter and the values the game sets and reads, and draws no particles.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DPSF
{
    public class Position3D
    {
        public Vector3 Position { get; set; }
    }

    public class ParticleEmitter
    {
        public int BurstParticles { get; set; }
        public bool EmitParticlesAutomatically { get; set; }
        public Position3D PositionData { get; } = new Position3D();
    }

    public abstract class DPSFParticleSystem
    {
        protected DPSFParticleSystem(Game game) { }

        public Matrix World { get; set; } = Matrix.Identity;
        public ParticleEmitter Emitter { get; } = new ParticleEmitter();

        public void AutoInitialize(GraphicsDevice graphicsDevice, ContentManager contentManager, SpriteBatch spriteBatch) { }

        public void SetWorldViewProjectionMatrices(Matrix world, Matrix view, Matrix projection) => World = world;

        public void Update(float elapsedSeconds) { }

        public void Draw() { }
    }
}

namespace DPSF.ParticleSystems
{
    public class ExplosionParticleSystem : DPSFParticleSystem
    {
        public ExplosionParticleSystem(Game game) : base(game) { }
        public Color ExplosionColor { get; set; }
        public int ExplosionParticleSize { get; set; }
        public float ExplodeInterval { get; private set; }
        public void SetupToAutoExplodeEveryInterval(float interval) => ExplodeInterval = interval;
    }

    public class ExplosionFlashParticleSystem : DPSFParticleSystem
    {
        public ExplosionFlashParticleSystem(Game game) : base(game) { }
        public Vector3 CameraPosition { get; set; }
    }
}

namespace CanyonViaduct
{
    // The game's copy of DPSF's gas-fall demo system: the smoke of collapsing slabs.
    public class GasFallParticleSystem : DPSF.DPSFParticleSystem
    {
        public GasFallParticleSystem(Game game) : base(game) { }
        public Vector3 CameraPosition { get; set; }
    }
}
