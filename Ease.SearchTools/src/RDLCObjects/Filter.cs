/*
 * A single filter condition made of an expression, an operator and an array of values. Both
 * constructors store the value as a one-element array, and the default is an empty expression with
 * operator Equal. FilterNameValue reads element 0 of that array. validate checks that the
 * expression is not blank and that at least one value exists. CloneMe returns a typed copy made by
 * the base Clone.
 */
using System;

using Ease.Core;
using Ease.Core.Framework;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class Filter: BusinessObject
    {
        private Ease.SearchTools.Objects.FilterOperator _operator = Ease.SearchTools.Objects.FilterOperator.Equal;
        private string _filterExpression = string.Empty;
        private string[] _filterValue = null;
        private string _filterNameValue = null;

        /// <summary>
        /// 
        /// </summary>
        public Filter()
        {
            _filterExpression = string.Empty;
            // A one-element array, so FilterNameValue has an element 0 to read.
            this._filterValue = new[] { string.Empty };
            _operator = Ease.SearchTools.Objects.FilterOperator.Equal;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="filterExpression"></param>
        /// <param name="filterOperator"></param>
        /// <param name="filterValue"></param>
        public Filter( string filterExpression, Ease.SearchTools.Objects.FilterOperator filterOperator, string filterValue)
        {
            _filterExpression = filterExpression;
            this._filterValue = new[] { filterValue };
            _operator = filterOperator;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
      public string FilterExpression
      {
          get{return _filterExpression;}
          set{_filterExpression = value;}
      }
      
        /// <summary>
        /// 
        /// </summary>
        public string[] FilterValue
        {
            get { return this._filterValue; }
            set { this._filterValue = value; }
        }

      /// <summary>
      /// 
      /// </summary>
      public string FilterNameValue
      {
          // Reads element 0 of FilterValue; if FilterValue was set to an empty array this throws
          // IndexOutOfRangeException, and if it was set to null it throws NullReferenceException.
          get{return this._filterValue[0];}
      }

        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.Objects.FilterOperator Operator
        {
            get{return _operator;}
            set{_operator = value; }
        }//end of Operator property

         /// <summary>
        /// 
        /// </summary>
        public int OperatorName
        {
            // Returns the operator's underlying integer value, not a text name.
            get { return (int)_operator; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool validate() 
        {
            // Fails when the trimmed expression is empty or the value array has no elements. A
            // single empty-string value still counts, so new Filter() fails only because of its
            // empty expression.
            bool invalid = (_filterExpression.Trim().Equals(string.Empty)
                || _filterValue.Length <= 0 );


            if (!invalid)
            {
                return true;
            }
            else 
              return false;
        }//end of validate method

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        new public Filter CloneMe()
        {
            // Casts the base clone back to Filter so callers get a typed copy.
            return (Filter)base.Clone();
            
        }//end o CloneMe method

    }//end of Filter class
}//end of Ease.SearchTools.RDLCObjects
