using Microsoft.Xna.Framework;

namespace CanyonViaduct
{
    // The zombie's AI states; a new zombie starts at None and is placed on a base from there.
    public enum EnemyState { None, Walk, Attack, Jump, Dead, Hide }

    // The bases zombies start from: the ground, the bridges, the side bridges and the towers.
    public enum EnemyBaseLocation
    {
        /// <summary>
        /// Order matters to anything that stores or compares these as numbers; Ground is 0.
        /// </summary>
        Ground, UpBridge, DownBridge, UpSideBridge1, UpSideBridge2, UpSideBridge3,
        DownSideBridge1, DownSideBridge2, DownSideBridge3, UpTower, DownTower
    }

    // Which way a zombie jumps from a tower.
    public enum Direction { None, Left, Right }

    // A pillar stands until a zombie knocks it down.
    public enum PillarState { Standing, Fell }

    // Where on a slab the civilian a zombie walks to stands.
    public enum AvatarPlaceOnSlab { Center, Side1, Side2 }

    // A zombie's walking target.
    public class Target
    {
        /// <summary>
        /// World position the zombie walks toward; set together with avatarPlace, so both describe
        /// the same civilian.
        /// </summary>
        public Vector3 targetPos;
        /// <summary>
        /// Which of the three slab spots holds the civilian at targetPos.
        /// </summary>
        public AvatarPlaceOnSlab avatarPlace;
    }
}
