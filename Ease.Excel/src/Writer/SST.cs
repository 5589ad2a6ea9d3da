using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// manage the shared string table for the .xls file
/// </summary>
namespace Ease.Excel.Writer
{
    /// <summary>
    /// manage the shared string table for the .xls file
    /// </summary>
    /// <remarks>
    /// <para>
    /// .xls files use a shared string table and store certain things in the lable
    /// cells as references into this shared string table.
    /// </para>
    /// 
    /// <para>
    /// As every label cell can contain random strings, a shared string table is
    /// required, and any strings written out into the cells in these sheets
    /// need to be added to the shared string table
    /// </para>
    /// 
    /// <para>
    /// This is a class used internally by the Xls enginer, and should not be used
    /// externally.
    /// </para>
    /// </remarks>
    internal class SST
    {
        #region UDTs

        private Common.XlsBiffSST _sst;
        /// <summary>
        /// _labelCells counts every AddString call, while _totalStrings counts only distinct
        /// strings.
        /// </summary>
        private uint _labelCells;
        private uint _totalStrings;
        private Dictionary<string, uint> _arrStrings;

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        internal SST()
        {
            //initialize shared string table called _sst
            _sst = new Common.XlsBiffSST();

            //Append shared string to arrStrings
            _arrStrings = new Dictionary<string, uint>();
        }
        #endregion

        #region Deconstructor

        /// <summary>
        /// clean up memory used by the class
        /// </summary>
        ~SST()
        {
            _sst = null;
            _arrStrings = null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// adds any strings from label cellsinto the shared string table
        /// </summary>
        /// <param name="s">contents of the label cell</param>
        /// <returns>index into the shared string table</returns>
        internal uint AddString(string s)
        {
            // Counted before the duplicate check, so repeated text still adds to the total
            // reference count.
            _labelCells++;

            if (_arrStrings.ContainsKey(s))
                return _arrStrings[s];
            else
            {
                // Each new string gets the next index in first-seen order. For example, "a", "b",
                // "a" return 0, 1, 0, leaving 3 label cells and 2 distinct strings.
                _arrStrings.Add(s, (uint)_arrStrings.Count);
                _totalStrings++;
                return _arrStrings[s];
            }
        }

        /// <summary>
        /// gets the bytes of the SST record
        /// </summary>
        /// <returns>bytes</returns>
        internal byte[] WriteRecord()
        {
            _sst.Count = _labelCells;
            // With no strings added, SharedStrings is left unset and only the count goes into the
            // record.
            if (_totalStrings != 0)
            {
                string[] SharedStrings = new string[_arrStrings.Count];
                // Each string's position in this array has to equal the index AddString returned
                // for it, or label cells point at the wrong text.
                _arrStrings.Keys.CopyTo(SharedStrings, 0);
                _sst.SharedStrings = SharedStrings;
            }
            return _sst.GetBytes();
        }
        #endregion
    }
}
