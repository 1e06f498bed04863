/*
 * Reads the Description attribute from an enum value's field through reflection, and falls back to
 * the value's name when there is none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace JALRERIX.CF
{
    /// <summary>
    /// 枚举扩展
    /// </summary>
    public static class EnumExtend
    {
        /// <summary>
        /// 获取枚举值的Description文本，没有Description时返回枚举名称
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            // A combined flags value or an undefined number has no field of that name, so field is
            // null.
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
