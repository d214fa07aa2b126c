using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorreTor.eDoc
{
    /// <summary>
    /// Localization, formatting, stream and thread-safe control helpers shared by the forms.
    /// </summary>
    internal static class Util
    {
        private delegate void SetControlPtr(Control control, bool value);
        private delegate void SetTextPtr(Control control, string text);

        /// <summary>
        /// Formats like String.Format; a bad format or missing arguments give the format unchanged.
        /// </summary>
        public static string SafeFormat(string fmt, params object[] args)
        {
            try
            {
                return String.Format(fmt, args);
            }
            catch
            {
                return fmt;
            }
        }

        /// <summary>
        /// The text of a Strings key, or the key itself when the table has none.
        /// </summary>
        public static string Localize(string key)
        {
            return Strings.ResourceManager.GetString(key, Strings.Culture) ?? key;
        }

        /// <summary>
        /// The text of a key in the library's string table, or the key itself when it has none.
        /// </summary>
        public static string LocalizeLibraryMessage(string key)
        {
            try
            {
                return Globals.LibStrings.GetString(key) ?? key;
            }
            catch
            {
                return key;
            }
        }

        /// <summary>
        /// Sets texts from the Strings keys named after the form and its controls:
        /// form_form for the title, form_control for a control or tool strip item, form_tag for a
        /// list column, and ttip_form_control for a tooltip.
        /// </summary>
        public static void LocalizeForm(Form form, ToolTip toolTip = null)
        {
            string title = Strings.ResourceManager.GetString(form.Name + "_" + form.Name, Strings.Culture);
            if (title != null)
                form.Text = title;
            LocalizeControls(form.Name, form.Controls, toolTip);
        }

        private static string Lookup(string formName, string name)
        {
            return Strings.ResourceManager.GetString(formName + "_" + name, Strings.Culture);
        }

        private static void LocalizeControls(string formName, Control.ControlCollection controls, ToolTip toolTip)
        {
            foreach (Control control in controls)
            {
                if (!String.IsNullOrEmpty(control.Name))
                {
                    string text = Lookup(formName, control.Name);
                    if (text != null)
                        control.Text = text;
                    string tip = Strings.ResourceManager.GetString("ttip_" + formName + "_" + control.Name, Strings.Culture);
                    if (tip != null && toolTip != null)
                        toolTip.SetToolTip(control, tip);
                }
                ToolStrip strip = control as ToolStrip;
                if (strip != null)
                    LocalizeItems(formName, strip.Items);
                ListView list = control as ListView;
                if (list != null)
                {
                    foreach (ColumnHeader column in list.Columns)
                    {
                        string text = column.Tag == null ? null : Lookup(formName, column.Tag.ToString());
                        if (text != null)
                            column.Text = text;
                    }
                }
                LocalizeControls(formName, control.Controls, toolTip);
            }
        }

        private static void LocalizeItems(string formName, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (!String.IsNullOrEmpty(item.Name))
                {
                    string text = Lookup(formName, item.Name);
                    if (text != null)
                        item.Text = text;
                    string tip = Strings.ResourceManager.GetString("ttip_" + formName + "_" + item.Name, Strings.Culture);
                    if (tip != null)
                        item.ToolTipText = tip;
                }
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                    LocalizeItems(formName, dropDown.DropDownItems);
            }
        }

        /// <summary>
        /// Replaces characters that Windows or this system forbid in file names with '_'.
        /// </summary>
        public static string MakeValidFileName(string name)
        {
            char[] chars = name.ToCharArray();
            string invalid = new string(Path.GetInvalidFileNameChars()) + "<>:\"/\\|?*";
            for (int i = 0; i < chars.Length; i++)
            {
                if (invalid.IndexOf(chars[i]) >= 0 || Char.IsControl(chars[i]))
                    chars[i] = '_';
            }
            return new string(chars);
        }

        public static void CopyStream(Stream src, Stream dst)
        {
            byte[] buffer = new byte[81920];
            int read;
            while ((read = src.Read(buffer, 0, buffer.Length)) > 0)
                dst.Write(buffer, 0, read);
        }

        /// <summary>
        /// Size of the text drawn in the control's font.
        /// </summary>
        public static SizeF MeasureString(Control control, string text)
        {
            using (Graphics g = control.CreateGraphics())
            {
                return g.MeasureString(text, control.Font);
            }
        }

        /// <summary>
        /// Text of a resource embedded in this program under its file name, e.g. "eula.rtf".
        /// </summary>
        public static string GetResource(string name)
        {
            using (Stream s = typeof(Util).Assembly.GetManifestResourceStream(typeof(Util).Namespace + "." + name))
            {
                if (s == null)
                    throw new FileNotFoundException(name);
                using (StreamReader reader = new StreamReader(s))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static void SafelyShowControl(Control control, bool visible)
        {
            if (control.InvokeRequired)
                control.Invoke(new SetControlPtr(SafelyShowControl), control, visible);
            else
                control.Visible = visible;
        }

        public static void SafelyEnableControl(Control control, bool enabled)
        {
            if (control.InvokeRequired)
                control.Invoke(new SetControlPtr(SafelyEnableControl), control, enabled);
            else
                control.Enabled = enabled;
        }

        public static void SafelySetText(Control control, string text)
        {
            if (control.InvokeRequired)
                control.Invoke(new SetTextPtr(SafelySetText), control, text);
            else
                control.Text = text;
        }
    }
}
