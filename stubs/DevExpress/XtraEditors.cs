// Stand-in for the DevExpress WinForms editors (XtraEditors, Utils, LookAndFeel), which no
// package registry here serves: only the types and members that the status window uses, built on
// plain WinForms controls. Each editor shows and edits its EditValue and raises EditValueChanged
// (CheckEdit also CheckedChanged) when the value changes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, HideTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }
}

namespace DevExpress.XtraEditors
{
    public class MaskProperties
    {
        public string EditMask { get; set; }
    }

    /// <summary>
    /// An editor's Properties: what the designer sets, applied to the editor at EndInit.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        private readonly Action apply;

        public RepositoryItem(Action apply)
        {
            this.apply = apply;
        }

        /// <summary>
        /// Buttons are kept in this stub but never drawn, unlike the real editor, which shows a
        /// button for each.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public string Caption { get; set; }
        public bool IsFloatValue { get; set; } = true;
        public MaskProperties Mask { get; } = new MaskProperties();
        public decimal MaxValue { get; set; }
        public List<object> Items { get; } = new List<object>();
        public TextEditStyles TextEditStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Properties reach the inner control only here, so a property set after EndInit has no
            // effect until EndInit runs again, unlike DevExpress, where a change to Properties
            // shows at once.
            apply();
        }
    }

    /// <summary>
    /// An editor that holds a value and shows it in one inner WinForms control.
    /// </summary>
    public abstract class BaseEdit : Control
    {
        private object edit_value;
        private bool showing;

        protected BaseEdit(Control inner)
        {
            Properties = new RepositoryItem(ApplyProperties);
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
        }

        public RepositoryItem Properties { get; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return edit_value; }
            set
            {
                value = Convert(value);
                if (Equals(edit_value, value))
                    return;
                edit_value = value;
                showing = true;
                try
                {
                    ShowValue();
                }
                finally
                {
                    showing = false;
                }
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// For the inner control: the person changed the shown value.
        /// </summary>
        protected void Edited(object value)
        {
            if (!showing)
                EditValue = value;
        }

        protected virtual object Convert(object value)
        {
            return value;
        }

        protected virtual void ApplyProperties()
        {
        }

        protected abstract void ShowValue();
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox box;

        public TextEdit() : this(new TextBox())
        {
        }

        private TextEdit(TextBox box) : base(box)
        {
            this.box = box;
            box.TextChanged += (sender, e) => Edited(box.Text);
        }

        protected override void ShowValue()
        {
            box.Text = EditValue == null ? string.Empty : EditValue.ToString();
        }
    }

    public class ComboBoxEdit : BaseEdit
    {
        private readonly ComboBox box;

        public ComboBoxEdit() : this(new ComboBox())
        {
        }

        private ComboBoxEdit(ComboBox box) : base(box)
        {
            this.box = box;
            box.SelectedIndexChanged += (sender, e) => Edited(box.SelectedItem);
        }

        protected override void ApplyProperties()
        {
            box.DropDownStyle = Properties.TextEditStyle == TextEditStyles.HideTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            box.Items.Clear();
            box.Items.AddRange(Properties.Items.ToArray());
            ShowValue();
        }

        protected override void ShowValue()
        {
            // An EditValue that is not among Items clears the selection in this stub, unlike the
            // real ComboBoxEdit, which shows any value as its text.
            box.SelectedIndex = EditValue == null ? -1 : box.Items.IndexOf(EditValue);
        }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box;

        public CheckEdit() : this(new CheckBox())
        {
        }

        private CheckEdit(CheckBox box) : base(box)
        {
            this.box = box;
            box.CheckedChanged += (sender, e) => Edited(box.Checked);
        }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
            set { EditValue = value; }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void ApplyProperties()
        {
            box.Text = Properties.Caption;
        }

        protected override void ShowValue()
        {
            box.Checked = Checked;
        }
    }

    public class SpinEdit : BaseEdit
    {
        private readonly NumericUpDown box;

        public SpinEdit() : this(new NumericUpDown())
        {
        }

        private SpinEdit(NumericUpDown box) : base(box)
        {
            this.box = box;
            box.ValueChanged += (sender, e) => Edited(box.Value);
        }

        /// <summary>
        /// The value as the mask shows it; "N00" gives a whole number such as "30".
        /// </summary>
        public override string Text
        {
            get { return EditValue == null ? string.Empty : ((decimal)EditValue).ToString(Properties.Mask.EditMask); }
            set { EditValue = value; }
        }

        protected override object Convert(object value)
        {
            return value == null ? null : (object)System.Convert.ToDecimal(value);
        }

        protected override void ApplyProperties()
        {
            box.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            // MaxValue becomes a hard upper bound here, so a MaxValue of 0 allows only 0, unlike
            // the DevExpress SpinEdit, which treats 0 for both MinValue and MaxValue as no limit.
            box.Maximum = Properties.MaxValue;
            ShowValue();
        }

        protected override void ShowValue()
        {
            if (EditValue != null)
                box.Value = Math.Min(Math.Max((decimal)EditValue, box.Minimum), box.Maximum);
        }
    }

    public class TimeEdit : BaseEdit
    {
        private readonly DateTimePicker box;

        public TimeEdit() : this(new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true })
        {
        }

        private TimeEdit(DateTimePicker box) : base(box)
        {
            this.box = box;
            box.ValueChanged += (sender, e) => Edited(box.Value);
        }

        public DateTime Time
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override void ShowValue()
        {
            if (EditValue is DateTime)
                box.Value = (DateTime)EditValue;
        }
    }

    /// <summary>
    /// Sizes itself to its text, as the DevExpress label does.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // Appearance.BackColor is applied only at EndInit and LookAndFeel is never read in
            // this stub, unlike the real GroupControl, which paints with both.
            if (Appearance.Options.UseBackColor)
                BackColor = Appearance.BackColor;
        }
    }
}
