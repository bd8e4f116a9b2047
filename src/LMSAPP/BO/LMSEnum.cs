/*
 * Defines the active and book status values used by the library records, each tagged with a
 * Description attribute. GetDescription reads that text back for any enum value.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace BusinessLayer.LMSAPP.BO
{
    /// <summary>
    /// Status values of the library records and the text shown for each.
    /// </summary>
    public static class LMSEnum
    {
        public enum LMSStatus
        {
            [Description("InActive")]
            InActive = 0,
            [Description("Active")]
            Active = 1
        }

        public enum BookStatus
        {
            [Description("Available")]
            Available = 1,
            [Description("Issued")]
            Issued = 2,
            [Description("Lost")]
            Lost = 3,
            [Description("Damage")]
            Damage = 4,
            [Description("WriteOff")]
            WriteOff = 5
        }

        /// <summary>
        /// Looks up the field named by value.ToString() and returns its Description text, falling
        /// back to the plain name. For example, BookStatus.WriteOff gives "WriteOff". A cast number
        /// with no member, such as (BookStatus)9, finds no field and returns "9". A null value
        /// throws at the GetType call.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return value.ToString();
            }
            DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
