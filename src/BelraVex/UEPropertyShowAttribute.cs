using System;

namespace BelraVex
{
    /// <summary>
    /// Carries a show mode for editor properties; without a constructor argument the mode is
    /// ReadWrite.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class UEPropertyShowAttribute : Attribute
    {
        public static readonly UEDisplayNameAttribute Default = new UEDisplayNameAttribute();
        /// <summary>
        /// _displayName
        /// be used which display in Editor.
        /// </summary>
        [NonSerialized]
        UEPropertyShowType _display = UEPropertyShowType.ReadWrite;

        /// <summary>
        /// displayname to be used display in editor.
        /// </summary>
        public virtual UEPropertyShowType Display
        {
            // Fixed after construction; there is no setter.
            get
            {
                return _display;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public UEPropertyShowAttribute()
        {
        }

        /// <summary>
        /// have a parameter constructor 
        /// </summary>
        /// <param name="displayName"></param>
        public UEPropertyShowAttribute(UEPropertyShowType displayName)
        {
            this._display = displayName;
        }
    }
}
