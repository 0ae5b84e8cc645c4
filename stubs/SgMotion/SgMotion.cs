// Stand-in for SgMotion (Synapse Gaming's skinned animation library), which no registry serves. Plain: the
// skinned model is a placeholder and nothing is skinned, but a controller reports the clip it was last told to play.
using Microsoft.Xna.Framework.Content;

namespace SgMotion
{
    public class SkinnedModel { }

    public class AnimationClip
    {
        public AnimationClip(string name) { Name = name; }
        public string Name { get; }
    }

    public class AnimationController
    {
        public AnimationClip AnimationClip { get; private set; } = new AnimationClip("");

        public void StartClip(AnimationClip clip) => AnimationClip = clip;
    }

    public class SkinnedModelReader : ContentTypeReader<SkinnedModel>
    {
        /// <summary>
        /// Reads nothing from input, unlike SgMotion's reader.
        /// </summary>
        protected override SkinnedModel Read(ContentReader input, SkinnedModel existingInstance) => new SkinnedModel();
    }
}
