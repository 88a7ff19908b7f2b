using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace SyvaTo
{
    /// <summary>
    /// Sprite Class, for 2D elements on the screen
    /// </summary>
    public class Sprite
    {
        /// <summary>
        /// The position of the Sprite
        /// </summary>
        public Vector2 Position;

        /// <summary>
        /// The Texture for this sprite
        /// </summary>

        public string TextureName
        {
            get
            {
                return textureName;
            }
            set
            {
                textureName = value;
                // Setting the name loads the texture at once; Engine.Content must be ready and the
                // asset must exist.
                Texture = Engine.Content.Load<Texture2D>(value);
            }
        }
        protected string textureName;
        protected Texture2D Texture = null;

        /// <summary>
        /// Text for this sprite
        /// </summary>
        public String Text = null;

        /// <summary>
        /// Should the sprite draw with a shadow
        /// </summary>
        public bool Shadowed = true;

        /// <summary>
        /// The color of the sprite (To be multiplied by) If text is being used.
        /// </summary>
        public Color Color = Color.White;

        /// <summary>
        /// Rotation of the sprite (If text is being used)
        /// </summary>
        public float Rotation = 0;

        /// <summary>
        /// Scale of the sprite (If text is being used)
        /// </summary>
        public float Scale = 0.5f;

        /// <summary>
        /// The rectangle of the sprite , for collision detection and all that good stuff.
        /// </summary>
        public Rectangle Rectangle;



        /// <summary>
        /// Secondary Constructor
        /// </summary>
        /// <param name="TextureName">Name of the texture.</param>
        /// <param name="Position">Position of the sprite</param>
        public Sprite(String TextureName, Vector2 Position)
        {
            
            
            this.TextureName = TextureName;
            this.Position = Position;
            // The rectangle is fixed at 32x32 and ignores texture size and scale.
            this.Rectangle = new Rectangle((int)Position.X, (int)Position.Y, 32, 32);
            this.Add();
        }

        /// <summary>
        /// Overriden Constructor
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="Text"></param>
        public Sprite(Vector2 Position, String Text)
        {
            // The title text is not assigned to TextureName, so Texture stays null and only text
            // is drawn.
            this.Text = Text;
            this.Position = Position;
            this.Rectangle = new Rectangle((int)Position.X, (int)Position.Y, 32, 32);
            this.Add();
        }

        /// <summary>
        /// Sprite constructor, uses a string intead of an actual texture.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="Position">Position</param>
        /// <param name="Color">Text Color</param>
        /// <param name="rotation">Text Rotation</param>
        /// <param name="scale">Text scale</param>
        /// <param name="Shadowed">Text Shadowed</param>
        public Sprite(string text, Vector2 Position, Color Color, float rotation, float scale, bool Shadowed)
        {
            // This constructor does not call Add and leaves Rectangle empty until Update runs.
            this.Text = text;
            this.Position = Position;
            this.Color = Color;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Shadowed = Shadowed;
        }

        public Sprite()
        {
            this.Add();
        }

        /// <summary>
        /// Adds the Sprite to the screen.
        /// </summary>
        public void Add()
        {

        }

        /// <summary>
        /// Changes the Value of the Sprite
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="Position">Position</param>
        /// <param name="Color">Text Color</param>
        /// <param name="rotation">Text Rotation</param>
        /// <param name="scale">Text Scale</param>
        /// <param name="Shadowed">Text Shadowed</param>
        public void ChangeValue(string text, Vector2 Position, Color Color, float rotation, float scale, bool Shadowed)
        {
            this.Text = text;
            this.Position = Position;
            this.Color = Color;
            this.Rotation = rotation;
            this.Scale = scale;
            this.Shadowed = Shadowed;
        }

        /// <summary>
        /// Updates the Sprite.
        /// </summary>
        public virtual void Update()
        {
            this.Rectangle = new Rectangle((int)Position.X, (int)Position.Y, 32, 32);
        }

        /// <summary>
        /// Draws the Sprite
        /// </summary>
        public virtual void Draw()
        {
            // A sprite can hold both a texture and text; the texture is drawn first, with the text
            // over it.
            if (this.Texture != null)
            {
                Engine.DrawTex(this.Texture, this.Position);
            }
            if (this.Text != null)
            {
                Engine.DrawString(Engine.Font, this.Text, this.Position, this.Color, this.Rotation, this.Scale, this.Shadowed);
                System.Diagnostics.Debug.WriteLine(System.Globalization.CultureInfo.CurrentCulture.ToString());
            }
        }

        public virtual void SerializeData(SerializeData Data, String Parent)
        {
            // Text takes priority: a sprite with text saves only the text key, not its texture.
            if (this.Text != null)
            {
                Data.AddData(Parent + ".Sprite.Text", this.Text);
            }
            else
            {
                Data.AddData(Parent + ".Sprite.Texture", this.TextureName);
            }
            Data.AddData(Parent + ".Sprite.Position", this.Position);
            Data.AddData(Parent + ".Sprite.Rotation", this.Rotation);
            // Outside the editor the scale is saved halved, as loading doubles it there.
            Data.AddData(Parent + ".Sprite.Scale", Serializer.Editor ? this.Scale : this.Scale / 2);
            Data.AddData(Parent + ".Sprite.Color", this.Color);
            Data.AddData(Parent + ".Sprite.Shadowed", this.Shadowed);
        }

        public virtual void DeserializeData(SerializeData Data, String Parent)
        {
            // Whether the texture key is present decides which kind of sprite was saved.
            if (Data.ContainsData(Parent + ".Sprite.Texture"))
            {
                this.TextureName = Data.GetData<String>(Parent + ".Sprite.Texture");
            }
            else
            {
                this.Text = Data.GetData<String>(Parent + ".Sprite.Text");
            }
            this.Position = Data.GetData<Vector2>(Parent + ".Sprite.Position");
            this.Rotation = Data.GetData<float>(Parent + ".Sprite.Rotation");
            // Outside the editor the saved scale is doubled; for example, a saved 0.5 draws at
            // 1.0.
            if (Serializer.Editor == false)
            {
                this.Scale = Data.GetData<float>(Parent + ".Sprite.Scale") * 2;
            }
            else
            {
                this.Scale = Data.GetData<float>(Parent + ".Sprite.Scale");
            }
            this.Color = Data.GetData<Color>(Parent + ".Sprite.Color");
            this.Shadowed = Data.GetData<bool>(Parent + ".Sprite.Shadowed");
            this.Rectangle = new Rectangle((int)Position.X, (int)Position.Y, 32, 32);
        }
    }
}
