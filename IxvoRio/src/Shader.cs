/*
 * Wraps a compiled Effect for the track and buggy lighting shaders. The constructor caches each
 * EffectParameter handle by name as a public field, so callers such as the track's Draw can set
 * values directly. It also writes starting light positions and colours. It reads game.Sunlight
 * during construction, so the sun light must exist before a Shader is created.
 */
namespace IxvoRio
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using Microsoft.Xna.Framework.Media;

    public class Shader : Effect
    {
        #region fields 
        Game game;

        /// <summary>
        /// Handles are looked up once here, so each draw call sets values without looking
        /// parameters up by name again.
        /// </summary>
        public EffectParameter world;
        public EffectParameter lightView;
        public EffectParameter cameraView;
        public EffectParameter projection;

        public EffectParameter lightProjection;
        public EffectParameter lightPosition;
        public EffectParameter buggieLightPosition;
        public EffectParameter ambientLightColor;
        public EffectParameter diffuseLightColor;
        public EffectParameter specularLightColor;
        public EffectParameter diffuseLightColor_BL;
        public EffectParameter specularLightColor_BL;
        public EffectParameter specularPower;
        public EffectParameter specularIntensity;
        public EffectParameter depthBias;
        public EffectParameter modelTexture;
        public EffectParameter normalTexture;
        public EffectParameter depthTexture;
        #endregion

        #region constructor
        public Shader(GraphicsDevice _graphicsDevice, Effect _effect, Game _game)
            : base(_graphicsDevice, _effect)
        {
            game = _game;

            world = Parameters["world"];
            cameraView = Parameters["cameraView"];
            lightView = Parameters["lightView"];
            projection = Parameters["projection"];

            lightProjection = Parameters["lightProjection"];
            lightPosition = Parameters["lightPosition"];
            buggieLightPosition = Parameters["buggieLightPosition"];
            ambientLightColor = Parameters["ambientLightColor"];
            diffuseLightColor = Parameters["diffuseLightColor"];
            specularLightColor = Parameters["specularLightColor"];
            diffuseLightColor_BL = Parameters["diffuseLightColor_BL"];
            specularLightColor_BL = Parameters["specularLightColor_BL"];
            specularPower = Parameters["specularPower"];
            specularIntensity = Parameters["specularIntensity"];

            modelTexture = Parameters["modelTexture"];
            normalTexture = Parameters["normalTexture"];
            depthTexture = Parameters["depthTexture"];
            // The field depthBias is bound to the effect parameter named "db".
            depthBias = Parameters["db"];
            // Both the sun and buggy light positions start at the sun's position until a draw call
            // sets the buggy light position.
            lightPosition.SetValue(game.Sunlight.Position);
            buggieLightPosition.SetValue(game.Sunlight.Position);
            // Default dim ambient light, weak diffuse and strong specular colours, the same for
            // sun and buggy light, with specular power and intensity at 1.
            ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1.0f));
            diffuseLightColor.SetValue(new Vector4(0.2f, 0.2f, 0.2f, 1.0f));
            specularLightColor.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1.0f));
            diffuseLightColor_BL.SetValue(new Vector4(0.2f, 0.2f, 0.2f, 1.0f));
            specularLightColor_BL.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1.0f));
            specularPower.SetValue(1.0f);
            specularIntensity.SetValue(1.0f);
        }
        #endregion
    }
}
