using System;
using System.Collections;
using System.Reflection;

namespace Host
{
    /// <summary>Sets a private serialized field the way the engine's inspector does.</summary>
    public static class Inspector
    {
        /// <summary>Sets the field of that name, private ones too, on the object or its base classes.</summary>
        public static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Fills a list field of structs; each entry gives the struct's field values by name.</summary>
        public static void SetList(object target, string field, params object[] entries)
        {
            var info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            var list = (IList)Activator.CreateInstance(info.FieldType);
            var itemType = info.FieldType.GetGenericArguments()[0];
            foreach (var entry in entries)
            {
                var item = Activator.CreateInstance(itemType);
                foreach (var property in entry.GetType().GetProperties())
                {
                    itemType.GetField(property.Name).SetValue(item, property.GetValue(entry));
                }
                list.Add(item);
            }
            info.SetValue(target, list);
        }
    }
}
