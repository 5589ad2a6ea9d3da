/*
 * Turns a formula string into a formula cell record and can also evaluate it against a sheet's
 * cells. Both paths parse the stored string with Global.ParseFormula and reorder the tokens with
 * ReversePolishNotation. Serialization then encodes each postfix item as bytes, while
 * CalculateCell hands the list to a Calculator. Callers fill the write-only setters first.
 * ExternSheet is passed on to each Referencer and to the Calculator, and SheetNames writes a
 * static field on Global that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Ease.Excel.Writer;

namespace Ease.Excel.Formulas
{
    internal class Formula
    {
        private ushort _thisSheetNumber;
        private string _formula;
        private ushort _row;
        private ushort _col;
        private ushort _xf;
        private double _result;
        private short _flags;
        private ExternSheet _externSheet;

        /// <summary>
        /// Writes a 24-byte fixed part followed by the token block, then fills the record length at
        /// bytes 2-3. The cached result written is whatever Result was set to, because this method
        /// does not evaluate the formula.
        /// </summary>
        internal byte[] Serialize()
        {
            byte[] temp = new byte[24];
            Buffer.BlockCopy(BitConverter.GetBytes((short)6), 0, temp, 0, 2);       //Code
            Buffer.BlockCopy(BitConverter.GetBytes(_row), 0, temp, 4, 2);           //row
            Buffer.BlockCopy(BitConverter.GetBytes(_col), 0, temp, 6, 2);           //column
            Buffer.BlockCopy(BitConverter.GetBytes(_xf), 0, temp, 8, 2);            //Index to XF Record
            Buffer.BlockCopy(BitConverter.GetBytes(_result), 0, temp, 10, 8);  //Result of Formula
            Buffer.BlockCopy(BitConverter.GetBytes(_flags), 0, temp, 18, 2);        //Flags
            Buffer.BlockCopy(BitConverter.GetBytes(0), 0, temp, 20, 4);             //Chn, can only assume value 0

            byte[] tokens = SerializeTokens();
            byte[] temp2 = new byte[temp.Length + tokens.Length];
            Buffer.BlockCopy(temp, 0, temp2, 0, temp.Length);
            Buffer.BlockCopy(tokens, 0, temp2, temp.Length, tokens.Length);
            // The length excludes the 4-byte header. If the postfix list is 1, 2, +, the token
            // block is 2 + 3 + 3 + 1 = 9 bytes, the record is 33 bytes and this field is 29.
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)(temp2.Length - 4)), 0, temp2, 2, 2);
            return temp2;
        }

        /// <summary>
        /// Returns the token bytes prefixed by their own 2-byte length. counter is the next write
        /// position and starts at 2 to leave room for that prefix.
        /// </summary>
        private byte[] SerializeTokens()
        {
            uint funcBinding = 0x00;
            Referencer referencer = null;
            List<string> tempformulas = Global.ParseFormula(_formula);
            ReversePolishNotation rpn = new ReversePolishNotation();
            tempformulas = rpn.ConvertToRPN(tempformulas);

            // Scratch buffer; tokens beyond its 8120 bytes make the indexing or BlockCopy throw,
            // since the buffer is never grown.
            byte[] temp = new byte[8120];
            int counter = 2;

            for (int i = 0; i < tempformulas.Count; i++)
            {
                string item = tempformulas[i];
                if (Global.IsNumeric(item))
                {
                    // A decimal point, or an integer past the unsigned 2-byte tInt range, selects
                    // the 8-byte double token. Otherwise a 2-byte integer is written.
                    if (item.IndexOf(".") != -1 || Convert.ToDouble(item) > ushort.MaxValue)
                    {
                        temp[counter] = (byte)TokenEnum.NUM;
                        counter += 1;
                        // Parsed with the invariant culture, so '.' is the decimal separator here.
                        Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToDouble(item, CultureInfo.InvariantCulture)), 0, temp, counter, 8);
                        counter += 8;
                    }
                    else
                    {
                        // For example '42' takes 3 bytes here, while '70000' or '4.0' take the
                        // 9-byte branch above.
                        temp[counter] = (byte)TokenEnum.INT;
                        counter += 1;
                        Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(item)), 0, temp, counter, 2);
                        counter += 2;
                    }
                }
                else if (Global.IsFunctionSupported(Global.GetFunctionName(item)))
                {
                    //IS A SUM OR AVG OR COUNT FUNCTION
                    string funcname = Global.GetFunctionName(item).ToUpper();
                    switch (funcname)
                    {
                        case "SUM":
                            funcBinding = (uint)FormulaEnum.SUM;
                            break;
                        case "AVERAGE":
                            funcBinding = (uint)FormulaEnum.AVERAGE;
                            break;
                        case "COUNT":
                            funcBinding = (uint)FormulaEnum.COUNT;
                            break;
                    }

                    // The referencer encodes the whole function item, and the 4-byte binding value
                    // is appended after its bytes, so this entry adds retval.Length + 4 bytes.
                    referencer = new Referencer();
                    referencer.ExternSheet = _externSheet;
                    byte[] retval = referencer.Serialize(item);
                    referencer = null;
                    byte[] funcRetval = new byte[retval.Length + 4];
                    Buffer.BlockCopy(retval, 0, funcRetval, 0, retval.Length);
                    Buffer.BlockCopy(BitConverter.GetBytes(funcBinding), 0, funcRetval, retval.Length, 4);
                    Buffer.BlockCopy(funcRetval, 0, temp, counter, funcRetval.Length);
                    counter += funcRetval.Length;
                }
                else if (item.Length > 1)
                {
                    //IT IS REFERENCE, RANGE OR AREA
                    referencer = new Referencer();
                    referencer.ExternSheet = _externSheet;
                    byte[] retval = referencer.Serialize(item);
                    referencer = null;
                    Buffer.BlockCopy(retval, 0, temp, counter, retval.Length);
                    counter += retval.Length;
                }
                else
                {
                    // Each single-character operator maps to one token byte. Any other single
                    // character, such as '(', falls through the switch and adds no bytes.
                    switch (item)
                    {
                        case "+":
                            temp[counter] = (byte)TokenEnum.ADD;
                            counter += 1;
                            break;
                        case "-":
                            temp[counter] = (byte)TokenEnum.SUBTRACT;
                            counter += 1;
                            break;
                        case "*":
                            temp[counter] = (byte)TokenEnum.MULTIPLY;
                            counter += 1;
                            break;
                        case "/":
                            temp[counter] = (byte)TokenEnum.DIVIDE;
                            counter += 1;
                            break;
                        case "^":
                            temp[counter] = (byte)TokenEnum.POWER;
                            counter += 1;
                            break;
                        case ")":
                            //IS A PARAMETER;
                            temp[counter] = (byte)TokenEnum.PAREN;
                            counter += 1;
                            break;
                    }

                }
            }
            //COPY TO A SHORT ARRAY
            byte[] retval2 = new byte[counter];
            // The prefix counts only token bytes, so it is counter minus the 2 prefix bytes. It
            // then overwrites the first two bytes of the copy.
            short len = (short)(counter - 2);

            Buffer.BlockCopy(temp, 0, retval2, 0, counter);
            Buffer.BlockCopy(BitConverter.GetBytes(len), 0, retval2, 0, 2);
            return retval2;
        }

        /// <summary>
        /// Evaluates the formula apart from Serialize. A sheetCells object that is not a Hashtable
        /// makes the cast throw InvalidCastException.
        /// </summary>
        internal object CalculateCell(object sheetCells)
        {
            List<string> temp = Global.ParseFormula(_formula);
            ReversePolishNotation rpn = new ReversePolishNotation();
            temp = rpn.ConvertToRPN(temp);
            Calculator calculator = new Calculator();
            calculator.CellCollection = (System.Collections.Hashtable)sheetCells;
            calculator.ExternSheet = _externSheet;
            calculator.ThisSheetNumber = _thisSheetNumber;
            return calculator.Calculate(temp);
        }

        internal ushort ThisSheetNumber { set { _thisSheetNumber = value; } }
        /// <summary>
        /// Writes a static field, so setting it on one Formula changes the sheet names seen by
        /// every instance and by Global.
        /// </summary>
        internal string[] SheetNames { set { Global.SheetNames = value; } }
        internal string FormulaString { set { _formula = value; } }
        internal ushort Row { set { _row = value; } }
        internal ushort Column { set { _col = value; } }
        internal ushort CellStyle { set { _xf = value; } }
        /// <summary>
        /// Serialize stores this value as-is into bytes 10-17 of the record.
        /// </summary>
        internal double Result { set { _result = value; } }
        internal short Flags { set { _flags = value; } }
        internal ExternSheet ExternSheet { set { _externSheet = value; } }

    }
}
