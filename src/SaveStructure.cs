/*
 * Serializable containers for saved level data using .NET's ISerializable pattern. The outer
 * SaveStructure writes no data of its own. GameItems holds one placed item: an ID, name and type,
 * five attribute slots (one float, four strings), a properties string, and position and rotation
 * as separate floats. Its GetObjectData writes each field under its own key, and the
 * deserialization constructor reads the same keys back, so the two key lists must stay in step.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System;

[Serializable]
public class SaveStructure : ISerializable {

    public SaveStructure() {
    }

    /// <summary>
    /// Adds no values, so a serialized SaveStructure carries no fields.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
    }

    [Serializable]
    public class GameItems : ISerializable {
        public String ID;
        public String Name;
        public String Type;
        public float Atr1;
        public String Atr2;
        public String Atr3;
        public String Atr4;
        public String Atr5;
        public String Properties;
        /// <summary>
        /// Position and rotation are each stored as three plain floats, written and read one key at
        /// a time.
        /// </summary>
        public float posx, posy, posz;
        public float rotx, roty, rotz;

        /// <summary>
        /// Strings default to empty rather than null, so a fresh item serializes with no null
        /// entries.
        /// </summary>
        public GameItems() {
            ID = System.String.Empty;
            Name = System.String.Empty;
            Type = System.String.Empty;
            Atr1 = 0;
            Atr2 = System.String.Empty;
            Atr3 = System.String.Empty;
            Atr4 = System.String.Empty;
            Atr5 = System.String.Empty;
            Properties = System.String.Empty;
            posx = 0;
            posy = 0;
            posz = 0;
            rotx = 0;
            roty = 0;
            rotz = 0;
        }

        /// <summary>
        /// The formatter calls this on deserialization. GetValue throws SerializationException when
        /// a key is absent, so data missing any of these fields cannot be read back.
        /// </summary>
        public GameItems(SerializationInfo info, StreamingContext ctxt) {
            ID = (String)info.GetValue("ID", typeof(String));
            Name = (String)info.GetValue("Name", typeof(String));
            Type = (String)info.GetValue("Type", typeof(String));
            Atr1 = (float)info.GetValue("Atr1", typeof(float));
            Atr2 = (String)info.GetValue("Atr2", typeof(String));
            Atr3 = (String)info.GetValue("Atr3", typeof(String));
            Atr4 = (String)info.GetValue("Atr4", typeof(String));
            Atr5 = (String)info.GetValue("Atr5", typeof(String));
            Properties = (String)info.GetValue("Properties", typeof(String));
            posx = (float)info.GetValue("posx", typeof(float));
            posy = (float)info.GetValue("posy", typeof(float));
            posz = (float)info.GetValue("posz", typeof(float));
            rotx = (float)info.GetValue("rotx", typeof(float));
            roty = (float)info.GetValue("roty", typeof(float));
            rotz = (float)info.GetValue("rotz", typeof(float));
        }

        /// <summary>
        /// Key names here must match the constructor's keys exactly, including case.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
            info.AddValue("ID", ID);
            info.AddValue("Name", Name);
            info.AddValue("Type", Type);
            info.AddValue("Atr1", Atr1);
            info.AddValue("Atr2", Atr2);
            info.AddValue("Atr3", Atr3);
            info.AddValue("Atr4", Atr4);
            info.AddValue("Atr5", Atr5);
            info.AddValue("Properties", Properties);
            info.AddValue("posx", posx);
            info.AddValue("posy", posy);
            info.AddValue("posz", posz);
            info.AddValue("rotx", rotx);
            info.AddValue("roty", roty);
            info.AddValue("rotz", rotz);
        }
    }
}
