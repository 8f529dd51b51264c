using System;

namespace TalleTro {
    /// <summary>
    /// This class can be used as a sortable object (string) by ToString()
    /// </summary>
    internal class StringObject {
        public StringObject() {
            // Starts non-null so ToString and GetHashCode have text.
            Data = string.Empty;
        }

        public StringObject(string data) {
            Data = data;
        }

        public string Data { get; set;}

        public override string ToString() {
            return Data;
        }

        public override bool Equals(object obj) {
            // Any object whose ToString text matches Data counts as equal, including a plain
            // string.
            int c = obj.ToString().CompareTo(Data);
            return (0 == c);
        }

        public override int GetHashCode() {
            return Data.GetHashCode();
        }
    }
}
