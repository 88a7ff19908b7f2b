using System;
using System.Collections.ObjectModel;

namespace SyvaTo
{
    /// <summary>
    /// The saved data of one screen or component: its type name (Parent) and its named values.
    /// </summary>
    public class SerializeData
    {
        /// <summary>
        /// Type name of the screen or component the data belongs to
        /// </summary>
        public string Parent;

        /// <summary>
        /// Set on the data of the camera that is the Camera service
        /// </summary>
        public bool IsService = false;

        /// <summary>
        /// The values, by name
        /// </summary>
        public DataCollection Data = new DataCollection();

        public SerializeData()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">Type name of the owner</param>
        public SerializeData(string Parent)
        {
            this.Parent = Parent;
        }

        /// <summary>
        /// Adds a value; a name already present throws.
        /// </summary>
        public void AddData(string Name, object Object)
        {
            Data.Add(new Data(Name, Object));
        }

        /// <summary>
        /// The value by name, tagged text turned back into its type.
        /// </summary>
        public T GetData<T>(string Name)
        {
            return (T)Data[Name].GetData().Object;
        }

        public bool ContainsData(string Name)
        {
            return Data.Contains(Name);
        }
    }

    /// <summary>
    /// Data keyed by Name.
    /// </summary>
    public class DataCollection : KeyedCollection<string, Data>
    {
        protected override string GetKeyForItem(Data item)
        {
            return item.Name;
        }
    }
}
