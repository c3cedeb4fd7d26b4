namespace Common.Mobile.Forms.Controls
{
    /// <summary>
    /// One choice of a pick list: the text shown, the record id (-1 for none) and, for records
    /// keyed by text, a string id. Two choices are equal when all three are.
    /// </summary>
    public class AutoCompleteObject
    {
        /// <summary>
        /// The "nothing chosen" entry.
        /// </summary>
        public static AutoCompleteObject Default { get; } = new AutoCompleteObject(string.Empty, -1);

        public AutoCompleteObject(string text, int id, string stringId = null)
        {
            AutoCompleteObjectText = text;
            AutoCompleteObjectId = id;
            AutoCompleteObjectStringId = stringId;
        }

        public string AutoCompleteObjectText { get; set; }

        public int AutoCompleteObjectId { get; set; }

        public string AutoCompleteObjectStringId { get; set; }

        /// <summary>
        /// A copy that can be changed without changing this one.
        /// </summary>
        public virtual AutoCompleteObject Clone()
        {
            return (AutoCompleteObject)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            return obj is AutoCompleteObject other
                   && other.GetType() == GetType()
                   && AutoCompleteObjectId == other.AutoCompleteObjectId
                   && AutoCompleteObjectText == other.AutoCompleteObjectText
                   && AutoCompleteObjectStringId == other.AutoCompleteObjectStringId;
        }

        public override int GetHashCode()
        {
            return (AutoCompleteObjectId, AutoCompleteObjectText, AutoCompleteObjectStringId).GetHashCode();
        }

        public override string ToString()
        {
            return AutoCompleteObjectText;
        }
    }

    /// <summary>
    /// A choice that carries the record it stands for.
    /// </summary>
    public class AutoCompleteObject<T> : AutoCompleteObject
    {
        public AutoCompleteObject(string text, int id, T model, string stringId = null)
            : base(text, id, stringId)
        {
            Model = model;
        }

        public T Model { get; set; }
    }
}
