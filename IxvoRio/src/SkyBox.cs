/*
 * Draws an environment cube around the camera as a game component. LoadContent loads the model,
 * effect and cube texture through the component's own content manager, using the asset names given
 * to the constructor. Draw centres the box on the camera, sets the effect parameters and draws
 * every mesh with that effect, so LoadContent must have run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace IxvoRio
{
    public class SkyBox : DrawableGameComponent
    {
        Model skyboxMesh;
        public Vector3 myPosition;
        public Quaternion myRotation;
        public Vector3 myScale;
        public TextureCube environ;
        Effect shader;

        string modelAsset;
        string shaderAsset;
        string textureAsset;

        // Content manager to load XNA content files.
        ContentManager content;

        public SkyBox(Game game, string modelAsset, string shaderAsset, string textureAsset)
            : base(game)
        {
            // Make all XNA content files reside within a "Content" directory in the project.
            content = new ContentManager(game.Services);
            content.RootDirectory = "Content";

            this.modelAsset = modelAsset;
            this.shaderAsset = shaderAsset;
            this.textureAsset = textureAsset;

            this.myPosition = new Vector3(0, 0, 0);
            this.myRotation = new Quaternion(0, 0, 0, 1);
            // The scale comes from game properties. Rotation starts as the identity quaternion.
            this.myScale = GameProperties.Instance.SKYBOX_SCALE;
        }

        protected override void LoadContent()
        {
            skyboxMesh = content.Load<Model>(modelAsset);

            shader = content.Load<Effect>(shaderAsset);

            environ = content.Load<TextureCube>(textureAsset);

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            // Compute the world matrix from the skybox's scale and rotation,
            // centered on the camera's position.
            Camera camera = ((Game)base.Game).Camera;

            // Translating by the camera position keeps the box centred on the viewer, so moving
            // never brings its walls closer. The order applied is scale, then rotation, then
            // translation.
            Matrix world = Matrix.CreateScale(this.myScale) *
                Matrix.CreateFromQuaternion(myRotation) *
                Matrix.CreateTranslation(camera.Position);

            // Set the shader's parameters.
            shader.Parameters["World"].SetValue(world);
            // Each named parameter must exist in the loaded effect for these assignments to work.
            shader.Parameters["View"].SetValue(camera.View);
            shader.Parameters["Projection"].SetValue(camera.Projection);
            shader.Parameters["surfaceTexture"].SetValue(environ);
            shader.Parameters["EyePosition"].SetValue(camera.Position);

            // All meshes are drawn once per pass of the current technique. The pass index itself
            // is not used, so a two-pass technique draws each mesh twice.
            for (int i = 0; i < shader.CurrentTechnique.Passes.Count; i++)
            {
                for (int j = 0; j < skyboxMesh.Meshes.Count; j++)
                {
                    ModelMesh mesh = skyboxMesh.Meshes[j];

                    for (int k = 0; k < mesh.MeshParts.Count; k++)
                    {
                        // Replaces each part's effect with the skybox shader right before drawing,
                        // so mesh.Draw uses it.
                        mesh.MeshParts[k].Effect = shader;
                    }

                    mesh.Draw();
                }
            }

            base.Draw(gameTime);
        }

    }
}
