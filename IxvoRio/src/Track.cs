using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using JigLibX.Geometry;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX.Math;
using static IxvoRio.GameProperties;

namespace IxvoRio
{
    /// <summary>
    /// Track surface whose collision is a triangle mesh built from the vertex and index arrays that
    /// a content pipeline extension stores in the model's Tag.
    /// </summary>
    public abstract class Track : PhysicObject
    {
        // Position der Stecke
        Vector3 position = Vector3.Zero;
        // Transformationsmatrix für Position und Orientierung (Identität)
        Matrix world;
        // Referenz zum Game, für leichteren Zugriff auf Inhalte
        protected Game game;
        // Dreiecksnetz für das Kollisionsmesh der Strecke
        TriangleMesh triangleMesh;
        //Konstruktor für die Streckenentwürfe, sowohl für die InderSauerei als auch für die ML
        public Track(Game _game, Model _TrackModel, Matrix orientation, Vector3 position, GameProperties.TRACK _track)
            : base(_game, _TrackModel)
        {
            game = _game;
            world = Matrix.Identity;

            //erstellen des physikalischen Körpers, der Kollisionshaut und des Dreiecksnetzes für das Kollisionsmesh
            body = new Body();
            // A skin with no owning body is not moved by the simulation.
            collision = new CollisionSkin(null);
            triangleMesh = new TriangleMesh();

            //hier Zugriff auf den Tag des besonderten XNA-Models
            Dictionary<string, object> tagData = model.Tag as Dictionary<string, object>;
            //hier werden die Postionen und die Anzahl der Dreiecke des XNA-Models ausgelesen, dies erfolgt
            //über die Parameter, die im Pipeline Extension beim erstellen mit eingelesen worden sind
            Vector3[] vertices = tagData["Vertices"] as Vector3[];
            int[] indices = tagData["Indices"] as int[];
            List<Vector3> verts = new List<Vector3>();
            List<TriangleVertexIndices> tri = new List<TriangleVertexIndices>();

            //hier werden die Indizes, da diese ein Dreieck aus 3 Eckpunkten besolutiert,
            //in einer passenden Form verpackt, um sie dann später beim erstellen des Dreiecksnetzes nutzen
            //zu können
            for (int i = 0; i < indices.Length / 3; i++)
            {
                // Indices are taken in reverse order, flipping each triangle's winding relative to
                // the model data. Leftover indices beyond a multiple of three are dropped.
                tri.Add(new TriangleVertexIndices(indices[i * 3 + 2], indices[i * 3 + 1], indices[i * 3]));
            }
            //die aufbereiteten Daten werden dann zur Liste der Eckpunkte hinzugefügt
            for(int i = 0; i < vertices.Length; i++)
            {
                verts.Add(vertices[i]);
            }
            // At most 4 triangles per octree cell, with cells no smaller than 1 unit.
            triangleMesh.CreateMesh(verts, tri, 4, 1.0f);
            // Elasticity 0.1, static roughness 0.7, dynamic roughness 0.6.
            collision.AddPrimitive(triangleMesh, 1, new MaterialProperties(0.1f, 0.7f, 0.6f));
            //am Ende wird das erstellte Kollisionsmesh der phyische Engine bekannt gemacht
            PhysicsSystem.CurrentPhysicsSystem.CollisionSystem.AddCollisionSkin(collision); 
        }
        //Bekanntmachen des Models an andere Teile des Spiels
        public Model XNAModel
        {
            get { return model; }

        }
        //nebenläufige Änderungen können mithilfe des Interfaces hier vorgenommen werden
        //das Interface steht bei Bedarf in jeder Instanz der Streckenobjekte parat
        public override void ApplyEffects(BasicEffect effect)
        {
        }

        /// <summary>
        /// The skin stays in the current physics system from construction until this is called,
        /// even when the track is no longer drawn.
        /// </summary>
        public void removePhysicMesh()
        {
            PhysicsSystem.CurrentPhysicsSystem.CollisionSystem.RemoveCollisionSkin(collision);
        }
    }
}
