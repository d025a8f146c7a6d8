using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// Base of the numeric editors (CurrencyEditor): a text box whose value is kept as a plain value string (digits and
    /// '.', sign apart) and shown formatted with formatString in CultureInfo. Typing, Delete, Backspace and
    /// Ctrl+C/V/X/Z/Y go to the editor's Insert/Delete/Backspace/CtrlC/CtrlV/CtrlX/Undo/Redo; "-" flips the sign.
    /// Edits are kept as <see cref="EditorState"/>s for undo.
    /// </summary>
    public abstract class InputBase : TextBox
    {
        protected string valueString = "0";
        protected string baseFormatString = "n";
        protected string formatString = "n2";
        protected bool isLessThanZero;
        /// <summary>One more than the longest value string: 99999999999.99 has 14 characters.</summary>
        protected int decimalPossibleChars = 15;
        protected readonly EditorStateManager manager = new EditorStateManager();
        private int decimalPlaces = 2;

        public event ValueChangingEditorEventHandler ValueChanging;
        public event ValueChangedEditorEventHandler ValueChanged;

        public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;

        public decimal Maximum { get; set; } = 99999999999.99M;

        /// <summary>The value before the last edit.</summary>
        public decimal LastValue { get; protected set; }

        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set
            {
                decimalPlaces = value;
                formatString = baseFormatString + value;
                ParseValue();
            }
        }

        public bool HasSeparator => DecimalPlaces > 0;

        public string ValueString
        {
            get { return valueString; }
            set { valueString = value; }
        }

        /// <summary>The value string read back, with the sign.</summary>
        public decimal Value
        {
            get
            {
                decimal value;
                if (!decimal.TryParse(valueString, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                    return 0;
                return isLessThanZero ? -value : value;
            }
            set
            {
                isLessThanZero = value < 0;
                valueString = Math.Round(Math.Abs(value), DecimalPlaces).ToString("F" + DecimalPlaces, CultureInfo.InvariantCulture);
                ParseValue();
            }
        }

        public virtual string SeparatorChar => CultureInfo.NumberFormat.NumberDecimalSeparator;

        /// <summary>The text in which positions are counted.</summary>
        protected virtual string GetPureText()
        {
            return Text;
        }

        protected virtual bool ParseValue()
        {
            return SetFormattedText();
        }

        protected virtual bool SetFormattedText()
        {
            Text = string.Format(CultureInfo, "{0:" + formatString + "}", Value);
            return true;
        }

        public virtual void Undo()
        {
            Restore(manager.Undo());
        }

        public virtual void Redo()
        {
            Restore(manager.Redo());
        }

        public virtual void Insert(string insertion)
        {
            SaveState(EditorStateType.Insert);
            SelectedText = insertion;
            SelectionStart += insertion.Length;
            SelectionLength = 0;
        }

        public virtual void Delete()
        {
            if (SelectionLength == 0 && SelectionStart < Text.Length)
                SelectionLength = 1;
            SaveState(EditorStateType.Delete);
            SelectedText = string.Empty;
        }

        public virtual void Backspace()
        {
            if (SelectionLength == 0 && SelectionStart > 0)
            {
                SelectionStart -= 1;
                SelectionLength = 1;
            }
            SaveState(EditorStateType.Delete);
            SelectedText = string.Empty;
        }

        protected virtual void CtrlC()
        {
            if (SelectionLength > 0)
                Clipboard.SetText(SelectedText);
        }

        /// <summary>Called after the editor pasted: the result becomes an undo step.</summary>
        protected virtual void CtrlV()
        {
            SaveState(EditorStateType.Insert);
        }

        /// <summary>Called before the editor cuts: the text before the cut becomes an undo step.</summary>
        protected virtual void CtrlX()
        {
            SaveState(EditorStateType.Delete);
        }

        protected virtual void OnValueChanging(ValueChangingEditorEventArgs e)
        {
            ValueChanging?.Invoke(this, e);
        }

        protected virtual void OnValueChanged(ValueChangedEditorEventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Removes length characters of the value string from start: integer digits go, fraction digits become '0' so
        /// the decimal places stay, the separator stays. ParseValue follows when parse is true.
        /// </summary>
        protected void RemoveRange(int start, int length, string value, string separator, bool parse)
        {
            StringBuilder result = new StringBuilder();
            int separatorAt = value.IndexOf('.');
            for (int i = 0; i < value.Length; i++)
            {
                bool removed = i >= start && i < start + length;
                bool isSeparator = value[i] == '.' || value[i].ToString() == separator;
                if (!removed || isSeparator)
                    result.Append(value[i]);
                else if (separatorAt >= 0 && i > separatorAt)
                    result.Append('0');
            }
            valueString = result.Length == 0 || result[0] == '.' ? "0" + result : result.ToString();
            if (parse)
                ParseValue();
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = true;
            if (e.Text == "-")
                isLessThanZero = !isLessThanZero;
            if (e.Text.Length > 0)
                Insert(e.Text);
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            e.Handled = true;
            if (e.Key == Key.Delete) Delete();
            else if (e.Key == Key.Back) Backspace();
            else if (e.Key == Key.Space) Insert(" ");
            else if (control && e.Key == Key.C) CtrlC();
            else if (control && e.Key == Key.V) CtrlV();
            else if (control && e.Key == Key.X) CtrlX();
            else if (control && e.Key == Key.Z) Undo();
            else if (control && e.Key == Key.Y) Redo();
            else e.Handled = false;
            base.OnPreviewKeyDown(e);
        }

        private void SaveState(EditorStateType type)
        {
            manager.SaveChanges(new EditorState { SelectionStart = SelectionStart, SelectionLength = SelectionLength, StateType = type, Text = Text, Value = Value });
        }

        private void Restore(EditorState state)
        {
            if (state == null)
                return;
            Value = state.Value;
            SelectionStart = state.SelectionStart;
            SelectionLength = state.SelectionLength;
        }
    }

    /// <summary>The editor's text, value and selection at one step.</summary>
    public class EditorState
    {
        public EditorStateType StateType { get; set; }
        public string Text { get; set; }
        public decimal Value { get; set; }
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }
    }

    /// <summary>The undo list: SaveChanges adds a step (dropping any undone ones), Undo/Redo move one step and return it.</summary>
    public class EditorStateManager
    {
        private readonly List<EditorState> states = new List<EditorState>();
        private int current = -1;

        public void SaveChanges(EditorState state)
        {
            states.RemoveRange(current + 1, states.Count - current - 1);
            states.Add(state);
            current = states.Count - 1;
        }

        public EditorState GetState()
        {
            return current >= 0 ? states[current] : null;
        }

        public EditorState Undo()
        {
            if (current <= 0)
                return null;
            current--;
            return states[current];
        }

        public EditorState Redo()
        {
            if (current >= states.Count - 1)
                return null;
            current++;
            return states[current];
        }
    }
}
