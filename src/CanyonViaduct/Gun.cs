/*
 * Declares the game's data types. SunburnObject pairs a GameObject body with a SceneObject and
 * copies the body's rotation, scale and position into the scene object's World matrix. UpdateWorld
 * is the only method with behavior; Bullet, Gun and Gun's subclasses only add fields, and the
 * remaining types hold values passed to their constructors. The caller must assign body and
 * sceneObject before calling UpdateWorld.
 */
using System.Collections.Generic;
using YEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Core;
using DPSF;
using DPSF.ParticleSystems;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
namespace CanyonViaduct
{
    public class SunburnObject
    {
        public GameObject body;
        public SceneObject sceneObject;
        public Matrix World;
        public bool inverseWorld;
        /// <summary>
        /// XNA matrices multiply row vectors, so the leftmost factor applies first: the model is
        /// rotated, then scaled, then moved to body.Position. Because scale follows rotation, a
        /// non-uniform scale stretches along the world axes rather than the model's own axes.
        /// </summary>
        public virtual void UpdateWorld()
        {
            // The flag only picks the Euler order, Z then X then Y versus Y then X then Z. The
            // same angles give different orientations under the two orders whenever more than one
            // angle is non-zero.
            if (inverseWorld)
            {
                sceneObject.World = Matrix.CreateRotationZ(body.EulerRotation.Z) * Matrix.CreateRotationX(body.EulerRotation.X) * Matrix.CreateRotationY(body.EulerRotation.Y) * Matrix.CreateScale(body.Scale) * Matrix.CreateTranslation(body.Position);
            }
            else
                sceneObject.World = Matrix.CreateRotationY(body.EulerRotation.Y) * Matrix.CreateRotationX(body.EulerRotation.X) * Matrix.CreateRotationZ(body.EulerRotation.Z) * Matrix.CreateScale(body.Scale) * Matrix.CreateTranslation(body.Position);
        }
    }

    public class Bullet : SunburnObject
    {
        public Vector3 startPos;
        public Vector3 endPos;
        public Ray bulletRay;
        public bool isActive;
    }

    public class Gun : SunburnObject
    {
        /// <summary>
        /// Both this and noOfRoundsPerBox start at 5, so a new gun begins with its current box
        /// full.
        /// </summary>
        public int noOfBulletsLeftInBox = 5;
        public int noOfRoundsPerBox = 5;
        public int noOfAmmunoBox = 10;
        public int noOfMissiles = 5;
        public int noOfslabs;
        public int totalNoOfMissiles;
        public float health = 100;
        public int noOfShields;
        public int totalNoOfShileds;
        public int totalShieldBullets = 5;
        public int amunoWithPlayer;
        /// <summary>
        /// Each instance gets its own empty lists, so bullets are never shared between guns.
        /// </summary>
        public List<Bullet> lstbullet = new List<Bullet>();
        public List<Bullet> lstShieldBullets = new List<Bullet>();

        public SunburnObject Aim;

        public Texture2D texture;
        public Texture2D armTexture;
        public Texture2D tabTexture;
        public Texture2D armtab;
        public Texture2D currentGunTex;
        public Texture2D ammunoTex;
        public Texture2D ScopeTexture;
        public Texture2D ShopbakTexture;

        public CheckTime timer = new CheckTime();

        public bool isSelected;
        public bool IsBought;
        public string WeaponName;
        public string Info;
        public string soundName;
        public float HighestZoomRange = 20;
        public float LowestZoomRange = 40;

        public int AmmunoPrice;
        public int GunPrice;
        public int totalbullets;
        public int totalslabs;
        public Vector2 pos;
        public Vector2 ShopPosBak;
        public bool isAutomatic;
        public bool isfired;
        public float fireInterVal;
        public float bulletSpeed;

        public List<BrokenSlab> lstBrokenSlab = new List<BrokenSlab>();


        public string Name;
        public int GunIndex;
        public bool isZoomed;



    }

    /// <summary>
    /// Slab and its sibling types derive from Gun, so each one also carries every gun field, its
    /// lists and a freshly created timer.
    /// </summary>
    public class Slab : Gun
    {
        public float SlabHealth=100;
        public Vector3 SlabPos;
        public SunburnObject glassObj;
        public CheckTime bridgeCollapseTime = new CheckTime();
        public bool isUnderCollapse;
        public bool collapseSlab;
        public int counterForFalling;
        public bool slideSlab;
    }
    public class Pillar : Gun
    {
        public Vector3 PillarPos;
        public bool movePillar;
        public PillarState pillarState;
    }
    public class SmallBridge : Gun
    {
        public Vector3 SmallBridgePos;
    }
    public class Tower : Gun
    {
        public Vector3 TowerPos;
        public bool moveTower;
        public Direction jumpDirection;
        /// <summary>
        /// This field is separate from the inherited IsBought, which differs only in case; setting
        /// one leaves the other unchanged.
        /// </summary>
        public bool isBought;
    }
    public class Shiled : Gun
    {
        public Vector3 ShieldPos;
        public float ShieldHealth = 100;
        public Vector3 isPlaced;
        /// <summary>
        /// This field hides the inherited Gun.timer. It starts null, while the base timer is
        /// created with the object, so code that reaches it through a Gun reference uses the other
        /// timer.
        /// </summary>
        public CheckTime timer;
    }
    public class BrokenSlab : SunburnObject
    {
        /// <summary>
        /// Starts null until it is assigned.
        /// </summary>
        public CheckTime timer;
    }

    public class ShoppingScreenNode
    {
        public Texture2D texture;
        public Vector2 position;
        public bool isSelected;
        public ShoppingScreenNode(Texture2D tex, Vector2 pos, bool selected)
        {
            texture = tex;
            position = pos;
            isSelected = selected;
        }
    }
    public class TargetPositions
    {
        public Vector3 center;
        public Vector3 wall1;
        public Vector3 wall2;
    }
    public class BoundingBoxParameters
    {
        public Vector3 position;
        public Vector3 sizeOfBB;

        public BoundingBoxParameters(Vector3 pos, Vector3 size)
        {
            position = pos;
            sizeOfBB = size;
        }
    }

}
