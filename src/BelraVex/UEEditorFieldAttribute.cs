/*
 * Tags properties with a UEEditorFieldTypes value and reads that tag back by reflection, giving
 * UEEditorFieldTypes.Null when the property or tag is missing.
 */
using System;
using System.Reflection;

namespace BelraVex
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public class UEEditorFieldAttribute : Attribute
    {
        UEEditorFieldTypes _fieldType;
        
        public UEEditorFieldAttribute(UEEditorFieldTypes type)
        {
            _fieldType = type;
        }

        public UEEditorFieldTypes FieldTypeName { get { return _fieldType; } }

        public static UEEditorFieldTypes GetFieldFlag(object obj, string proName)
        {
            Type type = obj.GetType();
            PropertyInfo[] pros = type.GetProperties();
            foreach (PropertyInfo pro in pros)
            {
                // The match is exact and case-sensitive, over the public properties GetProperties
                // returns.
                if (pro.Name == proName)
                {
                    return GetFieldFlag(pro); 
                }
            }

            return UEEditorFieldTypes.Null;
        }

        public static UEEditorFieldTypes GetFieldFlag(PropertyInfo pro)
        {
            object[] attrs = pro.GetCustomAttributes(typeof(UEEditorFieldAttribute), false);
            if (attrs.Length > 0)
            {
                // Although AllowMultiple permits several tags, only the first one returned is
                // used; passing false ignores tags on base-class declarations.
                UEEditorFieldAttribute field = attrs[0] as UEEditorFieldAttribute;
                return field.FieldTypeName;
            }

            return UEEditorFieldTypes.Null;
        }
    }
}
