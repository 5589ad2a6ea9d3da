using System;

using Ease.SearchTools;
using Ease.Core;
using Ease.Core.Framework;
using Ease.SearchTools.Objects;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class Sorting: BusinessObject
    {
        private OrderByEnum _order = OrderByEnum.Ascending;
        private string _sortExpression = string.Empty;
        /// <summary>
        /// 
        /// </summary>
        public Sorting()
        {
            // Defaults to an empty expression in ascending order, which validate rejects until an
            // expression is set.
            _sortExpression = string.Empty;
            _order = OrderByEnum.Ascending;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sortExpression"></param>
        /// <param name="order"></param>
        public Sorting(string sortExpression, OrderByEnum order)
        {
            _sortExpression = sortExpression;
            _order = order;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sortExpression"></param>
        public Sorting(string sortExpression)
        {
            // Order is left at the field default, Ascending.
            _sortExpression = sortExpression;
      }//end of constructor

      /// <summary>
      /// 
      /// </summary>
      public string Expression
      {
          get{return _sortExpression;}
          set{_sortExpression = value;}
      }

        /// <summary>
        /// 
        /// </summary>
        public OrderByEnum OrderDirection
        {
            get{return _order;}
            set{_order = value; }
        }//end of OrderDirection property

        /// <summary>
        /// 
        /// </summary>
        public int OrderValue
        {
            // The numeric value of the OrderByEnum member.
            get { return (int)_order; }
        }//end of OrderValue property

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        new public Sorting CloneMe()
        {
            // The copy comes from the base Clone.
            return (Sorting)base.Clone();
            
        }//end o CloneMe method

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool validate() 
        {
            // A sort is valid only with a non-blank expression and an order other than None.
            if ( (!_sortExpression.Trim().Equals(string.Empty))
                && (_order != OrderByEnum.None) )
            {
                return true;
            }
            else 
              return false;
        }

    } //end of Sorting class
} //end of Ease.SearchTools.RDLCObjects
