/*
 * Evaluates a formula already split into postfix tokens against a table of cells, giving a double,
 * or string.Empty when some input has no value yet. Calculate walks the tokens on a fixed stack of
 * doubles. Its operands come from numbers, from cell values looked up by a sheet-qualified key, or
 * from SUM, AVERAGE and COUNT over an area. Those three functions share EvaluateSum, which uses
 * GetSheetRange, GetAreaRef and GetCellReferences to turn the function text into sheet numbers and
 * cell references. CellCollection must be set before any token is a cell reference or function,
 * and ThisSheetNumber decides the sheet of references that name none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Ease.Excel.Writer;

namespace Ease.Excel.Formulas
{
    internal class Calculator
    {
        /// <summary>
        /// Index of the top of the stack; 0 means empty, so the first push lands in slot 1 and the
        /// final result is read from slot 1.
        /// </summary>
        private int _stackPointer;
        private List<Double> _arrStack;
        /// <summary>
        /// Sheet used for references and function areas that name no sheet.
        /// </summary>
        private ushort _thisSheetNumber;
        internal Calculator()
        {
            // The stack is preallocated to 100 slots because Calculate writes by index; more than
            // 99 pending operands would run past the list and throw.
            _arrStack = new List<Double>();
            for (int i = 0; i < 100; i++)
                _arrStack.Add(0.0);
        }
        internal ushort ThisSheetNumber
        {
            set
            {
                _thisSheetNumber = value;
            }
        }
        private ExternSheet _externSheet;
        internal ExternSheet ExternSheet
        {
            set
            {
                _externSheet = value;
            }
        }
        /// <summary>
        /// Maps keys such as "002!B5" (sheet number padded to three digits, '!', cell reference) to
        /// Cell objects.
        /// </summary>
        private Hashtable _cells;
        internal Hashtable CellCollection
        {
            set
            {
                _cells = value;
            }
        }
        /// <summary>
        /// Returns the value left in slot 1 once every token is processed, or string.Empty as soon
        /// as a function or referenced cell has no value yet, so the caller can retry later. For
        /// ["3","4","-"], 3 goes to slot 1 and 4 to slot 2, then '-' takes 4 as Val2, drops to slot
        /// 1 and stores 3 - 4 = -1.
        /// </summary>
        internal object Calculate(List<string> tokens)
        {
            object retVal = string.Empty;
            // Resetting the pointer lets one Calculator be reused for several formulas.
            _stackPointer = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                double Val1 = 0;
                double Val2 = 0;
                string token = tokens[i];
                switch (token)
                {
                    case "+":
                        // Binary operators pop the right operand first, so Val1 is the left one
                        // and the result replaces it in the lower slot.
                        Val2 = _arrStack[_stackPointer];
                        _stackPointer = _stackPointer - 1;
                        Val1 = _arrStack[_stackPointer];
                        _arrStack[_stackPointer] = Val1 + Val2;
                        break;
                    case "-":
                        Val2 = _arrStack[_stackPointer];
                        _stackPointer = _stackPointer - 1;
                        Val1 = _arrStack[_stackPointer];
                        _arrStack[_stackPointer] = Val1 - Val2;
                        break;
                    case "*":
                        Val2 = _arrStack[_stackPointer];
                        _stackPointer = _stackPointer - 1;
                        Val1 = _arrStack[_stackPointer];
                        _arrStack[_stackPointer] = Val1 * Val2;
                        break;
                    case "/":
                        Val2 = _arrStack[_stackPointer];
                        _stackPointer = _stackPointer - 1;
                        Val1 = _arrStack[_stackPointer];
                        // Division by zero yields 0 rather than infinity.
                        if (Val2 != 0.0) _arrStack[_stackPointer] = Val1 / Val2;
                        else _arrStack[_stackPointer] = 0.0;
                        break;
                    case "^":
                        Val2 = _arrStack[_stackPointer];
                        _stackPointer = _stackPointer - 1;
                        Val1 = _arrStack[_stackPointer];
                        _arrStack[_stackPointer] = Math.Pow(Val1, Val2);
                        break;
                    // Separators and closing parentheses carry no value and are skipped.
                    case " ":
                    case "":
                    case ")":
                        break;
                    default:
                        if (Global.IsNumeric(token))
                        {

                            _stackPointer = _stackPointer + 1;
                            // Parsed with the invariant culture, so '.' is the decimal separator
                            // whatever the machine locale.
                            _arrStack[_stackPointer] = Convert.ToDouble(token, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            if (Global.IsFunctionSupported(Global.GetFunctionName(token)))
                            {
                                // A function result is pushed like a number; an empty result
                                // aborts the whole calculation.
                                retVal = this.EvaluteSupportedFunction(token);
                                if (retVal != null && !string.IsNullOrEmpty(retVal.ToString()))
                                {
                                    _stackPointer = _stackPointer + 1;
                                    _arrStack[_stackPointer] = Convert.ToDouble(retVal);
                                }
                                else
                                    return string.Empty;
                            }
                            else
                            {
                                ushort SHEETNUMBER = 0;
                                string CELLREFERENCE = string.Empty;
                                // A token with '!' names its sheet. The name is read backwards
                                // from just before the first '!' until '(', '$' or ':'. For
                                // "$Sheet2!A1" the characters collected are "2teehS", which are
                                // reversed to "Sheet2".
                                string[] arrCellAddress = token.Split(new char[] { '!' });
                                if (arrCellAddress != null && arrCellAddress.Length > 1)
                                {
                                    string sheetName = string.Empty;
                                    for (int j = arrCellAddress[0].Length - 1; j >= 0; j--)
                                    {
                                        char c = arrCellAddress[0][j];
                                        if (c != '(' && c != '$' && c != ':') sheetName = string.Format("{0}{1}", sheetName, c);
                                        else break;
                                    }
                                    // An unknown name gives -1, which the ushort cast turns into
                                    // 65535.
                                    SHEETNUMBER = (ushort)this.GetSheetNumberFromName(Global.StringReverse(sheetName));
                                    CELLREFERENCE = arrCellAddress[1];
                                }
                                else
                                {
                                    SHEETNUMBER = _thisSheetNumber;
                                    CELLREFERENCE = token;
                                }
                                // Sheet 2, cell B5 gives the key "002!B5", the same shape
                                // EvaluateSum builds.
                                string CELLKEY = string.Format("{0}!{1}", SHEETNUMBER.ToString("000"), CELLREFERENCE);
                                Cell cell = (Cell)_cells[CELLKEY];
                                // A reference to a cell that was never stored counts as 0.
                                if (cell == null)
                                {
                                    _stackPointer = _stackPointer + 1;
                                    _arrStack[_stackPointer] = 0.0;
                                }
                                else
                                {
                                    // For a formula cell this is its resolved result. It stays
                                    // empty until that cell is calculated, which holds this
                                    // formula back for a later pass.
                                    retVal = cell.CalculatedValue;
                                    if (retVal != null && !string.IsNullOrEmpty(retVal.ToString()))
                                    {
                                        _stackPointer = _stackPointer + 1;
                                        _arrStack[_stackPointer] = Convert.ToDouble(retVal);
                                    }
                                    else
                                        return string.Empty;
                                }
                            }
                        }
                        break;
                }
            }
            // The result is the bottom slot, so a well-formed postfix list must reduce to a single
            // operand.
            return _arrStack[1];
        }
        private object EvaluteSupportedFunction(string funcString)
        {
            // Upper-casing makes function names case-insensitive. Any other function returns
            // string.Empty, which Calculate treats as unresolved.
            string functionName = Global.GetFunctionName(funcString).ToUpper();
            switch (functionName)
            {
                case "SUM":
                    return EvaluateSum(funcString);
                case "AVERAGE":
                    return EvaluateAverage(funcString);
                case "COUNT":
                    return EvaluateCount(funcString);
                default:
                    break;
            }
            return string.Empty;
        }
        private object EvaluateSum(string funcString)
        {
            // A throwaway counter for callers that need only the total.
            short temp = 0;
            return EvaluateSum(funcString, ref temp);
        }
        /// <summary>
        /// Adds every non-empty value in the area across the sheet range. cellEvaluated counts each
        /// cell that holds a value.
        /// </summary>
        private object EvaluateSum(string funcString, ref short cellEvaluated)
        {
            try
            {
                double Total = 0;
                // Text with no '(' is not a function call and gives string.Empty.
                if (funcString.IndexOf("(") == -1) return string.Empty;
                //extract the sheet range
                short[] sheetRange = this.GetSheetRange(funcString);
                //extract the area
                string area = this.GetAreaRef(funcString);
                //extract the cell ref.
                string[] refs = this.GetCellReferences(area);
                //loop through the sheet range
                for (short j = sheetRange[0]; j <= sheetRange[1]; j++)
                {
                    //iterate through reference
                    for (short i = 0; i < refs.Length; i++)
                    {
                        string CELLKEY = string.Format("{0}!{1}", j.ToString("000"), refs[i]);
                        Cell cell = (Cell)_cells[CELLKEY];
                        // Cells never stored are skipped, as are cells whose value is empty;
                        // neither adds to the total nor to the counter.
                        if (cell != null)
                        {
                            // An unresolved formula in the range leaves this one for a later pass.
                            if (cell.CellType == ExcelCellTypeEnum.FORMULA && !cell.CalculationResolved) return string.Empty;
                            object objTotal = cell.CalculatedValue;
                            if (objTotal != null && !string.IsNullOrEmpty(objTotal.ToString()))
                            {
                                Total += Convert.ToDouble(objTotal);
                                cellEvaluated = (short)(cellEvaluated + 1);
                            }
                        }
                    }
                }
                return Total;
            }
            catch (Exception)
            {
                // Any failure, such as a value that does not convert to a double, makes the
                // function unresolved rather than throwing.
                return string.Empty;
            }
        }
        private object EvaluateAverage(string funcString)
        {
            try
            {
                // The divisor counts cells with values. With none this is 0/0, which gives NaN,
                // not an exception.
                short CELLCOUNT = 0;
                object objTotal = this.EvaluateSum(funcString, ref CELLCOUNT);
                return Convert.ToDouble(objTotal) / CELLCOUNT;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        private object EvaluateCount(string funcString)
        {
            try
            {
                short CELLCOUNT = 0;
                // The total is ignored; only the counter that EvaluateSum increments is returned,
                // as a short.
                this.EvaluateSum(funcString, ref CELLCOUNT);
                return CELLCOUNT;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns the first and last sheet numbers an area covers. "SUM(Sheet1:Sheet3!A1:B2)"
        /// loses "SUM(" and its last character, then the part before '!' is split on ':' into start
        /// and end names, and a '$' before the end name is dropped. With no '!', both ends are the
        /// current sheet.
        /// </summary>
        private short[] GetSheetRange(string funcString)
        {
            short[] retVal = new short[2];
            string area = funcString;
            string[] arrFunc = area.Split(new char[] { '(' });
            // Assumes the last character is the closing parenthesis.
            if (arrFunc != null && arrFunc.Length > 1) area = arrFunc[1].Substring(0, arrFunc[1].Length - 1);
            arrFunc = area.Split(new char[] { '!' });
            if (arrFunc != null && arrFunc.Length > 1)
            {
                short startSheetNumber = 0;
                short endSheetNumber = 0;
                string range = arrFunc[0];
                arrFunc = range.Split(new char[] { ':' });
                if (arrFunc == null || arrFunc.Length <= 1)
                {
                    startSheetNumber = this.GetSheetNumberFromName(range);
                    endSheetNumber = startSheetNumber;
                }
                else
                {
                    string startSheetName = arrFunc[0];
                    string endSheetName = string.Empty;
                    if (arrFunc[1].StartsWith("$")) endSheetName = arrFunc[1].Substring(1);
                    else endSheetName = arrFunc[1];
                    startSheetNumber = this.GetSheetNumberFromName(startSheetName);
                    endSheetNumber = this.GetSheetNumberFromName(endSheetName);
                }
                retVal[0] = startSheetNumber;
                retVal[1] = endSheetNumber;
            }
            else
            {
                retVal[0] = (short)_thisSheetNumber;
                retVal[1] = (short)_thisSheetNumber;
            }
            // Swapping lets a range written backwards, such as Sheet3:Sheet1, still loop upwards
            // in EvaluateSum.
            if (retVal[0] > retVal[1])
            {
                short swap = retVal[0];
                retVal[0] = retVal[1];
                retVal[1] = swap;
            }
            return retVal;
        }
        /// <summary>
        /// Extracts the cell area from the function text. With a sheet prefix, the text after '!'
        /// minus a trailing ')' is used, so "SUM(Sheet1!A1:B2)" gives "A1:B2".
        /// </summary>
        private string GetAreaRef(string functionString)
        {
            string retVal = string.Empty;
            string[] funcValues = functionString.Split(new char[] { '!' });
            if (funcValues != null && funcValues.Length > 1)
            {
                functionString = funcValues[1];
                if (functionString.EndsWith(")"))
                {
                    functionString = functionString.Substring(0, functionString.Length - 1);
                    return functionString;
                }
            }
            // Without a sheet, the area is rebuilt from the letters and digits around ':'.
            // Scanning back from "SUM(A1" collects "1A", which is reversed to "A1", then "B2)" is
            // read forward up to ')', giving "A1:B2".
            funcValues = functionString.Split(new char[] { ':' });
            // A single cell with no ':' gives that cell.
            if (funcValues == null || funcValues.Length <= 1) return functionString.Substring(functionString.IndexOf('(') + 1).TrimEnd(')');
            for (int index = funcValues[0].Length - 1; index >= 0; index--)
            {
                if (this.IsAlphaNumeric(funcValues[0][index]) && funcValues[0][index] != '!') retVal = string.Format("{0}{1}", retVal, funcValues[0][index]);
                else break;
            }
            retVal = string.Format("{0}:", Global.StringReverse(retVal));
            for (int index = 0; index < funcValues[1].Length; index++)
            {
                if (this.IsAlphaNumeric(funcValues[1][index])) retVal = string.Format("{0}{1}", retVal, funcValues[1][index]);
                else break;
            }
            return retVal;
        }
        /// <summary>
        /// Expands an area into every cell reference it covers, a row at a time: "A1:B2" gives A1,
        /// B1, A2, B2. A single cell yields just that cell.
        /// </summary>
        private string[] GetCellReferences(string area)
        {
            List<string> retVal = new List<string>();
            string startCell = string.Empty;
            string endCell = string.Empty;
            string areaReference = area;
            string[] arrCells = areaReference.Split(new char[] { ':' });
            if (arrCells != null && arrCells.Length > 1)
            {
                startCell = arrCells[0];
                endCell = arrCells[1];
            }
            else startCell = endCell = areaReference;
            short startRowNumber = Global.ConvertCellToRowNumber(startCell);
            short startColNumber = Global.ConvertCellToColumnNumber(startCell);
            short endRowNumber = Global.ConvertCellToRowNumber(endCell);
            short endColNumber = Global.ConvertCellToColumnNumber(endCell);
            // The list is sized to rows times columns up front and then filled by index.
            int arrSize = (endRowNumber - startRowNumber + 1) * (endColNumber - startColNumber + 1);
            for (int i = 0; i < arrSize; i++) retVal.Add(string.Empty);
            int index = 0;
            for (short i = startRowNumber; i <= endRowNumber; i++)
                for (short j = startColNumber; j <= endColNumber; j++)
                {
                    retVal[index] = Global.ConvertColRowToRef((ushort)j, (ushort)i);
                    index = index + 1;
                }
            return retVal.ToArray();
        }
        private bool IsAlphaNumeric(char c)
        {
            return this.IsAlphaNumeric((byte)c);
        }
        /// <summary>
        /// Accepts byte codes 48-57, 65-90 and 97-123; the char overload narrows to the low byte
        /// first.
        /// </summary>
        private bool IsAlphaNumeric(byte b)
        {
            return (b >= 48 && b <= 57) || (b >= 65 && b <= 90) || (b >= 97 && b <= 123);
        }
        /// <summary>
        /// Position of the name in Global.SheetNames under an exact, case-sensitive match; -1 when
        /// the name is absent or no names are loaded.
        /// </summary>
        private short GetSheetNumberFromName(string sheetName)
        {

            if (Global.SheetNames != null && Global.SheetNames.Length > 0)
            {
                for (short i = 0; i < Global.SheetNames.Length; i++)
                {
                    if (Global.SheetNames[i].Equals(sheetName)) return i;
                }
            }
            return -1;
        }
    }
}
