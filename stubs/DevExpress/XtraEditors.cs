// Stands in for DevExpress.XtraEditors (.Repository, .Controls): the cell editor settings of the grids and trees, and the plain WinForms controls they edit with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, Plus, Minus, Delete, OK, Undo, Redo, Search, Clear, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum StyleIndeterminate { Unchecked, Inactive, Grayed }
    public enum CheckStyles { Standard, Radio, Style1, Style2, UserDefined }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Visible = true; Enabled = true; }
        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }
        public int Index { get; internal set; }
        internal string Text
        {
            get
            {
                // A predefined kind is shown as a short caption ("...", "+", "-", "x", "OK", or
                // "v" for any other kind) instead of the glyph image DevExpress paints.
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Ellipsis: return "...";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: case ButtonPredefines.Delete: return "-";
                    case ButtonPredefines.Close: case ButtonPredefines.Clear: return "x";
                    case ButtonPredefines.OK: return "OK";
                    default: return "v";
                }
            }
        }
    }

    public class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
        public int Add(EditorButton button) { button.Index = List.Count; return List.Add(button); }
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() { ImageIndex = -1; }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public ImageComboBoxItem(object value) : this(Convert.ToString(value), value, -1) { }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description ?? Convert.ToString(Value); }
    }

    public class ImageComboBoxItemCollection : CollectionBase
    {
        public ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } }
        public int Add(ImageComboBoxItem item) { return List.Add(item); }
        public void AddRange(ImageComboBoxItem[] items) { foreach (ImageComboBoxItem i in items) Add(i); }
        /// <summary>The item whose value matches (compared as text, so 1 and 1L and "1" match).</summary>
        public ImageComboBoxItem GetItem(object value)
        {
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            foreach (ImageComboBoxItem i in List)
                if (Equals(i.Value, value) || Convert.ToString(i.Value, CultureInfo.InvariantCulture) == s) return i;
            return null;
        }
    }

    public class ComboBoxItemCollection : CollectionBase
    {
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Add(object item) { return List.Add(item); }
        public void AddRange(object[] items) { foreach (object o in items) List.Add(o); }
        public void Remove(object item) { List.Remove(item); }
        public bool Contains(object item) { return List.Contains(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        public void Insert(int index, object item) { List.Insert(index, item); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a cell editor, shared by the columns whose ColumnEdit names it.
    /// CreateEditor makes the plain WinForms control the grid or tree puts over the cell.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public bool AutoHeight { get; set; } = true;
        public object Tag { get; set; }
        public Utils.AppearanceObject Appearance { get; } = new Utils.AppearanceObject();
        public void BeginInit() { }
        public void EndInit() { }

        public event EventHandler Click;
        public event EventHandler Enter;
        public event EventHandler Leave;
        public event CancelEventHandler Validating;
        public event EventHandler EditValueChanged;

        /// <summary>The text shown in a cell for a value.</summary>
        public virtual string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            return Convert.ToString(value);
        }

        /// <summary>Makes the control that edits one cell; the caller places it and reads EditorValue back.</summary>
        public virtual Control CreateEditor(object value)
        {
            // The base item edits a cell in a plain TextBox that holds GetDisplayText of the
            // value, and GetEditorValue reads the cell back as text. DevExpress's CreateEditor
            // takes no value and returns its own BaseEdit editor.
            var t = new TextBox();
            t.Text = GetDisplayText(value);
            t.ReadOnly = ReadOnly;
            Hook(t);
            return t;
        }

        /// <summary>The value an editor made by CreateEditor holds now.</summary>
        public virtual object GetEditorValue(Control editor, object oldValue)
        {
            return editor.Text;
        }

        internal void Hook(Control c)
        {
            c.Click += (s, e) => { if (Click != null) Click(s, e); };
            c.Enter += (s, e) => { if (Enter != null) Enter(s, e); };
            c.Leave += (s, e) => { if (Leave != null) Leave(s, e); };
            c.Validating += (s, e) => { if (Validating != null) Validating(s, e); };
            c.TextChanged += (s, e) => { if (EditValueChanged != null) EditValueChanged(s, e); };
        }
        internal void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public int Add(RepositoryItem item) { return List.Add(item); }
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) List.Add(i); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
        public char PasswordChar { get; set; }
        public override Control CreateEditor(object value)
        {
            var t = (TextBox)base.CreateEditor(value);
            if (MaxLength > 0) t.MaxLength = MaxLength;
            if (PasswordChar != '\0') t.PasswordChar = PasswordChar;
            return t;
        }
    }

    /// <summary>A text box with buttons; a click on a button raises ButtonClick and ButtonPressed.</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        internal void RaiseButton(object sender, EditorButton b)
        {
            if (ButtonPressed != null) ButtonPressed(sender, new ButtonPressedEventArgs(b));
            if (ButtonClick != null) ButtonClick(sender, new ButtonPressedEventArgs(b));
        }

        public override Control CreateEditor(object value)
        {
            var p = new ButtonEditPanel();
            var t = (TextBox)base.CreateEditor(value);
            t.ReadOnly = ReadOnly || TextEditStyle != TextEditStyles.Standard;
            t.Dock = DockStyle.Fill;
            p.TextBox = t;
            p.Controls.Add(t);
            for (int i = Buttons.Count - 1; i >= 0; i--)
            {
                EditorButton eb = Buttons[i];
                if (!eb.Visible) continue;
                var b = new Button { Text = eb.Text, Width = 22, Dock = DockStyle.Right, Enabled = eb.Enabled, TabStop = false, Tag = eb };
                b.Click += (s, e) => { RaiseButton(p, eb); if (!p.IsDisposed && p.TextBox != null && p.TextBox.CanFocus) p.TextBox.Focus(); };
                p.Controls.Add(b);
            }
            return p;
        }
        public override object GetEditorValue(Control editor, object oldValue)
        {
            var p = editor as ButtonEditPanel;
            return p != null ? p.TextBox.Text : editor.Text;
        }
    }

    /// <summary>The in-place button edit: a text box with its buttons.</summary>
    public class ButtonEditPanel : Panel
    {
        public TextBox TextBox { get; internal set; }
        public override string Text { get { return TextBox == null ? "" : TextBox.Text; } set { if (TextBox != null) TextBox.Text = value; } }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (TextBox != null) TextBox.Focus(); }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { ShowDropDown = ShowDropDown.SingleClick; }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public ShowDropDown ShowDropDown { get; set; }
        /// <summary>
        /// DropDownRows is never read in this stub, so the WinForms list keeps its own height. In
        /// DevExpress it sets how many rows the drop-down shows.
        /// </summary>
        public int DropDownRows { get; set; } = 7;

        public override Control CreateEditor(object value)
        {
            var c = new ComboBox();
            c.DropDownStyle = (TextEditStyle == TextEditStyles.Standard && !ReadOnly) ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            foreach (object o in Items) c.Items.Add(o);
            string s = GetDisplayText(value);
            int ix = -1;
            for (int i = 0; i < c.Items.Count; i++) if (Convert.ToString(c.Items[i]) == s) ix = i;
            if (c.DropDownStyle == ComboBoxStyle.DropDownList) { if (ix >= 0) c.SelectedIndex = ix; }
            else c.Text = s;
            c.DropDown += (sn, e) =>
            {
                RaiseButton(c, Buttons.Count > 0 ? Buttons[0] : new EditorButton(ButtonPredefines.Combo));
                if (ShowDropDown == ShowDropDown.Never || ReadOnly)
                    c.BeginInvoke(new MethodInvoker(() => c.DroppedDown = false));
            };
            c.SelectedIndexChanged += (sn, e) => RaiseEditValueChanged(c);
            Hook(c);
            return c;
        }
        public override object GetEditorValue(Control editor, object oldValue)
        {
            var c = (ComboBox)editor;
            return c.SelectedItem != null && c.DropDownStyle == ComboBoxStyle.DropDownList ? c.SelectedItem : c.Text;
        }
    }

    /// <summary>A combo whose items each carry a value, a description and an image index.</summary>
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }

        public override string GetDisplayText(object value)
        {
            ImageComboBoxItem i = Items.GetItem(value);
            return i != null ? i.Description : base.GetDisplayText(value);
        }
        public Image GetImage(object value)
        {
            ImageComboBoxItem i = Items.GetItem(value);
            // Only an ImageList in SmallImages gives an image here; any other image source gives
            // none. DevExpress also accepts its own image collections.
            var il = SmallImages as ImageList;
            if (i == null || il == null || i.ImageIndex < 0 || i.ImageIndex >= il.Images.Count) return null;
            return il.Images[i.ImageIndex];
        }
        public override Control CreateEditor(object value)
        {
            var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (ImageComboBoxItem i in Items) c.Items.Add(i);
            c.SelectedItem = Items.GetItem(value);
            c.SelectedIndexChanged += (sn, e) => RaiseEditValueChanged(c);
            Hook(c);
            return c;
        }
        public override object GetEditorValue(Control editor, object oldValue)
        {
            var i = ((ComboBox)editor).SelectedItem as ImageComboBoxItem;
            return i != null ? i.Value : oldValue;
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        /// <summary>
        /// IsFloatValue is never read in this stub, so the NumericUpDown keeps its default of no
        /// decimal places whatever this says. In DevExpress it decides whether the editor takes
        /// fractions.
        /// </summary>
        public bool IsFloatValue { get; set; } = true;
        public decimal Increment { get; set; } = 1;

        public override Control CreateEditor(object value)
        {
            var n = new NumericUpDown();
            bool ranged = MaxValue > MinValue;
            n.Minimum = ranged ? MinValue : decimal.MinValue;
            n.Maximum = ranged ? MaxValue : decimal.MaxValue;
            n.Increment = Increment;
            n.ReadOnly = ReadOnly;
            decimal d;
            if (value != null && !(value is DBNull) && decimal.TryParse(Convert.ToString(value), out d))
                n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, d));
            else n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, 0));
            n.ValueChanged += (s, e) => RaiseEditValueChanged(n);
            Hook(n);
            return n;
        }
        public override object GetEditorValue(Control editor, object oldValue)
        {
            var n = (NumericUpDown)editor;
            decimal d;
            if (decimal.TryParse(n.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) return Math.Max(n.Minimum, Math.Min(n.Maximum, d));
            return n.Value;
        }
    }

    /// <summary>A check box cell: toggles between ValueChecked and ValueUnchecked on a click.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public string Caption { get; set; }
        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        public override string GetDisplayText(object value) { return IsChecked(value) ? "Checked" : "Unchecked"; }

        public bool IsChecked(object value)
        {
            // Null and DBNull always read as unchecked here, whatever NullStyle or AllowGrayed
            // say, and ValueGrayed is never matched. DevExpress can show such values in the
            // indeterminate state.
            if (value == null || value is DBNull) return false;
            if (Equals(value, ValueChecked)) return true;
            if (value is bool) return (bool)value && !Equals(ValueChecked, false);
            string a = Convert.ToString(value, CultureInfo.InvariantCulture), b = Convert.ToString(ValueChecked, CultureInfo.InvariantCulture);
            if (a == b) return true;
            decimal x, y;
            if (decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out x) && decimal.TryParse(b, NumberStyles.Any, CultureInfo.InvariantCulture, out y)) return x == y;
            if (ValueChecked is bool && (bool)ValueChecked && decimal.TryParse(a, NumberStyles.Any, CultureInfo.InvariantCulture, out x)) return x != 0;
            return false;
        }

        /// <summary>The value a click turns the cell into.</summary>
        public object Toggle(object value) { return IsChecked(value) ? ValueUnchecked : ValueChecked; }

        public void RaiseCheckedChanged(object sender)
        {
            if (CheckedChanged != null) CheckedChanged(sender, EventArgs.Empty);
            if (CheckStateChanged != null) CheckStateChanged(sender, EventArgs.Empty);
            RaiseEditValueChanged(sender);
        }

        public override Control CreateEditor(object value)
        {
            var c = new CheckBox { Checked = IsChecked(value), Text = Caption ?? "", Enabled = !ReadOnly };
            c.CheckedChanged += (s, e) => RaiseCheckedChanged(c);
            Hook(c);
            return c;
        }
        public override object GetEditorValue(Control editor, object oldValue) { return ((CheckBox)editor).Checked ? ValueChecked : ValueUnchecked; }
    }

    /// <summary>Shows a number (0 to Maximum) as a bar; not editable.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public bool PercentView { get; set; } = true;

        public double Fraction(object value)
        {
            double d;
            if (value == null || value is DBNull || !double.TryParse(Convert.ToString(value), out d)) return 0;
            if (Maximum <= Minimum) return 0;
            return Math.Max(0, Math.Min(1, (d - Minimum) / (Maximum - Minimum)));
        }
        public override string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return "";
            return PercentView ? Math.Round(Fraction(value) * 100) + "%" : Convert.ToString(value);
        }
        /// <summary>
        /// No in-place control is made for a progress bar here, so its cells are only painted.
        /// DevExpress creates a ProgressBarControl for this item.
        /// </summary>
        public override Control CreateEditor(object value) { return null; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>Draws a cell the way its repository item shows values, with plain WinForms painting.</summary>
    public static class CellPainter
    {
        public static void Paint(Graphics g, Rectangle r, Repository.RepositoryItem item, object value, Font font, Color fore, Color back)
        {
            var check = item as Repository.RepositoryItemCheckEdit;
            var bar = item as Repository.RepositoryItemProgressBar;
            var icb = item as Repository.RepositoryItemImageComboBox;
            if (check != null)
            {
                int s = Math.Min(13, r.Height - 2);
                var cr = new Rectangle(r.X + (r.Width - s) / 2, r.Y + (r.Height - s) / 2, s, s);
                ControlPaint.DrawCheckBox(g, cr, (check.IsChecked(value) ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
                return;
            }
            if (bar != null)
            {
                var br = Rectangle.Inflate(r, -2, -3);
                g.DrawRectangle(SystemPens.ControlDark, br);
                int w = (int)((br.Width - 1) * bar.Fraction(value));
                if (w > 0) g.FillRectangle(Brushes.LightGreen, br.X + 1, br.Y + 1, w, br.Height - 1);
                if (bar.ShowTitle) TextRenderer.DrawText(g, bar.GetDisplayText(value), font, br, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                return;
            }
            string text = item != null ? item.GetDisplayText(value) : (value == null || value is DBNull ? "" : Convert.ToString(value));
            if (icb != null)
            {
                Image im = icb.GetImage(value);
                if (im != null)
                {
                    g.DrawImage(im, r.X + 1, r.Y + (r.Height - Math.Min(16, r.Height)) / 2, Math.Min(16, im.Width), Math.Min(16, r.Height));
                    r = new Rectangle(r.X + 18, r.Y, Math.Max(0, r.Width - 18), r.Height);
                }
            }
            TextRenderer.DrawText(g, text, font, r, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
        }
    }
}
