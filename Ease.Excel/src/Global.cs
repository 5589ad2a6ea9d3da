/*
 * Static helpers for the writer: converting between column and row numbers and A1-style
 * references, turning decimals into fractions, decoding hex strings, and splitting a formula into
 * operands, operators and whole supported function calls. Sheet names in references come from the
 * static Worksheets set through ExcelWorkSheets, so that setter must run before any overload that
 * takes a sheet index. Numeric rows and columns are 0-based, while reference text uses letters and
 * 1-based rows.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
#endregion


namespace Ease.Excel
{
    using Ease.Excel.Writer;

    public class Global
    {
        private static string[] _sheetNames;
        private static Worksheets _sheets;
        private static ExcelFont _defFont;

        public Global() { }

        public static bool IsFunctionSupported(string functionName)
        {
            //supported functions

            string supFunctions = "SUM,AVERAGE,COUNT";
            // ToUpper makes the test ignore case, and it is a substring search in the comma list,
            // so a name counts when it appears anywhere in it, for example "sum" or "AVER".
            return supFunctions.IndexOf(functionName.ToUpper()) != -1;
        }

        public static string[] SheetNames
        {
            get { return _sheetNames; }
            set { _sheetNames = value; }
        }

        public static Worksheets ExcelWorkSheets
        {
            set { _sheets = value; }
        }

        public static ExcelFont DefaultFont
        {
            get
            {
                // This uses the ExcelFont(bool) constructor, which does not read DefaultFont. The
                // parameterless constructor does read it, so using that one here would recurse.
                if (_defFont == null)
                    _defFont = new ExcelFont(true);
                return _defFont;
            }
        }

        public static string ConvertColRowToRef(ushort columnNumber, ushort rowNumber)
        {
            return ConvertColRowToRef(columnNumber, rowNumber, "");
        }

        public static string ConvertColRowToRef(ushort columnNumber, ushort rowNumber, string sheetName)
        {
            string s = string.Empty;
            if (sheetName.Trim().Length > 0)
                s = String.Format("{0}!", sheetName);
            // Rows are 0-based, so column 2 and row 9 on sheet "Data" give "Data!C10". A blank or
            // whitespace-only sheet name adds no prefix.
            s = String.Format("{0}{1}{2}", s, ConvertColNumToString(columnNumber), rowNumber + 1);
            return s;
        }

        public static string ConvertColRowToRef(ushort columnNumber, ushort rowNumber, int sheetIndex)
        {
            // ExcelWorkSheets must already be set, because the index goes straight to the
            // Worksheets indexer.
            string sheetName = _sheets[sheetIndex].SheetName;
            return ConvertColRowToRef(columnNumber, rowNumber, sheetName);
        }

        public static string ConvertColNumToString(ushort column)
        {
            // Columns 0 to 25 map to one letter, A to Z. Two letters come from column / 26 and
            // column % 26: column 27 gives 1 + 64 = 'A' and 1 + 65 = 'B', so "AB", and column 701
            // gives "ZZ".
            if (column < 26) return ((char)(column + 65)).ToString();

            byte mmodulo = (byte)(Math.Floor(Convert.ToDouble((column / 26) + 64)));
            string firstChar = ((char)mmodulo).ToString();
            firstChar = String.Format("{0}{1}", firstChar, ((char)((column % 26) + 65)).ToString());
            return firstChar;
        }
        ///<summary>
        /// Converts a decimal number into a fraction of 2 byte values (unsigned 16 bit, a Word in Excel).
        /// The denominator is at most 64 unless the optional 'largestDenominator' is given.
        /// </summary>
        public static void MakeFraction(decimal decimalNumber, ref ushort numerator, ref ushort denominator)
        {
            MakeFraction(decimalNumber, ref numerator, ref denominator, 64);
        }
        
        public static void MakeFraction(decimal decimalNumber, ref ushort numerator, ref ushort denominator, ushort largestDenominator)
        {
            // Only the integer part is kept here, and it is used only when the scaled numerator
            // rounds to zero.
            uint iComma = (uint)Math.Floor(decimalNumber);
            denominator = largestDenominator;
            // For example 2.375 with 64 gives 152/64, which the GCD step reduces to 19/8.
            numerator = (ushort)Math.Round(denominator * Math.Abs(decimalNumber));
            if (numerator != 0)
            {
                ushort gcd;
                unchecked
                {
                    ushort iCon = largestDenominator;
                    ushort iNumerator = numerator;

                    // This is Euclid's algorithm on the largest denominator and the numerator. The
                    // loop stops when the remainder is zero, which leaves the greatest common
                    // divisor in iCon.
                    do
                    {
                        ushort temp = (ushort)(iCon % iNumerator);
                        iCon = iNumerator;
                        iNumerator = temp;
                    } while (iNumerator != 0);
                    gcd = iCon;
                }
                numerator = (ushort)(numerator / gcd);
                denominator = (ushort)(denominator / gcd);
            }
            else
            {
                // A number that rounds to 0 gives 0/1.
                numerator = (ushort)iComma;
                denominator = 1;
            }
        }
        
        public static byte[] WriteBytes(string s)
        {
            List<byte> bytes = new List<byte>();
            // Each pair of characters is read as one hexadecimal byte, so "0A1F" becomes 0x0A,
            // 0x1F. An odd length makes the last Substring throw.
            for (int iChar = 0; iChar < s.Length; iChar += 2)
            {
                string x = s.Substring(iChar, 2);
                byte y = Convert.ToByte(x, 16);
                bytes.Add(y);
            }
            return bytes.ToArray();
        }

        public static short ConvertCellToColumnNumber(string cellRef)
        {
            int mmodulo = 0;
            short columnNumber = 0;
            // Scans from right to left, skipping digits and '$'. The rightmost letter counts 1 to
            // 26, and the letter to its left adds its value times 26. For "$AB$12", B gives 2 and
            // A adds 26, a total of 28, and the final decrement makes it the 0-based 27.
            for (int iPos = cellRef.Length - 1; iPos >= 0; iPos--)
            {
                //cellRef[1] ==> A
                //cellRef[2] ==>"B"
                //cellRef[3] ==>"1"
                //cellRef[4] ==>"2"
                char chartemp = cellRef[iPos];
                if (!Char.IsNumber(chartemp) && chartemp != '$')
                {
                    if (mmodulo == 0)    //column Y
                        columnNumber = (short)((byte)chartemp - 64);
                    else
                        columnNumber += (short)(((byte)chartemp - 64) * mmodulo * 26);
                    mmodulo++;
                }
            }
            // Input with no letters leaves 0, which stays 0 instead of becoming -1.
            if (columnNumber > 0) columnNumber--;
            return columnNumber;
        }

        public static short ConvertCellToRowNumber(string cellRef)
        {
            short rowNumber = 0;
            for (int iPos = 0; iPos < cellRef.Length; iPos++)
            {
                //cellRef[0] ==> X

                //cellRef[1] ==> $
                //cellRef[2] ==> D

                //cellRef[3] ==> $
                //cellRef[4] ==> 5

                //cellRef[3] ==> $
                //cellRef[4] ==> 1
                //cellRef[5] ==> 7
                char chartemp = cellRef[iPos];
                // Everything from the first digit to the end is parsed as the row, so "$D$5" gives
                // 5 and then the 0-based 4. Any non-digit after that point makes Convert.ToInt16
                // throw.
                if (Char.IsNumber(chartemp))
                {
                    rowNumber = Convert.ToInt16(cellRef.Substring(iPos));
                    break;
                }
            }
            // With no digits the row stays 0, so row "1" and a missing row both come back as 0.
            if (rowNumber > 0) rowNumber--;
            return rowNumber;
        }

        public static string ConvertColRowToAreaRef(short columnFrom, short rowFrom, short columnTo, short rowTo)
        {
            return ConvertColRowToAreaRef(columnFrom, rowFrom, columnTo, rowTo, -1, -1);
        }

        public static string ConvertColRowToAreaRef(short columnFrom, short rowFrom, short columnTo, short rowTo, short sheetFrom)
        {
            return ConvertColRowToAreaRef(columnFrom, rowFrom, columnTo, rowTo, sheetFrom, -1);
        }

        public static string ConvertColRowToAreaRef(short columnFrom, short rowFrom, short columnTo, short rowTo, short sheetFrom, short sheetTo)
        {
            string frstSheetName = string.Empty;
            // A negative sheet index means no sheet. For sheets 0 and 1 named "Q1" and "Q2",
            // columns 0 to 2 and rows 0 to 9, the result is "Q1:Q2!A1:C10".
            if (sheetFrom >= 0) frstSheetName = _sheets[sheetFrom].SheetName;
            if (sheetTo >= 0)
            {
                frstSheetName += frstSheetName.Length > 0 ? ":" : "";
                frstSheetName = string.Format("{0}{1}", frstSheetName, _sheets[sheetTo].SheetName);
            }
            frstSheetName += frstSheetName.Length > 0 ? "!" : "";
            string s = "{0}{1}:{2}{3}";
            // The rows are 0-based, so each gets the +1 that ConvertColRowToRef adds.
            frstSheetName += string.Format(s, ConvertColNumToString((ushort)columnFrom), rowFrom + 1, ConvertColNumToString((ushort)columnTo), rowTo + 1);
            return frstSheetName;
        }

        public static string StringReverse(string s)
        {
            string strreverse = string.Empty;
            for (int iPos = s.Length - 1; iPos >= 0; iPos--)
                strreverse = string.Format("{0}{1}", strreverse, s[iPos]);
            return strreverse;
        }

        public static string GetFunctionName(string funcString)
        {
            // Everything before the first '(' is the name, so "SUM(A1:A3)" gives "SUM". Text
            // without '(' returns a sentinel string rather than null.
            string[] s = funcString.Split(new char[] { '(' });
            if (s == null || s.Length <= 1)
                return "_____NO FUNCTION_____";
            return s[0];
        }

        public static bool IsNumeric(string s)
        {
            s = s.Trim();
            // One leading sign is removed before the digit check, so "-12.5" passes.
            if (s.StartsWith("+") || s.StartsWith("-"))
            {
                s = s.Substring(1);
            }
            // Every char must be a digit or '.'. More than one '.' still passes; an empty string,
            // or a lone sign, is not a number.
            if (s.Length == 0) return false;
            foreach (char iChar in s)
            {
                if (!Char.IsNumber(iChar))
                {
                    if (iChar != '.') { return false; }
                }
            }
            return true;
        }

        /// <summary>
        /// Parses the incoming formula into items and operators
        /// </summary>
        public static List<string> ParseFormula(string formulaString)
        {
            //Variables
            string frmlaResult = string.Empty;
            List<string> mReturn = new List<string>();
            bool bIsFnction = false;
            // Characters collect in frmlaResult until an operator or a parenthesis ends the token.
            // For "=SUM(A1:B2)+C3*2" the output is "SUM(A1:B2)", "+", "C3", "*", "2": the '=' is
            // dropped, and the supported function, parentheses included, becomes one token.
            for (int iPos = 0; iPos < formulaString.Length; iPos++)
            {
                char strChar = formulaString[iPos];
                switch (strChar)
                {
                    // Spaces are dropped everywhere, inside a function call too, so "A 1" joins
                    // into "A1".
                    case ' ':
                    case '=':
                        {
                            //for now ignore the =.
                            continue;
                        }
                    case '+':
                    case '-':
                    case '*':
                    case '/':
                    case '\\':
                    case '^':
                        {
                            // Inside a supported function call the operator stays in its token.
                            if (bIsFnction)
                            {
                                frmlaResult = string.Format("{0}{1}", frmlaResult, strChar);
                                continue;
                            }
                            // Outside a function a backslash is emitted as '/'. Inside one, the
                            // branch above keeps it unchanged.
                            strChar = strChar == '\\' ? '/' : strChar;
                            if (frmlaResult.Length > 0)
                            {
                                mReturn.Add(frmlaResult);
                                frmlaResult = "";
                            }
                            mReturn.Add(strChar.ToString());
                            continue;
                        }
                    case '(':
                        {
                            if (frmlaResult.Length > 0)
                            {
                                // Only a supported name before '(' opens a function token. For an
                                // unsupported name such as "MAX", the name, "(" and the arguments
                                // become separate tokens.
                                if (IsFunctionSupported(frmlaResult))
                                {
                                    bIsFnction = true;
                                    frmlaResult = String.Format("{0}(", frmlaResult);
                                }
                                else
                                {
                                    if (frmlaResult.Length > 0)
                                    {
                                        mReturn.Add(frmlaResult);
                                        frmlaResult = "";
                                    }
                                    mReturn.Add(strChar.ToString());
                                }
                            }
                            else
                                mReturn.Add("(");
                            break;
                        }
                    case ')':
                        {
                            // Closing a function appends ')' but keeps the token open, so the next
                            // operator or the end of the input emits it.
                            if (bIsFnction)
                            {
                                bIsFnction = false;
                                frmlaResult = String.Format("{0})", frmlaResult);
                            }
                            else
                            {
                                if (frmlaResult.Length > 0)
                                {
                                    mReturn.Add(frmlaResult);
                                    frmlaResult = "";
                                }
                                mReturn.Add(strChar.ToString());
                            }
                            break;
                        }
                    default:
                        {
                            frmlaResult = string.Format("{0}{1}", frmlaResult, strChar);
                            break;
                        }
                }
            }
            // Emits the last operand, so a formula that ends in a name or number still yields it.
            if (frmlaResult.Length > 0) mReturn.Add(frmlaResult);
            return mReturn;
        }
    }
}
