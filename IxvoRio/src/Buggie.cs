/*
 * Drives one player's buggy: a JigLibX box body with four wheels and a light marker, all of which
 * the constructor creates and registers as game components. Each Update reads either the gamepad
 * or the keyboard for the buggy's player. While the collision skin touches something, it turns the
 * body about Y and redirects its velocity. It also turns trigger or key input into a force, which
 * SetAcceleration adds to the body velocity together with a fixed gravity. LoadTextures has to run
 * before Draw, because the shader path looks up meshes in the tables LoadTextures fills.
 * activateMilkaShader starts a timed boost that raises thrust and changes Draw's lighting colours
 * until Update ends it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using JigLibX.Geometry;
using JigLibX.Math;
using JigLibX.Physics;
using JigLibX.Collision;

namespace IxvoRio
{
    public class Buggie : PhysicObject
    {
        // initialize all Attributes
        GameProperties.INPUTDEVICE inputDevice;
        PlayerIndex player;
        public PlayerIndex Player { get { return player; } }
        Game game;
        Shader shader;
        /// <summary>
        /// Tables read from the model Tag in LoadTextures. TextureData and NormaltextureData map
        /// keys to texture asset names, and TextureID maps the same keys to the name each loaded
        /// texture is given.
        /// </summary>
        Dictionary<string, object> tagData;
        Dictionary<string, string> normaltextureData;
        Dictionary<string, string> textureData;
        Dictionary<string, string> textureID;
        /// <summary>
        /// Key collections of the three tables; keyData is also what Draw tests mesh names against,
        /// so it stays null until LoadTextures has found a Tag.
        /// </summary>
        ICollection<string> normalkeyData;
        ICollection<string> keyData;
        ICollection<string> keyID;
        /// <summary>
        /// Textures in TextureData key order. Draw reuses the index of a match in textures to pick
        /// from normaltextures, so both lists have to line up entry for entry.
        /// </summary>
        private List<Texture> textures = new List<Texture>();
        private List<Texture> normaltextures = new List<Texture>();
        /// <summary>
        /// Boost flag set by activateMilkaShader and cleared by Update once
        /// TETRAPAK_ACTIVATION_IN_SECONDS whole seconds of real time have passed; the start is
        /// stored as truncated seconds.
        /// </summary>
        private bool milkaShaderActive = false;
        private int milkaShaderStartTime;
        public bool MilkaShaderActive { get { return milkaShaderActive; } }
        BuggieLight light;
        public BuggieLight Light { get { return light; } }
        public float movementDuringEllapsedTime;
        private List<Reifen> reifen;
        /// <summary>
        /// Thrust force kept across updates. SetAcceleration halves it on each call via mueh, so a
        /// force that is not renewed fades out: 400 becomes 200, 100, then 50 over three calls.
        /// </summary>
        Vector3 force;
        Vector3 acceleration;
        float thrustAmount;
        /// <summary>
        /// rotation update
        /// </summary>
        Vector2 rotationAmount;
        /// <summary>
        /// X is the steering input in -1..1, taken from the left thumbstick or set to -1 or 1 by A
        /// and D.
        /// </summary>
        public Vector2 RotationAmount { get { return rotationAmount; } }
        /// <summary>
        /// Steer is 0 when not steering and 1 when steering while the velocity does not point
        /// against Right. It is 2 on the gamepad path when steering while the velocity has a
        /// negative component along Right; the keyboard path only sets 0 and 1.
        /// </summary>
        int steer;
        public int Steer { get { return steer; } }
        /// <summary>
        /// side length
        /// </summary>
        Vector3 sideLengths;
        Vector3 oldPosition;
        /// <summary>
        /// Previous gamepad state, used so Back reacts only on the update where it goes down.
        /// </summary>
        GamePadState oldGamePadState;
        KeyboardState oldKeyboardState;
        /// <summary>
        /// Factor applied to force on every SetAcceleration call.
        /// </summary>
        private float mueh = 0.5f;
        Vector3 gravitation;

        public Body Body { get { return this.body; } }


        // initialize buggie
        /// <summary>
        /// Creates a new instance of Buggie.
        /// </summary>
        /// 
        /// <param name="_game">game</param>
        /// <param name="model">model model of buggie</param>
        /// <param name="orientation">orientation orientation matrix under body orientation</param>
        /// <param name="_position">body position</param>
        public Buggie(Game _game, Model model, Model _wheel, Model _light, GameProperties.INPUTDEVICE _inputDevice, Matrix orientation,
            Vector3 _position, Shader _shader, PlayerIndex _playerIndex)
            : base(_game, model)
        {
            game = _game;
            inputDevice = _inputDevice;
            shader = _shader;
            oldPosition = _position;
            player = _playerIndex;


            ////////////////////////////////////////////////////////////////////////
            //
            // Physic
            //
            ////////////////////////////////////////////////////////////////////////

            body = new Body();
            // A box 10 wide, 2 high and 10 deep; putting its corner at -0.5 * sideLengths centres
            // it on the body's local origin.
            sideLengths = new Vector3(10.0f, 2.0f, 10.0f);
            collision = new CollisionSkin(body);
            collision.AddPrimitive(new Box(-0.5f * sideLengths, Matrix.Identity,
            sideLengths), 10,
            new MaterialProperties(0.5f, 0.5f, 0.5f));

            // SetMass returns the centre of mass. The start is lifted 4 units and the body is
            // placed at that point plus com, while the skin is shifted by -com. With an identity
            // orientation, this keeps the box centred on the lifted point while the body origin
            // sits at the mass centre.
            Vector3 com = SetMass(50.0f);
            _position = _position + new Vector3(0.0f, 4.0f, 0.0f);
            body.MoveTo(_position + com, orientation);
            collision.ApplyLocalTransform(new Transform(-com, Matrix.Identity));
            body.CollisionSkin = collision;

            ////////////////////////////////////////////////////////////////////////
            //
            // Reifen
            //
            ////////////////////////////////////////////////////////////////////////

            reifen = new List<Reifen>();
            // Player One gets the TEAMMB wheel positions and Player Two gets TEAMWK. Any other
            // player index leaves the list empty, so that buggy has no wheels. Each wheel gets its
            // index 0..3.
            if (player == PlayerIndex.One)
            {
                reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMMB[0], 0));
                reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMMB[1], 1));
                reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMMB[2], 2));
                reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMMB[3], 3));
            }
            else
            {
                if (player == PlayerIndex.Two)
                {
                    reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMWK[0], 0));
                    reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMWK[1], 1));
                    reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMWK[2], 2));
                    reifen.Add(new Reifen(_game, _wheel, _shader, this, GameProperties.Instance.REIFENPOSITIONEN_TEAMWK[3], 3));
                }
            }
            // add all wheels to comp
            foreach (Reifen re in reifen)
            {
                _game.Components.Add(re);
            }

            ////////////////////////////////////////////////////////////////////////
            //
            // light
            //
            ////////////////////////////////////////////////////////////////////////

            light = new BuggieLight(game, _light, this);
            game.Components.Add(light);
            body.EnableBody();
        }
        /// <summary>
        /// overwrite game apply effects
        /// </summary>
        /// <param name="effect">our basicseffect</param>
        public override void ApplyEffects(BasicEffect effect)
        {
        }

        /// <summary>
        /// Loads all necessary Textures for this object as long as it´s Tag is initialized.
        /// </summary>
        /// <param name="_content">Content Manager to load Textures</param>
        public override void LoadTextures(ContentManager _content)
        {
            // Wheels load their own textures first, whether or not this model has a Tag.
            foreach (Reifen re in reifen)
            {
                re.LoadTextures(_content);
            }
            // Without a Tag nothing is loaded, and the tables and key collections stay null.
            if (model.Tag != null)
            {
                tagData = model.Tag as Dictionary<string, object>;
                // The Tag has to hold all three keys; the as casts give null for a value of
                // another type.
                textureData = tagData["TextureData"] as Dictionary<string, string>;
                normaltextureData = tagData["NormaltextureData"] as Dictionary<string, string>;
                textureID = tagData["TextureID"] as Dictionary<string, string>;

                keyData = textureData.Keys;
                normalkeyData = normaltextureData.Keys;
                keyID = textureID.Keys;

                foreach (string key in keyData)
                {
                    Texture tex = _content.Load<Texture>(textureData[key]);
                    // Each texture is renamed to its TextureID entry, which is the name Draw later
                    // compares with textureID[mesh.Name].
                    tex.Name = textureID[key];
                    textures.Add(tex);
                }

                foreach (string key in normalkeyData)
                {
                    Texture tex = _content.Load<Texture>(normaltextureData[key]);
                    // Normal maps take the TextureID of the same key, so every key in
                    // NormaltextureData is also looked up in TextureID.
                    tex.Name = textureID[key];
                    normaltextures.Add(tex);
                }
            }

        }

        /// <summary>
        /// overwrite draw
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Absolute bone transforms are multiplied by the body's orientation and then its
            // translation, so every mesh follows the physics body.
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);
            Camera camera = ((Game)base.Game).Camera;
            foreach (ModelMesh mesh in model.Meshes)
            {
                // With fixed function active, each mesh uses its own BasicEffect with default
                // lighting; otherwise every mesh part is switched to the custom shader.
                if (GameProperties.Instance.FIXED_FUNCTION_ACTIVE)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.World = transforms[mesh.ParentBone.Index] * body.Orientation *
                                       Matrix.CreateTranslation(body.Position);
                        effect.View = camera.View;
                        effect.Projection = camera.Projection;
                        ApplyEffects(effect);
                        effect.EnableDefaultLighting();
                        effect.PreferPerPixelLighting = true;
                    }
                    mesh.Draw();
                }
                else
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        Matrix world = transforms[mesh.ParentBone.Index];
                        world *= body.Orientation;
                        world *= Matrix.CreateTranslation(body.Position);

                        // Camera, light and colour parameters are only set, and the mesh only
                        // drawn, on the screen render device. On other devices only the texture
                        // and technique are assigned to the parts.
                        if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN)
                        {
                            shader.world.SetValue(world);
                            shader.cameraView.SetValue(camera.View);
                            shader.projection.SetValue(camera.Projection);
                            shader.specularPower.SetValue(1f);
                            shader.specularIntensity.SetValue(1f);
                            shader.lightPosition.SetValue(((Game)(base.Game)).Sunlight.Position);

                            // During the boost, ambient and diffuse turn purple with an ambient
                            // alpha of 0.5. Otherwise a dim grey ambient and a bright grey diffuse
                            // are used, and specular is the same in both cases.
                            if (milkaShaderActive)
                            {
                                shader.ambientLightColor.SetValue(new Vector4(0.87f, 0.36f, 0.87f, 0.5f));
                                shader.diffuseLightColor.SetValue(new Vector4(0.64f, 0.19f, 0.64f, 1));
                                shader.specularLightColor.SetValue(new Vector4(0.07f, 0.07f, 0.01f, 1));
                            }
                            else
                            {
                                shader.ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1));
                                shader.diffuseLightColor.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1));
                                shader.specularLightColor.SetValue(new Vector4(0.07f, 0.07f, 0.01f, 1));
                            }
                        }

                        // Meshes named in TextureData get their texture by a linear search for the
                        // first entry whose Name equals the mesh's TextureID. The same index i
                        // then selects the normal map.
                        if (keyData.Contains(mesh.Name))
                        {
                            int i;
                            for (i = 0; i < textures.Count; i++)
                            {
                                if (textures[i].Name.Equals(textureID[mesh.Name]))
                                    break;
                            }
                            shader.modelTexture.SetValue(textures[i]);
                            shader.normalTexture.SetValue(normaltextures[i]);

                        }
                        // Every part gets the per-pixel normal-mapping technique, whether or not
                        // its mesh had a texture entry.
                        shader.CurrentTechnique = shader.Techniques["PerPixelNormalTechnique"];
                        part.Effect = shader;
                    }
                   if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN) mesh.Draw();
                }
            }

            // Wheels are drawn after the body with the same gameTime.
            foreach (Reifen re in reifen)
            {
                re.Draw(gameTime);
            }

            base.Draw(gameTime);
        }
        /// <summary>
        /// reset to a nice starting point
        /// </summary>
        public void ResetBuggie()
        {
            // The body is disabled while velocity and orientation are overwritten and re-enabled
            // afterwards; the position is left as it is.
            body.DisableBody();
            body.Velocity = new Vector3(0, 0, 0);
            body.AngularVelocity = new Vector3(0, 0, 0);
            Matrix orientation = Matrix.Identity;
            orientation.Up = new Vector3(0.0f, 1.0f, 0.0f);
            orientation.Right = new Vector3(-1.0f, 0, 0);
            // Up is +Y and Right is -X, so Forward = Up × Right = (0,1,0) × (-1,0,0) = (0,0,1).
            orientation.Forward = Vector3.Cross(orientation.Up, orientation.Right);
            body.Orientation = orientation;
            body.EnableBody();
        }
        /// <summary>
        /// set acceleration
        /// </summary>
        /// <param name="_elapsed">time in seconds</param>
        void SetAcceleration(float _elapsed)
        {
            // Acceleration is force / mass plus a fixed (0,-10,0), integrated into velocity by
            // hand. For example, with a force of 2000 that is halved to 1000 and a mass of 50, a
            // is 20 along the force. At 1/60 s per update, velocity then gains about 0.33 along
            // the force and loses about 0.17 in Y.
            gravitation = new Vector3(0.0f, -10.0f, 0.0f);
            force *= mueh;
            acceleration = force / body.Mass + gravitation;
            body.Velocity += acceleration * _elapsed;
            // Keeps the body active in the simulation after its velocity was changed by hand.
            body.SetActive();
        }




        /// <summary>
        /// Starts the boost and records its start in whole seconds of real time. A call while the
        /// boost is already on neither restarts nor extends it.
        /// </summary>
        public void activateMilkaShader(GameTime _gameTime)
        {
            Console.WriteLine("Activate Milkashader");
            if (!milkaShaderActive)
            {
                milkaShaderStartTime = (int)_gameTime.TotalRealTime.TotalSeconds;
                milkaShaderActive = true;
            }
        }

        /// <summary>
        /// update
        /// </summary>
        /// <param name="_gameTime">gametime</param>
        public override void Update(GameTime _gameTime)
        {
            float elapsed = (float)(_gameTime.ElapsedGameTime.TotalSeconds);
            KeyboardState keyboard;

            // reset position
            if (game.Gamestate == GameProperties.GAMESTATES.MENU)
            {
                ResetBuggie();
            }
            else
            {
                // Ends the boost once start plus duration is below the current whole second. For
                // example, a boost started at 100 with a duration of 10 is still on at 110 and
                // ends at 111.
                if (milkaShaderActive) if (milkaShaderStartTime + GameProperties.Instance.TETRAPAK_ACTIVATION_IN_SECONDS < (int)_gameTime.TotalRealTime.TotalSeconds) milkaShaderActive = false;
                ////////////////////////////////////////////////////////////////////////
                //
                // GAMEPAD
                //
                ////////////////////////////////////////////////////////////////////////
                keyboard = Keyboard.GetState(player);
                if (inputDevice == GameProperties.INPUTDEVICE.GAMEPAD)
                {
                    GamePadState gamepad = GamePad.GetState(player);

                    // Back acts only on the press edge, by comparing with the last update's state;
                    // it unloads content and returns to the menu.
                    if (gamepad.IsButtonDown(Buttons.Back) && oldGamePadState.IsButtonUp(Buttons.Back))
                    {
                        game.callUnloadContent();
                        game.Gamestate = GameProperties.GAMESTATES.MENU;
                    }

                    // Y and A read a fresh state and act on every update the button is held, so
                    // holding A calls shotItem repeatedly while an item is active.
                    if (GamePad.GetState(player).Buttons.Y == ButtonState.Pressed)
                    {
                        ResetBuggie();
                    }

                    // A = shoot
                    if (GamePad.GetState(player).Buttons.A == ButtonState.Pressed)
                    {
                        if (((Game)(base.Game)).ActiveItem != GameProperties.ITEMS.NONE)
                        {
                                ((Game)(base.Game)).shotItem(_gameTime, player);
                        }                       
                    }


                    rotationAmount = gamepad.ThumbSticks.Left;

                    // Steering and thrust are taken only while the collision skin reports at least
                    // one contact. Without contact, the previous force keeps decaying.
                    if (collision.Collisions.Count > 0)
                    {
                        if (rotationAmount.X != 0.0f)
                        {
                            // Full stick deflection (X = 1) turns the body by -1/90 rad, about
                            // 0.64 degrees, per update, independent of elapsed time.
                            body.Orientation = Matrix.CreateRotationY(-rotationAmount.X / 90.0f) *
                                               body.Orientation;

                            Vector3 direction;
                            // The speed is kept but redirected along the new facing: Left if the
                            // velocity had a negative component along Right, Right otherwise. For
                            // example, a velocity of length 12 becomes length 12 along the new
                            // axis.
                            if (Vector3.Dot(body.Velocity, body.Orientation.Right) < 0)
                            {
                                steer = 2;
                                direction = body.Orientation.Left;
                            }
                            else
                            {
                                steer = 1;
                                direction = body.Orientation.Right;

                            }
                            direction.Normalize();
                            body.Velocity = direction * body.Velocity.Length();
                        }

                        if (rotationAmount.X == 0.0f)
                        {
                            steer = 0;
                        }

                        // gas geben
                        if (gamepad.IsButtonDown(Buttons.RightTrigger))
                        {
                            // Trigger depth 0..1 scales a force along Right, and the boost power
                            // replaces the forward power while the boost is on. If neither trigger
                            // is down, force keeps its previous value.
                            thrustAmount = gamepad.Triggers.Right;
                            if (milkaShaderActive)
                            {
                                force = (body.Orientation.Right) * thrustAmount * GameProperties.Instance.BUGGIE_POWER_BOOST;
                            }
                            else
                            {
                                force = (body.Orientation.Right) * thrustAmount * GameProperties.Instance.BUGGIE_POWER_FORWARD;
                            }

                        }
                        else
                        {
                            // rückwarts
                            if (gamepad.IsButtonDown(Buttons.LeftTrigger))
                            {
                                // Reversing pushes along Left and always uses the backward power,
                                // boost or not.
                                thrustAmount = gamepad.Triggers.Left;
                                force = (body.Orientation.Left) * thrustAmount * GameProperties.Instance.BUGGIE_POWER_BACKWARD;
                            }
                        }


                    }
                    // Called on every gamepad update, even without contact or input, so gravity is
                    // applied each time and any old force is halved again.
                    SetAcceleration(elapsed);

                    // Stored for the edge check on the next update.
                    oldGamePadState = gamepad;
                    oldKeyboardState = keyboard;
                }



                ////////////////////////////////////////////////////////////////////////
                //
                // Keyboard
                //
                ////////////////////////////////////////////////////////////////////////

                if (inputDevice == GameProperties.INPUTDEVICE.KEYBOARD)
                {
                    // Space fires on every update it is held, as long as an item is active.
                    if (keyboard.IsKeyDown(Keys.Space))
                        if (((Game)(base.Game)).ActiveItem != GameProperties.ITEMS.NONE)
                        {
                            ((Game)(base.Game)).shotItem(_gameTime, player);
                        }

                    // Reset Buggie
                    if (keyboard.IsKeyDown(Keys.R))
                    {
                        ResetBuggie();
                    }

                    // F3 sets the body back to movable, so the simulation can move it again.
                    if (keyboard.IsKeyDown(Keys.F3))
                    {
                        body.Immovable = false;
                    }

                    // As on the gamepad path, driving and steering need at least one contact.
                    if (collision.Collisions.Count > 0)
                    {
                        // Gas geben / Gang rein
                        if (keyboard.IsKeyDown(Keys.W) || keyboard.IsKeyDown(Keys.S))
                        {
                            // W wins if both keys are held. Either direction uses a unit force
                            // scaled by the forward or boost power, and unlike the gamepad path,
                            // SetAcceleration runs only while W or S is held.
                            if (keyboard.IsKeyDown(Keys.W))
                            {
                                thrustAmount = 1.0f;
                                force = body.Orientation.Right * thrustAmount;
                            }
                            else
                            {
                                thrustAmount = 1.0f;
                                force = body.Orientation.Left * thrustAmount;
                            }
                            if (milkaShaderActive)
                            {
                                force *= GameProperties.Instance.BUGGIE_POWER_BOOST;
                            }
                            else
                            {
                                force *= GameProperties.Instance.BUGGIE_POWER_FORWARD;
                            }
                            SetAcceleration(elapsed);
                        }
                        else
                        {
                            thrustAmount = 0.0f;
                        }

                        // rotate
                        if (keyboard.IsKeyDown(Keys.A) || keyboard.IsKeyDown(Keys.D))
                        {
                            // A wins over D. A gives X = -1, which turns the body by +1/90 rad
                            // about Y each update, and D turns it the other way.
                            steer = 1;
                            if (keyboard.IsKeyDown(Keys.A))
                            {
                                rotationAmount.X = -1.0f;

                            }
                            else
                            {
                                rotationAmount.X = 1.0f;
                            }

                            body.Orientation = Matrix.CreateRotationY(-rotationAmount.X / 90.0f) *
                                                body.Orientation;

                            Vector3 direction = body.Orientation.Right;
                            // As on the gamepad path, moving backwards keeps the speed pointed Left,
                            // so turning while reversing does not flip the motion forward.
                            if (Vector3.Dot(body.Velocity, direction) < 0)
                                direction = body.Orientation.Left;
                            direction.Normalize();
                            body.Velocity = direction * body.Velocity.Length();
                            PhysicsBody.SetActive();
                        }

                        else
                        {
                            // Releasing A and D clears the steering input and the steer state.
                            rotationAmount.X = 0.0f;
                            steer = 0;
                        }
                    }
                }
            }
        }
    }
}
