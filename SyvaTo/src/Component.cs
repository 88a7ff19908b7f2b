using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
namespace SyvaTo
{
    /// <summary>
    /// Base Component, all components in this level should derive from it.
    /// </summary>
    public class Component
    {
        /// <summary>
        /// The name of the component
        /// </summary>
        public String Name;
        
        /// <summary>
        /// The parent for the component
        /// </summary>
        public GameScreen Parent;

        /// <summary>
        /// Shared counter behind GenerateRandomName; deserialization also bumps it so later
        /// generated names keep moving past loaded ones.
        /// </summary>
        protected static int i = 0;

        public SerializeData Data;

        public bool Serialiable = true;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Name">Name</param>
        /// <param name="parent">Parent</param>
        public Component(String Name, GameScreen parent)
        {
            this.Name = Name;
            this.Parent = parent;
            // Registration needs Engine.Initialized, so this constructor throws if the engine has
            // not been initialized yet.
            this.AddComponent(parent);
            this.Data = new SerializeData();
        }

        /// <summary>
        /// Override constructor
        /// </summary>
        public Component()
        {
            // The parameterless form never joins a screen and leaves Parent null; DeserializeData
            // fills in the parent later.
            this.Name = GenerateRandomName();
            this.Data = new SerializeData();
        }

        /// <summary>
        /// Generates a random name
        /// </summary>
        /// <returns>Random name</returns>
        protected static String GenerateRandomName()
        {
            i++;
            return "Component" + i;
        }

        /// <summary>
        /// Adds this component to the Parent
        /// </summary>
        /// <param name="Parent">Parent to add</param>
        public void AddComponent(GameScreen Parent)
        {
            if (!Engine.Initialized)
                throw new System.Exception("ENGINE MUST BE INITIALIZED");
            Parent.Components.Add(this);
        }

        /// <summary>
        /// Disables the this component
        /// </summary>
        public virtual void DisableComponent()
        {
            // The Contains check makes disabling twice, or disabling a component that never
            // joined, a no-op.
            if (this.Parent.Components.Contains(this))
            {
                this.Parent.Components.Remove(this);
            }
        }

        /// <summary>
        /// Updates the Component
        /// </summary>
        public virtual void Update()
        {

        }

        /// <summary>
        /// Draws the Component
        /// </summary>
        public virtual void Draw()
        {
        }
        /// <summary>
        /// Serializes the data of this component
        /// </summary>
        public virtual void SerializeData()
        {
            // Clearing first stops a repeated save from stacking duplicate keys.
            this.Data.Data.Clear();
            this.Data.AddData("Component.Name", this.Name);
            // The screen is stored by name, so Parent must already be set when this runs.
            this.Data.AddData("Component.Parent", this.Parent.Name);
            // Records the concrete type name so a loader can rebuild the right subclass.
            this.Data.Parent = this.GetType().ToString();
            
        }

        /// <summary>
        /// Deserializes the Data of this component
        /// </summary>
        public virtual void DeserializeData()
        {
            i++;
            this.Name = this.Data.GetData<string>("Component.Name");
            // Looks up the screen by the saved name; that screen has to exist in
            // Engine.GameScreens before this component is loaded.
            this.AddComponent(Engine.GameScreens[this.Data.GetData<string>("Component.Parent")]);
        }
        
    }
}
