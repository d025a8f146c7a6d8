/*
 * A currency input control built on InputBase that keeps two forms of the number: a digit string
 * with '.' as separator, parsed with the invariant culture, and the on-screen Text, formatted with
 * the editor's culture and the "c" format. Each edit (Insert, Delete, Backspace, paste) maps the
 * caret in Text to an index in that digit string through StringUtility, changes the string there,
 * then calls ParseValue, which rebuilds Text and wraps negative values in parentheses. Edits raise
 * a cancelable ValueChanging, where cancelling calls Undo, and then ValueChanged. The manager
 * stores EditorState snapshots for Undo and Redo. The isBackSpace flag is shared between
 * Backspace, CtrlV and Delete(bool) to control where the caret ends up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;

namespace RalleLio.WPF.Controls
{
    /// <summary>
    /// A currency editor that allow the editing of currency values.
    /// </summary>
    [ToolboxItem(true)]
    public class CurrencyEditor : InputBase
    {
        #region Fields

        /// <summary>
        /// Set only around a call to Delete(bool), so its final step does not move the caret one
        /// extra place to the right.
        /// </summary>
        private bool isBackSpace;
        /// <summary>
        /// Digits of the last copied selection with the separator removed; written by CtrlC.
        /// </summary>
        private string savedValueString = "";

        #endregion

        #region Public

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyEditor"/> class.
        /// </summary>
        public CurrencyEditor()
        {
            baseFormatString = "c";
            // With DecimalPlaces of 2 this gives "c2", so SetFormattedText builds the pattern
            // "{0:c2}".
            formatString = baseFormatString + DecimalPlaces;
            InitialInitialization();
        }

        /// <summary>
        /// Returns the string used as the currency decimal separator.
        /// </summary>
        public override string SeparatorChar
        {
            get { return CultureInfo.NumberFormat.CurrencyDecimalSeparator; }
        }
        #endregion

        #region Private

        #region Parsing

        #region InitialInitialization

        /// <summary>
        /// Gives the editor a parsable starting value: parsing is retried until it succeeds, and an
        /// empty or zero value falls back to "0".
        /// </summary>
        private void InitialInitialization()
        {
            bool res = false;
            string NullValue = "0";
            res = SubsctractValueCharsUntilParseIsDone(res, NullValue);
        }

        #endregion

        /// <summary>
        /// Each pass parses valueString. If that fails, one trailing character is dropped and the
        /// parse is tried again. The loop ends when a parse succeeds or when ParseEmptyValue has
        /// put "0" in place. It is the only exit for a string that never parses, because the string
        /// shrinks until it is empty.
        /// </summary>
        private bool SubsctractValueCharsUntilParseIsDone(bool res, string NullValue)
        {
            while (res == false)
            {
                res = ParseValue();
                bool shouldBreak = false;
                ParseEmptyValue(ref res, NullValue, ref shouldBreak);
                if (res)
                {
                    shouldBreak = true;
                }
                if (shouldBreak) { break; }
                valueString = valueString.Substring(0, valueString.Length - 1);
            }
            return res;
        }

        private void ParseEmptyValue(ref bool res, string NullValue, ref bool shouldBreak)
        {
            // An empty string or a zero Value is replaced by NullValue and parsed once more, and
            // the caller's loop is told to stop whatever that parse returns.
            if (valueString.Length == 0 || Value == 0)
            {
                valueString = NullValue;
                res = ParseValue();
                shouldBreak = true;
            }
        }

        /// <summary>
        /// The returned flag becomes true only through IsValueParsed's length check; the
        /// decimal.TryParse result can only set it to false, which it already is.
        /// </summary>
        private bool TryParse()
        {
            int digitsToSeparator = 0;
            bool tryParse = false;
            decimal res;
            if (!decimal.TryParse(valueString, NumberStyles.Any, CultureInfo.InvariantCulture, out res))
            {
                tryParse = false;
            }
            IsValueParsed(ref  digitsToSeparator, ref  tryParse);
            
            return tryParse;
        }

        /// <summary>
        /// Each character of the currency symbol becomes an 'X', so "$" gives "X" and a
        /// two-character symbol gives "XX". The length of the text stays the same, so caret and
        /// selection indices still match Text, while the symbol's own characters no longer look
        /// like part of the number.
        /// </summary>
        protected override string GetPureText()
        {
            string retText = base.GetPureText();
            string symbol = CultureInfo.NumberFormat.CurrencySymbol;
            string symbolText = string.Empty;
            for (int i = 0; i < symbol.Length; i++)
            {
                symbolText +="X";
            }
            retText = retText.Replace(symbol, symbolText);
            return retText;
        }
        
        /// <summary>
        /// Formatting runs only when the length check passes and valueString is not empty; an empty
        /// string returns false at once and skips the parenthesis step. Otherwise the parentheses
        /// are added or removed even when formatting failed, so they always follow isLessThanZero.
        /// For example "$5.00" becomes "($5.00)" when negative, and the first and last characters
        /// are stripped again when it is not.
        /// </summary>
        protected override bool ParseValue()
        {
            bool isParsed = false;
            bool tryParse = TryParse();
            if (tryParse)
            {
                if (string.IsNullOrEmpty(valueString))
                {
                    return isParsed;
                }
                
                isParsed = SetFormattedText();
            }
            if (isLessThanZero)
            {
                if (Text.Length>0)
                {
                    if (Text[0].ToString() != "(")
                    {
                        Text = Text.Insert(0, "(");                     
                        Text = Text.Insert(Text.Length, ")");
                        
                    }
                }
                
            }
            else
            {
                if (Text.Length > 0)
                {
                    if (Text[0].ToString() == "(")
                    {
                        Text = Text.Substring(1);
                        Text = Text.Substring(0, Text.Length - 1);
                    }
                }
            }
            return isParsed;
        }

        private void IsValueParsed(ref int digitsToSeparator, ref bool tryParse)
        {
            // The check below reduces to valueString.Length < decimalPossibleChars, because
            // digitsToSeparator appears on both sides. If decimalPossibleChars were 15, a
            // 14-character string would pass and a 15-character one would fail.
            digitsToSeparator = StringUtility.GetDigitsToSeparator(digitsToSeparator, valueString);
            if (digitsToSeparator < decimalPossibleChars - valueString.Length + digitsToSeparator)
            {
                tryParse = true;
            }
        }

        /// <summary>
        /// The digit string is read with the invariant culture, so its separator must be '.'. It is
        /// then written with the editor's culture. For example "1234.50" with "c2" under en-US
        /// gives "$1,234.50". Any exception from parsing or formatting, such as an overflow, rolls
        /// back to the last undo state and returns false.
        /// </summary>
        protected override bool SetFormattedText()
        {
            try
            {
                string format = "{0:" + formatString + "}";
                decimal theValue = decimal.Parse(valueString, CultureInfo.InvariantCulture);
                Text = string.Format(CultureInfo, format, theValue);
                decimal val = theValue;
                if (isLessThanZero)
                {
                    val = -val;
                }
            }
            catch (Exception)
            {
                Undo();
                return false;
            }
            return true;
        }
        #endregion

        #region Black Magic Methods

        #region Undo/Redo

        /// <summary>
        /// Restores to the previous state.
        /// </summary>
        public override void Undo()
        {
            // A null state means there is nothing to undo and the editor is left as it is. Only
            // Value and the selection are restored; the state's Text is not assigned here.
            EditorState state = manager.Undo();
            if (state == null)
            {
                return;
            }
            Value = state.Value;           
            SelectionStart = state.SelectionStart;
            SelectionLength = state.SelectionLength;
        }

        /// <summary>
        /// Invokes the last undone action.
        /// </summary>
        public override void Redo()
        {
            // Mirrors Undo using the manager's redo side, and does nothing when it returns null.
            EditorState state = manager.Redo();
            if (state == null)
            {
                return;
            }
            Value = state.Value;
            SelectionStart = state.SelectionStart;
            SelectionLength = state.SelectionLength;
            
        }

        #endregion

        #region Delete Digit

        /// <summary>
        /// Works on indices into ValueString, not into Text. A position on '.' is moved to the
        /// digit before it. A digit in the fractional part, or in the whole part while the value is
        /// at most 99999999999.99, is overwritten with "0". Otherwise the character is removed.
        /// Example: "123.45" at index 4 gives "123.05".
        /// </summary>
        private void DeleteDigit(int position)
        {
            ValueString = StringUtility.GetValueString(GetPureText(), SeparatorChar, HasSeparator);
            string stringValue = ValueString;
            if (position >= stringValue.Length || position < 0)
            {
                return;
            }
            char oldAtPos = stringValue[position];
            
            bool insertDigit = false;
            if (oldAtPos.Equals('.'))
            {
                position--;
            }
            InsertType type = StringUtility.GetInsertTypeByPositionInValue(position, SeparatorChar, GetPureText(), HasSeparator);
            decimal value;
            if (decimal.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                decimal max = 99999999999.99M;
                if (value <= max && type == InsertType.BeforeSeparator)
                {
                    insertDigit = true;
                }
            }
            if (type == InsertType.AfterSeparator)
            {
                insertDigit = true;
            }
            if (!insertDigit)
            {
                string rightPart = stringValue.Substring(0, position);
                string leftPart = stringValue.Substring(position + 1);
                string res = rightPart + leftPart;
                ValueString = res;
            }
            else
            {
                string rightPart1 = stringValue.Substring(0, position);
                string middlePart = "0";
                string leftPart1 = stringValue.Substring(position + 1);
                string res1 = rightPart1 + middlePart + leftPart1;
                ValueString = res1;
            }
            ParseValue();
        }

        /// <summary>
        /// Either overwrites the character at position with digit, or inserts digit in front of it.
        /// With DecimalPlaces above zero, a position past the end is pulled back to the last
        /// character, so there is always a character to replace.
        /// </summary>
        private void InsertDigit(string digit, int position)
        {
            ValueString = StringUtility.GetValueString(GetPureText(), SeparatorChar, HasSeparator);
            string stringValue = ValueString;
            if (DecimalPlaces > 0)
            {
                if (position >= stringValue.Length)
                {
                    position = stringValue.Length - 1;
                }
            }
            char oldAtPos = '\0';
            if (position < stringValue.Length)
            {
                oldAtPos = stringValue[position];
            }
            
            bool insertDigit = false;
            bool wasDecimal = false;
            // Landing on '.' moves the write one place left. If that place turns out not to be
            // overwritten in the whole part, the position is moved back to the separator, so the
            // digit is inserted in front of it.
            if (oldAtPos.Equals('.'))
            {
                position--;
                wasDecimal = true;
            }
            InsertType type = StringUtility.GetInsertTypeByPositionInValue(position, SeparatorChar, GetPureText(), HasSeparator);
            decimal value;
            if (decimal.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                decimal max = 99999999999.99M;
                string format = "{0:" + formatString + "}";
                string valstring = string.Format(CultureInfo, format, value);
                string maximumString = string.Format(CultureInfo, format, Maximum);
                if (value <= max && type == InsertType.BeforeSeparator)
                {
                    insertDigit = true;
                } else if (wasDecimal)
                {
                    position++;
                }
            }
            if (type == InsertType.AfterSeparator)
            {
                insertDigit = true;
            }
            if (oldAtPos != '.')
            {
                // Once the string is within one character of decimalPossibleChars, a digit
                // overwrites instead of growing the string, unless the position is on the
                // separator.
                if (ValueString.Length >= decimalPossibleChars - 1)
                {
                    insertDigit = true;
                }
            }
            if (insertDigit)
            {
                // With no decimal places, an overwrite at or past index decimalPossibleChars - 1
                // is clamped to decimalPossibleChars - 2.
                if (position >= decimalPossibleChars - 1 && DecimalPlaces == 0)
                {
                    position = decimalPossibleChars - 2;
                }
                // Overwrite example: "12.34" at index 3 with '9' gives "12.94". The insert branch
                // below would give "12.934".
                string rightPart = stringValue.Substring(0, position);
                string middlePart = digit;
                string leftPart ="";
                if (position+1 < stringValue.Length)
                {
                    leftPart = stringValue.Substring(position + 1);
                }
                
                string res = rightPart + middlePart + leftPart;
                ValueString = res;
            }
            else
            {
                string rightPart = stringValue.Substring(0, position);
                string middlePart = digit;
                string leftPart = stringValue.Substring(position);
                string res = rightPart + middlePart + leftPart;
                ValueString = res;
            }
            
            ParseValue();
        }

        #endregion

        #region Validate

        private void Validate()
        {
           
        }

        #endregion

       #region Inserting
        #region Clipboard Methods
       /// <summary>
       /// Copies the characters of the current selection.
       /// </summary>
       protected override void CtrlC()
       {
           // The formatted selection goes to the clipboard unchanged. The digits of the same range
           // are also kept in savedValueString with the first '.' removed, so "1234.5" is stored
           // as "12345".
           int start = SelectionStart;
           Clipboard.SetData(DataFormats.Text, SelectedText);
           string newVal = StringUtility.GetValueString(GetPureText().Substring(this.SelectionStart, this.SelectionLength), SeparatorChar, HasSeparator);
           savedValueString = newVal;
           if (savedValueString.Contains("."))
           {
               int sepPos = savedValueString.IndexOf(".");
               savedValueString = savedValueString.Remove(sepPos,1);               
           }
           base.CtrlC();
       }

       /// <summary>
       /// Pastes the clipborad text over the current selection.
       /// </summary>
       protected override void CtrlV()
       {
           // Clipboard text is reduced to value digits with its first '.' removed, so "12.50" is
           // pasted as the digits 1, 2, 5 and 0. The current selection is deleted with isBackSpace
           // set so the caret is not pushed right. Each digit then goes through Insert one at a
           // time, which means digit filtering, change events and undo snapshots happen per digit.
           object data = Clipboard.GetData(DataFormats.Text);
           if (data == null)
           {
               return;
           }
           string dataString = data.ToString();
           if (dataString.Length > 0)
           {
               string pureString = StringUtility.GetValueString(dataString, SeparatorChar, HasSeparator);
               if (pureString.Contains("."))
               {
                   int sepPos = pureString.IndexOf(".");
                   pureString = pureString.Remove(sepPos, 1);
               }
               int start = SelectionStart;
               int firstDigit = StringUtility.GetSelectionInValue(start, Text, SeparatorChar, HasSeparator);
               int digits = StringUtility.GetSelectionLengthInValue(start, SelectionLength, Text, ".");
               isBackSpace = true;
               Delete(false);
               isBackSpace = false;
               for (int i = 0; i < pureString.Length; i++)
               {
                   Insert(pureString[i].ToString());
               }
           }
           
           
           base.CtrlV();
       }

       /// <summary>
       /// Copies the selection to the clipboard and then deletes the selected text.
       /// </summary>
       protected override void CtrlX()
       {
           // Copying runs before deleting, because the selection is still in place. Delete()
           // returns without removing anything when the caret is at the end of Text.
           base.CtrlX();
           CtrlC();
           Delete();
       }
        #endregion

       /// <summary>
       /// Inserts the specified string at the current insertion point. 
       /// </summary>
       /// <param name="insertion">The string to insert.</param>
       public override void Insert(string insertion) 
       {
           // With decimal places, a caret at the end of the text has no digit to overwrite, so the
           // insertion is ignored.
           if (SelectionStart == Text.Length && DecimalPlaces > 0) { return; }
           // A minus sign changes no digits; it re-parses so the parentheses match isLessThanZero.
           // The caret is put back because reformatting replaces Text.
           if (insertion.Equals("-"))
           {
               int savedPos = SelectionStart;
               ParseValue();                
               SelectionStart = savedPos;
               return;
           }
           LastValue = Value;
           EditorState state = new EditorState();
           // A snapshot of the state before editing is saved only when the manager holds none, so
           // the first edit can be undone back to the original text. The snapshot is taken before
           // the digit check, so a rejected insertion still leaves it in place.
           if (manager.GetState() == null)
           {
               state.SelectionLength = SelectionLength;
               state.SelectionStart = SelectionStart;
               state.StateType = EditorStateType.Insert;
               state.Text = Text;
               state.Value = Value;
               manager.SaveChanges(state);
           }
           for (int i = 0; i < insertion.Length; i++)
           {
               // One non-digit character rejects the whole insertion string, and nothing is
               // changed.
               if (!char.IsDigit(insertion[i]))
               {
                   return;
               }
           }
           decimal editorVal = Value;
           string currencySeparator = StringUtility.GetCurrencySeparator(CultureInfo);
           int start = this.SelectionStart;
           int digits = this.SelectionLength;
           ValueString = StringUtility.GetValueString(GetPureText(), currencySeparator, HasSeparator);
           int firstDigit = StringUtility.GetSelectionInValue(start, GetPureText(), SeparatorChar, HasSeparator);
           int editorSelectionLength = StringUtility.GetSelectionLengthInValue(start, digits, GetPureText(), SeparatorChar);
           int decimalDigits = StringUtility.GetDigitsToSeparator(0, ValueString);
           bool wasDecimal = false;
           
           if (DecimalPlaces > 0)
           {
               if (firstDigit >= ValueString.Length)
               {
                   firstDigit--;
               }
           }
           InsertType type;
           if (DecimalPlaces > 0)
           {
               // If the caret maps onto '.', and the value is not beyond the limit in the whole
               // part, InsertDigit writes one place to the left. wasDecimal is set so the caret
               // placement below is shifted one place left as well.
               if (ValueString[firstDigit] == '.')
               {
                   type = StringUtility.GetInsertTypeByPositionInValue(firstDigit, SeparatorChar, GetPureText(), HasSeparator);
                   decimal value;
                   if (decimal.TryParse(ValueString, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                   {
                       decimal max = 99999999999.99M;
                       if (value <= max && type == InsertType.BeforeSeparator)
                       {
                           wasDecimal = true;
                       }
                   } 
               }
           }
           
           // The selected range is cleared first, and then each digit is written at successive
           // value indices starting at firstDigit.
           RemoveRange(firstDigit, editorSelectionLength, ValueString, SeparatorChar, false);
           for (int i = 0; i < insertion.Length; i++)
           {
               string newValue = insertion[i].ToString();
               InsertDigit(newValue, firstDigit + i);
           }
           ValueChangingEditorEventArgs eventArgs = new ValueChangingEditorEventArgs(Value);
           OnValueChanging(eventArgs);
           if (eventArgs.Cancel)
           {
               Undo();
               return;
           }
           ValueChangedEditorEventArgs changed = new ValueChangedEditorEventArgs(Value);
           OnValueChanged(changed);
           if (wasDecimal)
           {
               firstDigit--;
           }
           // The caret goes to the text position of value index firstDigit + 1, which is one step
           // past the first written digit whatever the length of insertion. A state saved after
           // the edit lets Redo return to it.
           int positionInText = StringUtility.GetSelectionPositionFromValuePosition(firstDigit + 1, GetPureText(), SeparatorChar, HasSeparator);
           
           SelectionStart = positionInText;
           state = new EditorState();
           state.SelectionLength = SelectionLength;
           state.SelectionStart = SelectionStart;
           state.StateType = EditorStateType.Insert;
           state.Text = Text;
           state.Value = Value;
           manager.SaveChanges(state);
       }
       #endregion

       #region Deleting

        #region Delete Methods

       /// <summary>
       /// Moves the caret right until it is position characters from the end of Text, or until it
       /// reaches the end. With a Text length of 10 and position 3 it stops at 7. It never moves
       /// left, so a caret that is already nearer the end runs on to the end.
       /// </summary>
       private void SetPosition(int position)
       {
           while (Text.Length - SelectionStart != position)
           {
               if (SelectionStart + 1 > this.Text.Length)
               {
                   return;
               }
               SelectionStart += 1;
           }
       }
        #endregion

       /// <summary>
       /// deleteWithoutSelection forces at least one digit to be removed, which makes a Delete
       /// keypress with no selection delete the next digit. A start index past the end is pulled
       /// back to the last character. The range is removed with "." as separator because
       /// ValueString always uses '.'.
       /// </summary>
       private void Delete(bool deleteWithoutSelection)
       {
           LastValue = Value;
           int start = this.SelectionStart;
           int digits = this.SelectionLength;
           ValueString = StringUtility.GetValueString(GetPureText(), SeparatorChar, HasSeparator);
           int firstDigit = StringUtility.GetSelectionInValue(start, GetPureText(), SeparatorChar, HasSeparator);
           int editorSelectionLength = StringUtility.GetSelectionLengthInValue(start, digits, GetPureText(), SeparatorChar);
           if (deleteWithoutSelection)
           {
               editorSelectionLength = Math.Max(1, editorSelectionLength);
           }
           int decimalDigits = StringUtility.GetDigitsToSeparator(0, ValueString);
           
           if (firstDigit >= ValueString.Length)
           {
               firstDigit--;
           }
           RemoveRange(firstDigit, editorSelectionLength, ValueString, ".", false);
           ParseValue();
           ValueChangingEditorEventArgs eventArgs = new ValueChangingEditorEventArgs(Value);
           OnValueChanging(eventArgs);
           if (eventArgs.Cancel)
           {
               Undo();
               return;
           }
           ValueChangedEditorEventArgs changed = new ValueChangedEditorEventArgs(Value);
           OnValueChanged(changed);
           int positionInText = StringUtility.GetSelectionPositionFromValuePosition(firstDigit, GetPureText(), SeparatorChar, HasSeparator);
           SelectionStart = positionInText;
           if (DecimalPlaces > 0)
           {
               // In the fractional part a forward delete moves the caret one more place to the
               // right, while Backspace and paste leave it at the mapped position. If valueString
               // has no '.', IndexOf returns -1 and this condition always holds.
               if (firstDigit >= valueString.IndexOf('.'))
               {
                   if (!isBackSpace)
                   {
                       SelectionStart = SelectionStart + 1;
                   }
               }
           }
       }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Controls.Control.MouseLeftButtonUp"/> event, using the event data that is provided.
        /// </summary>
        /// <param name="mevent">Event data for the event.</param>
       protected override void OnMouseLeftButtonUp(MouseButtonEventArgs mevent)
        {
            base.OnMouseLeftButtonUp(mevent);
           // A click records a Selection snapshot, so undoing returns to the caret and selection
           // the user had chosen.
           EditorState state = new EditorState();
           state.SelectionLength = SelectionLength;
           state.SelectionStart = SelectionStart;
           state.StateType = EditorStateType.Selection;
           state.Text = Text;
           state.Value = Value;
           manager.SaveChanges(state);
       }

        /// <summary>
        /// Deletes the character in from the current insertion point.
        /// </summary>
       public override void Delete()
       {
           // At the end of the text there is nothing to delete, so no snapshot is saved. Otherwise
           // the state before the deletion is saved first so Undo can bring the digit back.
           if (Text.Length == SelectionStart)
           {
               return;
           }
           EditorState state = new EditorState();
           state.SelectionLength = SelectionLength;
           state.SelectionStart = SelectionStart;
           state.StateType = EditorStateType.Delete;
           state.Text = Text;
           state.Value = Value;
           manager.SaveChanges(state);
           
           Delete(true);

       }

        /// <summary>
        /// Deletes the character from the insertion point to the left. 
        /// </summary>
       public override void Backspace()
       {
           // The caret steps left onto the character to delete. If that is a non-digit other than
           // the decimal separator, such as a group separator, it steps once more. For example in
           // "$1,234" with the caret at 3, it moves to 2 (',') and then to 1, so "1" is deleted.
           // isBackSpace keeps Delete(bool) from moving the caret right afterwards.
           if (SelectionStart == 0 && SelectionLength == 0)
           {
               return;
           }
           isBackSpace = true;
           if (SelectionStart > 0 && SelectionLength == 0)
           {
               SelectionStart -= 1;
           }
           if (SelectionStart > 0 && SelectionLength == 0)
           {
               if (Text.Length > SelectionStart)
               {
                   if (!char.IsDigit(Text[SelectionStart]))
                   {
                       if (!Text[SelectionStart].ToString().Equals(SeparatorChar))
                       {
                           SelectionStart -= 1;
                       }
                   }
               }
           }
           Delete();
           isBackSpace = false;
       }
       
       #endregion

       #endregion

       #endregion
   }
}
