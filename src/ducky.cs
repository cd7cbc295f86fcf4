/*
 * Runs one wandering duck. The constructor takes a shared model and sound bank, init places the
 * duck at random outside a central band, and update steers, moves and tests it each frame against
 * the player's Character. A duck dies when its body sphere touches the player's. When a sight
 * sphere on its side of travel touches the player, it flees: it turns away, plays a sound and
 * moves at four times its speed. draw skips ducks that are dead or outside the camera frustum, and
 * init must run before update.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace duckinator
{
    class ducky
    {
        protected Model duck;
        public float getRotation() { return rotationY; }
        public float getSpeed() { return speed; }
        protected Matrix[] absoluteBoneTransforms;
        protected Vector3 forward;
        protected Vector3 up;
        protected Vector3 position;
        protected float scale;
        protected float rotationY;
        protected float collisionRotation;

        protected float speed;

        protected Matrix bodyRotation;
        private Matrix world;

        private Random random;
        private TimeSpan fleeTimer;
        private TimeSpan timer;

        private bool flee;
        private bool prevFlee;
        private int fleeTime;

        // sounds
        Cue duck2;
        SoundBank sb;

        //bounding spheres
        BoundingSphere body;
        BoundingSphere sight;

        protected bool alive = true;
        public bool onScreen = true;

        public ducky(Microsoft.Xna.Framework.Content.ContentManager Content, Model duckFace, SoundBank soundBank)
	    {
            duck = duckFace;
            absoluteBoneTransforms = new Matrix[duck.Bones.Count];
            duck.CopyBoneTransformsTo(absoluteBoneTransforms);
            body.Center = position;
            body.Radius = 2.0f;

            // forward is still zero here, so the sight sphere starts at the origin until update
            // moves it.
            sight.Center = this.forward * 1.0f;
            sight.Radius = 5.0f;

            fleeTimer = TimeSpan.Zero;

            flee = false;
            prevFlee = false;

            // sounds
            this.sb = soundBank;
            duck2 = sb.GetCue("duck_2");
	    }

        ~ducky()
        {

        }

        //Initializes duck state
        public void init()
        {
            random = new Random();

            Random rand2 = new Random();
            // Each component is from -10 to 9.9 in steps of 0.1 (for example -57 / 10f = -5.7).
            // A zero direction has no facing, so it is drawn again.
            do
            {
                forward = new Vector3(rand2.Next(-100, 100) / 10f, 0, rand2.Next(-100, 100) / 10f);
            } while (forward == Vector3.Zero);
            up = Vector3.Up;
            // start away from the center
            do
            {
                // A position is kept only when both |X| and |Z| are at least 20: (35, 0, -12) is
                // drawn again, while (-20, 0, 64) is kept. The components run from -100 to 99.
                position = new Vector3(random.Next(-100, 100), 0, random.Next(-100, 100));
            } while ((position.X < 20 && position.X > -20) || (position.Z < 20 && position.Z > -20));

            scale = .5f;
            rotationY = (float)random.NextDouble() * 360;
            collisionRotation = (float)random.NextDouble() * 360;
            speed = random.Next(4, 10);
            alive = true;

            // Starting at 3 seconds shifts the phase of the wobble computed in update.
            timer = new TimeSpan(0, 0, 3);

            world = Matrix.CreateScale(scale)
                * Matrix.CreateWorld(position, forward, up);
        }

        //Updates state of the duck including positioning and collisions
        public void update(GameTime time, Character dave, BoundingFrustum screenBox)
        {
            if (alive)
            {
                // check if on Screen
                if (screenBox.Contains(body) == ContainmentType.Contains || screenBox.Intersects(body))
                {
                    onScreen = true;
                }
                else
                {
                    onScreen = false;
                }

                // world carries the .5 scale, so its Forward has length .5 and needs normalising.
                // It also carries last frame's extra Y rotation, so collisionRotation can be
                // cleared: that turn is already folded into forward. The wobble angle is folded in
                // the same way each frame, so the path meanders.
                forward = world.Forward;
                forward.Normalize();
                collisionRotation = 0;

                // random.Next(1, 2) returns only 1, so a flee ends once the Seconds part reaches
                // 2. Dividing by 4 undoes the boost, for example 6 to 24 and back to 6.
                if (flee && fleeTimer.Seconds > fleeTime)
                {
                    flee = false;
                    fleeTimer = TimeSpan.Zero;
                    speed = speed / 4;
                }
                if (flee)
                {
                    fleeTimer += time.ElapsedGameTime;
                }

                // world.Forward has length .5, so the centre sits 4.5 units opposite it, on the
                // side the duck moves toward.
                sight.Center = this.position - world.Forward * 9;
                sight.Radius = 7.0f;
                // world.Translation is the position from the previous update, so the body sphere
                // lags one frame.
                body.Center = world.Translation;
                BoundingSphere daveSphere = dave.getSpheres();
                BoundingSphere worldBoundary = dave.getWorldSphere();

                // Contact with the player's radius-5 sphere kills the duck, and the cue is stopped
                // so its sound ends with it.
                if (body.Contains(daveSphere) == ContainmentType.Contains || body.Contains(daveSphere) == ContainmentType.Intersects)
                {
                    alive = false;
                    if (duck2.IsPlaying)
                    {
                        duck2.Stop(AudioStopOptions.Immediate);
                    }
                }
                else if (sight.Contains(daveSphere) == ContainmentType.Contains || sight.Contains(daveSphere) == ContainmentType.Intersects)
                {
                    if (!flee)
                    {
                        // A turn of -45 to 44 degrees plus the reversed forward sends the duck
                        // away; the flee flag keeps this from repeating while the flee lasts.
                        collisionRotation += (random.Next(90) - 45);
                        flee = true;
                        fleeTimer = TimeSpan.Zero;
                        fleeTime = random.Next(1, 2);
                        speed = speed * 4;
                        forward = -forward;
                        // A Cue that has stopped cannot play again, so a fresh one is fetched from
                        // the sound bank first.
                        if (duck2.IsStopped)
                        {
                            duck2 = sb.GetCue("duck_2");
                            duck2.Play();
                        }
                        else if (!duck2.IsStopping)
                        {
                            duck2.Play();
                        }
                    }
                }

                // Touching the radius-150 boundary surface reverses the heading and adds a turn of
                // -30 to 29 degrees.
                if (worldBoundary.Contains(body) == ContainmentType.Intersects)
                {
                    forward = -forward;
                    collisionRotation += random.Next(60) - 30;
                }

                worldBoundary.Contains(body);
                timer += time.ElapsedGameTime;
                // Wobbles up to 2 degrees either way, with a period of about 628 ms.
                rotationY = (2 * (float)Math.Sin(timer.TotalMilliseconds * .01f));
                bodyRotation = Matrix.CreateRotationY(MathHelper.ToRadians(rotationY));
               
                forward.Normalize();
                // speed is in units per second, and the duck moves opposite forward.
                position -= forward * speed * (time.ElapsedGameTime.Milliseconds / 1000.0f);

                // The extra Y rotation turns the model about its own origin before it is placed,
                // and it is also what turns the heading that is read back in the next update.
                world = Matrix.CreateScale(scale)
                    * Matrix.CreateRotationY(MathHelper.ToRadians(collisionRotation + rotationY))
                    * Matrix.CreateWorld(position, forward, up);
            }
        }

        //Renders the duck on screen
        public void draw(
            Matrix cameraView,
            Matrix cameraProj)
        {
            if (alive && onScreen)
            {
                foreach (ModelMesh mesh in duck.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        BasicEffect be = (BasicEffect)effect;
                        be.World = absoluteBoneTransforms[mesh.ParentBone.Index]
                            * world;
                        be.Alpha = 1.0f;
                        be.SpecularPower = 100.0f;
                        be.PreferPerPixelLighting = true;
                        be.View = cameraView;
                        be.Projection = cameraProj;
                        be.EnableDefaultLighting();
                    }
                    mesh.Draw();
                }
                
            }
        }

        public BoundingSphere getSphere()
        {
            return this.body;
        }

        public bool getAlive()
        {
            return this.alive;
        }

        public Vector3 getPosition()
        {
            return this.position;
        }

        public Matrix getWorld()
        {
            return this.world;
        }

        public void resetPos()
        {
            this.forward = new Vector3(random.Next(-100, 100) / 100, 0, random.Next(-100, 100) / 100);
            // Unlike init, this position may fall inside the central band; speed becomes any value
            // from 0 up to just under 10.
            this.position = new Vector3(random.Next(-50, 50), 0, random.Next(-50, 50));
            this.rotationY = (float)random.NextDouble() * 360;
            this.speed = (float)random.NextDouble() * 10;
        }
    }
}
