/*
 * Small helpers shared by the editors and the main program: font checks for the dialogs, the MD5
 * digest and Unix time that the upload requests carry, fresh ids, and the name of the private
 * field behind BrowsableAttribute, which the property-grid code flips by reflection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace commComponents
{
    public static class Utilities
    {
        /// <summary>
        /// Name of BrowsableAttribute's private bool field: "browsable" on .NET Framework, the
        /// property's backing field on Mono. Use it with GetField(..., NonPublic | Instance).
        /// </summary>
        public static readonly string BrowsableField = Array.Find(
            typeof(BrowsableAttribute).GetFields(BindingFlags.NonPublic | BindingFlags.Instance),
            f => f.FieldType == typeof(bool)).Name;

        /// <summary>
        /// True when a font family of that name (case-insensitive) is installed.
        /// </summary>
        public static bool IsFontInstalled(Control owner, string family)
        {
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily f in fonts.Families)
                {
                    if (string.Equals(f.Name, family, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives every child control that holds a font of its own the form's font family, keeping
        /// that control's size and style; controls that inherit the font follow the form anyway.
        /// </summary>
        public static void UpdateFont(Control form)
        {
            UpdateFont(form, form.Font.FontFamily, false);
        }

        /// <summary>
        /// UpdateFont that also reaches the items of tool strips, which are not controls.
        /// </summary>
        public static void UpdateFontExt(Control form)
        {
            UpdateFont(form, form.Font.FontFamily, true);
        }

        static void UpdateFont(Control parent, FontFamily family, bool items)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.Font.FontFamily.Name != family.Name)
                    c.Font = new Font(family, c.Font.Size, c.Font.Style);
                if (items && c is ToolStrip)
                {
                    foreach (ToolStripItem i in ((ToolStrip)c).Items)
                    {
                        if (i.Font.FontFamily.Name != family.Name)
                            i.Font = new Font(family, i.Font.Size, i.Font.Style);
                    }
                }
                UpdateFont(c, family, items);
            }
        }

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text, e.g. "abc" gives "900150983cd24fb0d6963f7d28e17f72".
        /// </summary>
        public static string MD5c(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(s)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC.
        /// </summary>
        public static long DateTimeToUnixTimestamp(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// A fresh id of 32 hex digits.
        /// </summary>
        public static string GenerateId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
