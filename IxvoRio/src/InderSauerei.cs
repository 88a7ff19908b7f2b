using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using static IxvoRio.GameProperties;
using JigLibX.Physics;
using JigLibX.Geometry;

namespace IxvoRio
{
    /// <summary>
    /// Track whose fixed-function path draws with its own shader: a depth pass for the sun's shadow
    /// map, then a shadow-mapped screen pass with a colour texture and a normal texture per mesh.
    /// </summary>
    class InderSauerei : Track
    {
        Shader shader;

        Dictionary<string, object> tagData;
        Dictionary<string, string> normaltextureData;
        Dictionary<string, string> textureData;
        Dictionary<string, string> textureID;
        ICollection<string> normalkeyData;
        ICollection<string> keyData;
        ICollection<string> keyID;
        List<Texture> textures = new List<Texture>();
        List<Texture> normaltextures = new List<Texture>();
        //konstruktor für die InderSauerei
        //nur die änderung des Types, damit er übereinstimmen mit dem der Darstellung übereinstimmt
        public InderSauerei(Game _game, Model _trackModel, Matrix orientation, Vector3 position, Shader _shader, GameProperties.TRACK _track)
            : base(_game, _trackModel, orientation, position, _track)
        {
            shader = _shader;
        }

        /// <summary>
        /// Draw's fixed-function path reads keyData, so this must have run with a tagged model
        /// before then. The keys of TextureData are mesh names.
        /// </summary>
        public override void LoadTextures(ContentManager _content)
        {
            //nur wenn das Tag des XNA-Models auch gesetzt ist, kann fortgefahren werden
            if(model.Tag !=  null)
            {
                //zuerst wird auf die Materialdaten zugegriffen, diese wurden im Contentpipline 
                //angehängt und enthalten normalmaps und diffusemaps
                tagData = model.Tag as Dictionary<string, object>;
                //diffuse maps
                textureData = tagData["TextureData"] as Dictionary<string, string>;
                //normap maps
                normaltextureData = tagData["NormaltextureData"] as Dictionary<string, string>;
                //ID, welche effect diese textures zu bearbeiten haben
                textureID = tagData["TextureID"] as Dictionary<string, string>;
                //keyData dient zum iterieren über die Werte
                keyData = textureData.Keys;
                normalkeyData = normaltextureData.Keys;
                keyID = textureID.Keys;
                //foreach-Schleife um über Map zu iterieren und dennoch auf die einzelenen keys zugreifen zu können
                foreach (string value in keyData)
                {
                    //zuerst wird die Textur gemäß Keys geladen
                    Texture textur = _content.Load<Texture>(textureData[value]);
                    // Every key of TextureData and NormaltextureData must also be a key of
                    // TextureID, or the lookup throws. Draw matches textures on this name.
                    textur.Name = textureID[value];
                    //Texturen werden der Texturliste hinzugefügt
                    textures.Add(textur);
                }
                //foreach-Schleife um über Map zu iterieren und dennoch auf die einzelenen Keys zugreifen zu können
                foreach(string value in normalkeyData)
                {
                    //zuerst wird die Normal Textur gemäß Keys geladen
                    Texture texture = _content.Load<Texture>(normaltextureData[value]);
                    texture.Name = textureID[value];
                    //Texturen werden der Liste der Normaltexturen hinzugefügt
                    normaltextures.Add(texture);
                }
            }
        }
        //keine besonderen Anpassungen
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            //nun wir die Matrix zwischengesoßen, die dann wie bei einem Baum die Verästelungen im XNAModel aufdröselt
            Matrix[] transforms = new Matrix[model.Bones.Count];
            //die Absoluten KnochenTransformationsmatrizen werden kopiert
            model.CopyAbsoluteBoneTransformsTo(transforms);

            Camera camera = game.Camera;
            Light light = game.Sunlight;

            //Draw-Methode unserer Stecke
            foreach(ModelMesh mesh in model.Meshes) //für alle Meshes im Track...
            {
                // In this branch every mesh effect must still be a BasicEffect. The other branch
                // replaces the effects with the shader.
                if (!GameProperties.Instance.FIXED_FUNCTION_ACTIVE) //Falls nicht Fixed-Function
                {
                    //einstellen der BasicEffects
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        //WorldMatrix des Meshes
                        effect.World = transforms[mesh.ParentBone.Index] * body.Orientation * Matrix.CreateTranslation(body.Position);
                        //ViewMatrix der Kamera
                        effect.View = camera.View;
                        //ProjectionMatrix der Kamera
                        effect.Projection = camera.Projection;

                        // This runs before EnableDefaultLighting, so any lighting a subclass sets
                        // here is overridden by the default rig.
                        ApplyEffects(effect);
                        //Standardbeleuchtung einschalten
                        effect.EnableDefaultLighting();
                        //Perpixellighting anschalten
                        effect.PreferPerPixelLighting = true;
                    }
                    //Mesh in definierten Farben zeichnen
                    mesh.Draw();
                }
                else ////falls Fixed-Function
                {
                    foreach(ModelMeshPart meshpart in mesh.MeshParts) //für alle MeshParts im aktuellen Mesh
                    {
                        // The bone transform comes first, then the body's rotation, then its
                        // translation. This is the same product the BasicEffect path uses.
                        Matrix worldMatrix = transforms[mesh.ParentBone.Index] * body.Orientation * Matrix.CreateTranslation(body.Position);
                        // Shadow map pass: depth is rendered from the sun's point of view.
                        if (game.RenderDevice == RENDERDEVICE.TEXTURE)
                        {
                            shader.world.SetValue(worldMatrix);
                            shader.lightView.SetValue(light.View);
                            shader.lightProjection.SetValue(light.Projection);
                            shader.lightPosition.SetValue(game.Sunlight.Position);
                            shader.CurrentTechnique = shader.Techniques["DepthMap"];
                        }
                        // Screen pass: camera matrices plus the light matrices needed to sample
                        // the shadow map. On any other render device the shader keeps the
                        // parameters and technique it already had.
                        if (game.RenderDevice == RENDERDEVICE.SCREEN)
                        {
                            shader.world.SetValue(worldMatrix);
                            shader.cameraView.SetValue(camera.View);
                            shader.lightView.SetValue(light.View);
                            shader.projection.SetValue(camera.Projection);
                            //wenn der Milkashader im überlebtmodus Aktiv ist, wird die Umgebung lila eingefärbt, der Trackeffekt wird angewendet
                            if (game.Buggies[camera.Player_index].MilkaShaderActive == true)
                            {
                                // Purple tint over ambient, sun and buggy light while the viewing
                                // player's effect is active. The buggy's own light colours are
                                // ignored meanwhile.
                                shader.ambientLightColor.SetValue(new Vector4(0.87f, 0.36f, 0.87f, 0.5f));
                                shader.diffuseLightColor.SetValue(new Vector4(0.64f, 0.19f, 0.64f, 1));
                                shader.specularLightColor.SetValue(new Vector4(0.6f, 0.08f, 0.6f, 0.3f));
                                shader.diffuseLightColor_BL.SetValue(new Vector4(0.64f, 0.19f, 0.64f, 1));
                                shader.specularLightColor_BL.SetValue(new Vector4(0.6f, 0.08f, 0.6f, 0.3f));
                            }
                            //danach wird wieder die normale Charakteristik des Tracks angezeigt
                            else
                            {
                                shader.ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1.0f));
                                shader.diffuseLightColor.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1));
                                shader.specularLightColor.SetValue(new Vector4(0.07f, 0.07f, 0.01f, 0.3f));
                                //die Lichteffekte des Buggies werden zugewiesen, wenn das Licht aus ist, dann sind diese Werte 
                                //gleich 0
                                shader.diffuseLightColor_BL.SetValue(game.Buggies[camera.Player_index].Light.DiffuseLightColor);
                                shader.specularLightColor_BL.SetValue(game.Buggies[camera.Player_index].Light.SpecularLightColor);
                            }
                            shader.specularPower.SetValue(1.0f);
                            shader.specularIntensity.SetValue(1.0f);

                            shader.lightPosition.SetValue(game.Sunlight.Position);
                            shader.buggieLightPosition.SetValue(game.Buggies[camera.Player_index].Light.Position);
                            shader.CurrentTechnique = shader.Techniques["ShadowMapping"];
                        }
                        //wenn der aktuelle mesh wirklich textur hat
                        if(keyData.Contains(mesh.Name))
                        {
                            // Finds the first texture whose name equals this mesh's texture ID.
                            // The normal map is taken at the same index, so both lists must be
                            // loaded in matching order. Meshes without an entry keep whatever
                            // textures the shader last held.
                            int i;
                            for (i = 0; i < textures.Count; i++)
                            {
                                //falls bei allen Texturen welche gefunden wird, die zum Namen des aktuellen Meshes passt...
                                if (textures[i].Name.Equals(textureID[mesh.Name]))
                                    break;
                            }
                            //so wird die Textur des aktuellen Meshes geladen
                            shader.modelTexture.SetValue(textures[i]);
                            //es wird auch die Normaltextur des aktuellen Meshes geladen
                            shader.normalTexture.SetValue(normaltextures[i]);
                        }

                        //der aktuelle Effekt ist unser selbst geschriebener definierter Shader
                        meshpart.Effect = shader;
                    }
                    //Mesh in definierten Farben zeichnen
                    mesh.Draw();
                }
                
            }
        }
    }
}
