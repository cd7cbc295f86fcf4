/*
 * Drives the player's duck. The constructor loads the model and sets up a radius-5 body sphere and
 * a radius-150 world sphere at the origin, and init resets the motion state. Each frame, update
 * moves the duck from keyboard and game pad input, and draw renders the model with the world
 * matrix that update built. init must run before the first update, since update relies on the
 * point matrix and the start time that init sets. Other objects read the position and both spheres
 * through the getters.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace duckinator
{
    class Character
    {
        protected Model character;
        /// <summary>
        /// Each bone's transform relative to the model root, indexed by bone index and combined
        /// with world when drawing.
        /// </summary>
        protected Matrix[] absoluteBoneTransforms;

        KeyboardState oldkb;

        protected Vector3 forward;
        protected Vector3 up;
        protected Vector3 right;

        protected Vector3 velocity;
        protected Matrix acceleration;
        protected Vector3 position;
        protected float scale;
        protected float rotationY;
        protected float speed;
        protected float timer;
        protected bool alive;
        
        protected Matrix bodyRotation;

        /// <summary>
        /// Holds the heading: the scale times a rotation about the origin, turned by input. Only
        /// its Forward row is used for movement, and that row has length scale.
        /// </summary>
        protected Matrix point;

        private Matrix world;
        private Random random;

        private BoundingSphere body;
        private BoundingSphere worldSphere;

        /// <summary>
        /// Game time since init; all input is ignored until it passes 3 seconds.
        /// </summary>
        private TimeSpan beginningTime;

        public Character(ContentManager Content, Game game)
	    {
            this.character = Content.Load<Model>("Game/Duck/ducky3");
            absoluteBoneTransforms = new Matrix[character.Bones.Count];
            character.CopyBoneTransformsTo(absoluteBoneTransforms);
            // position is still zero here; update recentres the sphere each frame.
            body.Center = position;
            body.Radius = 5.0f;
            worldSphere = new BoundingSphere(Vector3.Zero, 150);
            oldkb = Keyboard.GetState();

	    }

        ~Character()
        {

        }

        //Initializes the state of the character
        public void init()
        {
            this.random = new Random();
            this.forward = Vector3.Forward;
            this.up = Vector3.Up;
            this.right = Vector3.Right;
            this.position = new Vector3(0);
            this.velocity = Vector3.Zero;
            this.acceleration = Matrix.Identity;
            this.scale = .7f;
            this.rotationY = 0f;
            this.speed = 0;
            this.alive = true;
            this.timer = 0;
            // The translation stays zero, so the rotations later multiplied onto point turn it
            // about the origin and keep its rows at length scale.
            this.point = Matrix.CreateScale(this.scale) * Matrix.CreateWorld(position, forward, up);

            this.beginningTime = TimeSpan.Zero;
        }

        //Updates the state of the character
        public void update(GameTime time)
        {
            beginningTime = beginningTime + time.ElapsedGameTime;
            if (alive)
            {
                body.Center = this.position;

                // world boundary
                if (worldSphere.Contains(body) == ContainmentType.Intersects)
                {
                    Vector3 direction = -position;
                    direction.Normalize();
                    // The reflected forward only steers the push below, because forward is read
                    // from point again further on; the flipped speed is what sends the duck back
                    // in later frames.
                    forward = Vector3.Reflect(forward, direction);
                    speed = -speed;
                    position += forward * speed * (time.ElapsedGameTime.Milliseconds / 1000.0f) * 2;
                }

                // Milliseconds is only the millisecond part of the elapsed span, which equals the
                // whole frame while frames last under a second.
                timer += time.ElapsedGameTime.Milliseconds;
                // Swings up to 10 degrees either way, with a period of about 628 ms (2π / 0.01).
                rotationY = (10 * (float)Math.Sin(timer * .01f));
                bodyRotation = Matrix.CreateRotationY(MathHelper.ToRadians(rotationY));

                forward = this.point.Forward;
                // point.Forward has length scale, so the 1 / scale factor cancels it. At speed 12
                // and a 16 ms frame the duck moves 12 × 2.5 × 0.016 = 0.48 units, opposite
                // point.Forward.
                position -= forward * speed * 2.5f * (1 / scale) * (time.ElapsedGameTime.Milliseconds / 1000.0f);
                handleButtons(time);
                
                world = Matrix.CreateScale(scale)
                    * Matrix.CreateWorld(position, forward, up);
            }
        }


        //Updates user input and sets new values to the character
        private void handleButtons(GameTime time)
        {
            KeyboardState key = Keyboard.GetState();

            // GamePad
            for (int i = 0; i < 4; i++)
            {
                GamePadThumbSticks thumbsticks = GamePad.GetState((PlayerIndex)i).ThumbSticks;
                Vector2 gamePad = thumbsticks.Left;
                Vector2 gamePad2 = GamePad.GetState((PlayerIndex)i).ThumbSticks.Right;

                //character control
                if (beginningTime.TotalSeconds > 3)
                {
                    if (gamePad.Y != 0)
                    {
                        // The bounds are checked before adding, so a push of up to .5 can leave
                        // speed slightly beyond -7.5 or 12.
                        if (speed > -7.5 && speed < 12)
                            speed = speed + gamePad.Y / 2;
                    }
                    else if (speed < 0)
                    {

                        speed += .1f;
                    }
                    else if (speed > 0)
                        speed -= .1f;

                    if (gamePad2.X != 0)
                    {
                        // A full right-stick deflection of 1 turns the heading by -5 degrees per
                        // frame for each pad.
                        point = point * Matrix.CreateRotationY(MathHelper.ToRadians(gamePad2.X * -5));
                    }

                }
            }

            if (beginningTime.TotalSeconds > 3)
            {
                if (key.IsKeyDown(Keys.Up) || key.IsKeyDown(Keys.W))
                {
                    // Keyboard changes are added on top of the game pad changes from the same
                    // frame; from 11.9, one step reaches 12.7.
                    if (speed < 12)
                        speed += .8f;
                }
                else if (key.IsKeyDown(Keys.Down) || key.IsKeyDown(Keys.S))
                {
                    if (speed > -7.5)
                        speed -= .5f;
                }

                // Turns are 5 degrees per update, whatever the frame time.
                if (key.IsKeyDown(Keys.Left) || key.IsKeyDown(Keys.A))
                {
                    point = point * Matrix.CreateRotationY(MathHelper.ToRadians(5));
                }
                else if (key.IsKeyDown(Keys.Right) || key.IsKeyDown(Keys.D))
                {
                    point = point * Matrix.CreateRotationY(MathHelper.ToRadians(-5));
                }
            }
            oldkb = key;
        }

        //Renders the character on screen
        public void draw(
            Matrix cameraView,
            Matrix cameraProj)
        {
            if (alive)
            {
                foreach (ModelMesh mesh in this.character.Meshes)
                {
                    foreach (Effect effect in mesh.Effects)
                    {
                        BasicEffect be = (BasicEffect)effect;
                        // Every effect must be a BasicEffect or the cast throws. The bone
                        // transform places the mesh within the model before world places the model
                        // in the scene.
                        be.World = absoluteBoneTransforms[mesh.ParentBone.Index]
                            * world;
                        be.View = cameraView;
                        be.Projection = cameraProj;
                        be.Alpha = 1.0f;
                        be.PreferPerPixelLighting = true;
                        be.EnableDefaultLighting();
                    }
                    mesh.Draw();
                }
            }
        }

        public Vector3 getPos()
        {
            return this.position;
        }

        public BoundingSphere getSpheres()
        {
            return this.body;
        }

        public BoundingSphere getWorldSphere()
        {
            return this.worldSphere;
        }
    }
}
