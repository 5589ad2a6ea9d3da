using System;
using System.Collections.Generic;


namespace Ease.Excel.Writer
{
    /// <summary>
    /// collection of worksheets
    /// </summary>
    public class Worksheets : System.Collections.CollectionBase
    {
        /// <summary>
        /// initialize the collection
        /// </summary>
        internal Worksheets()
        {
            // A new collection starts with no sheets.
            InnerList.Clear();
        }

        /// <summary>
        /// add a worksheet to the collection
        /// </summary>
        /// <param name="sheet">worksheet</param>
        internal void Add(WorkSheet sheet)
        {
            InnerList.Add(sheet);
        }

        /// <summary>
        /// remove a worksheet from the collection
        /// </summary>
        /// <param name="index">worksheet index</param>
        internal void Remove(int index)
        {
            // An index at or past the end is ignored, so removing a sheet that is not there does
            // nothing.
            if (InnerList.Count > index)
                InnerList.RemoveAt(index);
        }

        /// <summary>
        /// get the index of the worksheet in the collection
        /// </summary>
        /// <param name="sheetName">worksheet name</param>
        /// <returns>index</returns>
        internal int GetIndex(string sheetName)
        {
            // Starts at -1 so the first sheet gets index 0. Names match ignoring case and leading
            // or trailing spaces, and the first match wins.
            int sheetIndex = -1;

            foreach (WorkSheet ws in this)
            {
                sheetIndex++;
                if (sheetName.Trim().ToLower().Equals(ws.SheetName.Trim().ToLower()))
                    return sheetIndex;
            }

            // -1 means no sheet has that name.
            return -1;
        }

        /// <summary>
        /// remove a worksheet from the collection
        /// </summary>
        /// <param name="sheetName">worksheet name</param>
        internal void Remove(string sheetName)
        {
            int sheetIndex = -1;
            bool found = false;
            foreach (WorkSheet ws in this)
            {
                sheetIndex++;
                if (sheetName.Trim().ToLower().Equals(ws.SheetName.Trim().ToLower()))
                {
                    found = true;
                    break;
                }
            }

            // Only the first matching sheet is removed, and an unknown name leaves the collection
            // unchanged.
            if (found)
                Remove(sheetIndex);
        }

        /// <summary>
        /// Retrieves a worksheet using the name of the worksheet
        /// </summary>
        /// <param name="sheetName">worksheet name</param>
        /// <returns>worksheet object</returns>
        internal WorkSheet this[string sheetName]
        {
            get
            {
                foreach (WorkSheet ws in this)
                {
                    if (sheetName.Trim().ToLower().Equals(ws.SheetName.Trim().ToLower()))
                        return ws;
                }

                // null, not an exception, when no sheet matches.
                return null;
            }
        }

        /// <summary>
        /// Retrieves a worksheet using the worksheet index
        /// </summary>
        /// <param name="index">worksheet index</param>
        /// <returns>worksheet object</returns>
        internal WorkSheet this[int index]
        {
            get
            {
                // An index past the end gives null instead of throwing.
                if (InnerList.Count > index)
                    return (WorkSheet)InnerList[index];
                else
                    return null;
            }
        }

        /// <summary>
        /// get all the worksheet names in the collection
        /// </summary>
        /// <returns>array of worksheet names</returns>
        internal string[] SheetNames()
        {
            List<string> sheetList = new List<string>();
            foreach (WorkSheet ws in this)
                sheetList.Add(ws.SheetName);

            // Names come back in the order the sheets were added, as stored and not trimmed.
            return sheetList.ToArray();
        }

        /// <summary>
        /// get the number of worksheets on the collection
        /// </summary>
        internal int Count
        {
            get { return InnerList.Count; }
        }
    }
}
