using System;

namespace BelraVex
{
    /// <summary>
    /// Equality and hashing go by display name, so two instances with the same text count as equal.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class UEDisplayNameAttribute: Attribute
    {
        /// <summary>
        /// Empty display name; IsDefaultAttribute compares against this.
        /// </summary>
        public static readonly UEDisplayNameAttribute Default = new UEDisplayNameAttribute();
        /*
         * _displayName
         * be used which display in Editor.
        */
        private String _displayName;

        /// <summary>
        /// displayname to be used display in editor.
        /// </summary>
        public virtual String GDisplayName
        {
            // Virtual: Equals and GetHashCode read this, so an override also changes equality.
            get
            {
                return GDisplayNameValue;
            }
        }

        protected String GDisplayNameValue
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UEDisplayNameAttribute()
            : this(String.Empty)
        {
        }

        /// <summary>
        /// have a parameter constructor 
        /// </summary>
        /// <param name="displayName"></param>
        public UEDisplayNameAttribute(String displayName)
        {
            this._displayName = displayName;
        }

        /// <summary>
        /// override the basic Equals method. check the reference
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override Boolean Equals(Object obj)
        {
            if (obj == this)
            {
                return true;
            }

            UEDisplayNameAttribute other = obj as UEDisplayNameAttribute;
            return ((other != null) && (other.GDisplayName == GDisplayName));
        }

        public override int GetHashCode()
        {
            return GDisplayName.GetHashCode();
        }

        /// <summary>
        /// True whenever the display name is empty, whatever the instance.
        /// </summary>
        public override bool IsDefaultAttribute()
        {
            return Equals(Default);
        }
    }
}
