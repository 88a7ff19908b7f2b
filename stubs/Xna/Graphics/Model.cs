// Stand-in for the XNA Framework 3.1: Model with its bones, meshes and mesh parts. It draws
// nothing. ContentManager makes each model with one root bone and one mesh without parts (see
// Content/ContentManager.cs); bone transforms and bone-to-world products are real.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class ModelBone
    {
        internal ModelBone(int index, ModelBone parent)
        {
            Index = index;
            Parent = parent;
            Transform = Matrix.Identity;
        }

        public int Index { get; private set; }
        public ModelBone Parent { get; private set; }
        public Matrix Transform { get; set; }
    }

    public sealed class ModelBoneCollection : ReadOnlyCollection<ModelBone>
    {
        internal ModelBoneCollection(IList<ModelBone> bones) : base(bones) { }
    }

    public sealed class ModelMeshPart
    {
        public Effect Effect { get; set; }
    }

    public sealed class ModelMeshPartCollection : ReadOnlyCollection<ModelMeshPart>
    {
        internal ModelMeshPartCollection(IList<ModelMeshPart> parts) : base(parts) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(IList<Effect> effects) : base(effects) { }
    }

    public sealed class ModelMesh
    {
        internal ModelMesh(string name, ModelBone parentBone, BoundingSphere boundingSphere, IList<ModelMeshPart> parts)
        {
            Name = name;
            ParentBone = parentBone;
            BoundingSphere = boundingSphere;
            MeshParts = new ModelMeshPartCollection(parts);
        }

        public string Name { get; private set; }
        public ModelBone ParentBone { get; private set; }
        public BoundingSphere BoundingSphere { get; internal set; }
        public ModelMeshPartCollection MeshParts { get; private set; }

        /// <summary>The distinct effects of the mesh parts.</summary>
        public ModelEffectCollection Effects
        {
            get { return new ModelEffectCollection(MeshParts.Select(p => p.Effect).Where(e => e != null).Distinct().ToList()); }
        }

        public void Draw() { }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(IList<ModelMesh> meshes) : base(meshes) { }
    }

    public sealed class Model
    {
        /// <summary>A model with one root bone (identity transform) and one mesh on it without parts.</summary>
        internal Model(string name, BoundingSphere boundingSphere)
        {
            Root = new ModelBone(0, null);
            Bones = new ModelBoneCollection(new[] { Root });
            Meshes = new ModelMeshCollection(new[] { new ModelMesh(name, Root, boundingSphere, new List<ModelMeshPart>()) });
        }

        public ModelBoneCollection Bones { get; private set; }
        public ModelMeshCollection Meshes { get; private set; }
        public ModelBone Root { get; private set; }
        public object Tag { get; set; }

        /// <summary>Each bone's transform times its parents' (parents come before their children).</summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            foreach (ModelBone bone in Bones)
                destinationBoneTransforms[bone.Index] = bone.Parent == null ? bone.Transform
                    : bone.Transform * destinationBoneTransforms[bone.Parent.Index];
        }
    }
}
