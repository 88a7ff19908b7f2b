// Stand-in for the XNA Framework 3.1: Effect, its parameters, techniques and passes, and
// BasicEffect. Nothing is compiled or drawn. An effect makes a parameter or technique the first
// time it is asked for by name (a technique asked for by index is made with the ones before it);
// each technique has one pass. Values set on parameters and properties are kept.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Looking up a parameter or technique by name never gives null in this stub, unlike XNA, which
    /// gives null for a name the effect does not have; the Begin and End of effects and passes do
    /// nothing.
    /// </summary>
    public class EffectParameter
    {
        internal object value;

        internal EffectParameter(object value)
        {
            this.value = value;
        }

        public void SetValue(float value) { this.value = value; }
        public void SetValue(Matrix value) { this.value = value; }
        public void SetValue(Vector3 value) { this.value = value; }
        public void SetValue(Vector4 value) { this.value = value; }
        public void SetValue(Texture value) { this.value = value; }
    }

    public class EffectParameterCollection
    {
        internal readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        public EffectParameter this[string name]
        {
            get
            {
                EffectParameter parameter;
                if (!parameters.TryGetValue(name, out parameter))
                    parameters.Add(name, parameter = new EffectParameter(null));
                return parameter;
            }
        }
    }

    public class EffectPass
    {
        internal EffectPass() { }

        public void Begin() { }
        public void End() { }
    }

    public class EffectPassCollection : ReadOnlyCollection<EffectPass>
    {
        internal EffectPassCollection(params EffectPass[] passes) : base(passes) { }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name)
        {
            Name = name;
            Passes = new EffectPassCollection(new EffectPass());
        }

        public string Name { get; private set; }
        public EffectPassCollection Passes { get; private set; }
    }

    public class EffectTechniqueCollection
    {
        readonly List<EffectTechnique> techniques = new List<EffectTechnique>();

        public EffectTechnique this[int index]
        {
            get
            {
                while (techniques.Count <= index)
                    techniques.Add(new EffectTechnique("Technique" + techniques.Count));
                return techniques[index];
            }
        }

        public EffectTechnique this[string name]
        {
            get
            {
                EffectTechnique technique = techniques.Find(t => t.Name == name);
                if (technique == null)
                    techniques.Add(technique = new EffectTechnique(name));
                return technique;
            }
        }
    }

    public class Effect : GraphicsResource
    {
        EffectTechnique currentTechnique;

        internal Effect(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
            Parameters = new EffectParameterCollection();
            Techniques = new EffectTechniqueCollection();
        }

        /// <summary>Makes an effect with the clone source's parameter values.</summary>
        protected Effect(GraphicsDevice graphicsDevice, Effect cloneSource)
            : this(graphicsDevice)
        {
            foreach (KeyValuePair<string, EffectParameter> pair in cloneSource.Parameters.parameters)
                Parameters.parameters.Add(pair.Key, new EffectParameter(pair.Value.value));
        }

        public EffectParameterCollection Parameters { get; private set; }
        public EffectTechniqueCollection Techniques { get; private set; }

        /// <summary>The first technique until another is set.</summary>
        public EffectTechnique CurrentTechnique
        {
            get { return currentTechnique ?? Techniques[0]; }
            set { currentTechnique = value; }
        }

        public void Begin() { }
        public void End() { }
    }

    public class EffectPool
    {
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool)
            : base(device)
        {
        }

        public Matrix World { get; set; } = Matrix.Identity;
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;
        public Vector3 DiffuseColor { get; set; } = Vector3.One;
        public float Alpha { get; set; } = 1f;
        public bool LightingEnabled { get; set; }
        public bool PreferPerPixelLighting { get; set; }
        public bool VertexColorEnabled { get; set; }

        public void EnableDefaultLighting()
        {
            // This stub only turns lighting on, while XNA also sets up the three default
            // directional lights and the ambient color.
            LightingEnabled = true;
        }
    }
}
