using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SyvaTo
{
    /// <summary>
    /// Primary GameScreen that are included in this Engine that should be derived from to create a GameScreen
    /// </summary>
    public class GameScreen
    {
        /// <summary>
        ///Name of the GameScreen
        /// </summary>
        public String Name;

        /// <summary>
        /// Components in this screen
        /// </summary>
        public ComponentCollection Components;

        /// <summary>
        /// Is Initialized
        /// </summary>
        public bool Initialized;

        public SerializeData Data;

        private static int i;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Name">Name of the GameScreen</param>
        public GameScreen(String Name)
        {
            this.Components = new ComponentCollection(this);
            // A screen registers itself with the engine as soon as it is constructed.
            Engine.GameScreens.Add(this);
            this.Name = Name;
            this.Data = new SerializeData(this.GetType().ToString());
        }


        public GameScreen(){
            this.Components = new ComponentCollection(this);
            Engine.GameScreens.Add(this);
            this.Name = GenerateRandomName();
            this.Data = new SerializeData(this.GetType().ToString());
        }
        
        /// <summary>
        /// Updates the GameScreen and its Components
        /// </summary>
        public virtual void Update()
        {
            // Initialized is set on the first Update, not at construction.
            if (!this.Initialized)
            {
                this.Initialized = true;

            }
           
            // A copy is walked, so components made or removed during the loop do not stop it;
            // those made run from the next frame on.
            foreach (Component Component in this.Components.ToArray())
            {
                Component.Update();
            }
            
        }

        /// <summary>
        /// Draws the GameScreen and its Components
        /// </summary>
        public virtual void Draw()
        {
           
            foreach (Component Component in this.Components.ToArray())
            {
                Component.Draw();
            }
           

        }

        /// <summary>
        /// OverrideUpDraw
        /// </summary>
        public virtual void OverrideUpDraw()
        {

        }

        /// <summary>
        /// Disables the GameScreen
        /// </summary>
        public virtual void Disable()
        {
            // Clearing the collection drops the components without calling their DisableComponent,
            // so physics objects are not disabled here.
            this.Components.Clear();
            Engine.GameScreens.Remove(this);
        }
        /// <summary>
        /// Generates a random name for this screen
        /// </summary>
        /// <returns>Random Name</returns>
        public static String GenerateRandomName()
        {
            // Random is seeded from the clock, so calls close together can get the same number;
            // the counter i keeps the names distinct.
            Random Random = new Random();
            
            i++;
            return "Game" + Random.Next(-999999, 999999) + i;
        }

        public override string ToString()
        {
            return this.Name;
        }

        public virtual void SerializeData()
        {
            this.Data.Data.Clear();
            this.Data.AddData("GameScreen.Name", Name);
        }

        public virtual void DeserializeData()
        {
            // Loading starts with an empty component collection; components add themselves back
            // when they are deserialized.
            this.Components = new ComponentCollection(this);
            this.Name = this.Data.GetData<String>("GameScreen.Name");
        }
    }
}
