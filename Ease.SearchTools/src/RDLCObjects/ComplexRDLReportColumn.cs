/*
 * A report column whose value expression is built from its column name. A separate list of string
 * tokens is joined in order by TokenExpression. Setting ValueFormat stores the text and marks the
 * object as modified. Expression overrides the base to give either a plain field reference or an
 * "n2" numeric format.
 */
using System;
using System.Collections.Generic;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class ComplexRDLReportColumn: RDLReportColumn
    {
        private string _valFormat;
        /// <summary>
        /// Starts empty; because the Tokens setter replaces the list itself, assigning null makes
        /// TokenExpression throw when the loop enumerates it.
        /// </summary>
        List<string> _tokens = new List<string>();

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        public ComplexRDLReportColumn(string name): base(name)
        {
            _valFormat = string.Empty;
        }
        /// <summary>
        /// 
        /// </summary>
        public ComplexRDLReportColumn() 
        {
            _valFormat = string.Empty;
        }

        /// <summary>
        /// 
        /// </summary>
        public string ValueFormat 
        { 
            get
            {
                return _valFormat;
            }
            set 
            {
                _valFormat = value;
                // Flags the business object as changed so that the framework's state tracking sees
                // the new format.
                this.SetObjectStateModified();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TokenExpression
        {
            get
            {
                return MakeExpString();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override string Expression  
        {
            get 
            {
                // A blank or whitespace-only name gives an empty string. "SerialNo" gives
                // "=Fields!SerialNo.Value". Any other name, such as "Amount", gives
                // "=Format(Fields!Amount.Value,\"n2\")".
                if (!this.ColumnName.Trim().Equals(string.Empty))
                {
                    if (this.ColumnName == "SerialNo")
                        return string.Format("=Fields!{0}.Value", this.ColumnName);
                    else
                        return string.Format("=Format(Fields!{0}.Value,\"n2\")", this.ColumnName);
                }
                else
                    return string.Empty; 
            }
            
        }

        /// <summary>
        /// 
        /// </summary>
        public List<string> Tokens
        { 
            get
            {
                return _tokens;
            }

            set 
            {
                _tokens = value;
            }
        }
        private string MakeExpString()
        {
            string strExp = string.Empty;
            // Joins the tokens with no separator, so ["A", "+", "B"] gives "A+B" and an empty list
            // gives an empty string.
            foreach(string str in _tokens)
            {
                strExp += str;
            }
            return strExp;
        }
    }
}
