/*
 * A string-typed column whose value joins several mono columns into one expression.
 * JoinedColumnStatement holds a template in which each column name is wrapped in the wall markers,
 * by default "<!!" and "!!>". GetValue, which Expression also returns, replaces each wrapped name
 * with Convert.ToString of that column's expression and then escapes embedded double quotes.
 * Assign MonoColumns before JoinedColumnStatement, because the setter checks for the markers only
 * when columns are present.
 */
using System;
using System.Data;

namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class JoinedRDLReportColumn: RDLReportColumn
    {
        private RDLReportColumnCollection _monoColumns;
        private string _valFormat;
        /// <summary>
        /// Default markers; both constructors assign the same values again.
        /// </summary>
        private string _wallStartChar ="<!!";
        private string _wallEndChar="!!>" ;


        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        public JoinedRDLReportColumn(string name): base(name)
        {
            _valFormat = string.Empty;
            _monoColumns = null;
            _wallStartChar ="<!!";
            _wallEndChar="!!>" ;
            // The joined result is text, so the data type is fixed to String in both constructors.
            this.DataType = Ease.SearchTools.Objects.ColumnDataTypeEnum.String ;
        }
        /// <summary>
        /// 
        /// </summary>
        public JoinedRDLReportColumn() 
        {
            _valFormat = string.Empty;
            _monoColumns = null;
            _wallStartChar ="<!!";
            _wallEndChar="!!>" ;
            this.DataType = Ease.SearchTools.Objects.ColumnDataTypeEnum.String ;

        }

        /// <summary>
        /// 
        /// </summary>
        public RDLReportColumnCollection MonoColumns
        {
            get {
                // Reading this property creates an empty collection, so afterwards _monoColumns is
                // no longer null, even if it is empty.
                if (_monoColumns == null) _monoColumns = new RDLReportColumnCollection();
                return _monoColumns;
           }
            set { _monoColumns = value;}
        }

        /// <summary>
        /// 
        /// </summary>
        public string WallStartChar
        {
            get { return _wallStartChar; }
            set { _wallStartChar = value; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string WallEndChar
        {
            get { return _wallEndChar; }
            set { _wallEndChar = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string JoinedColumnStatement 
        { 
            get
            {
                return _valFormat;
            }

            set 
            {
                _valFormat = value;
                // Checked only when at least one mono column exists: both markers must appear
                // somewhere in the text. Otherwise the stored statement is reset to empty and an
                // exception is thrown. "<!!City!!>" passes, and "City" fails.
                if (_monoColumns != null && this._monoColumns.Count > 0  )
                    if (_valFormat.IndexOf(_wallEndChar) == -1 || _valFormat.IndexOf(_wallStartChar) == -1)
                    {
                        _valFormat = string.Empty;
                        throw new Exception("WallStartChar & WallEndChar must be specified");
                    }
                   
            }
        }


        /// <summary>
        /// /
        /// </summary>
        public override string Expression  
        {
            get 
            {
                return this.GetValue();
            }
            
        }

        /// <summary>
        /// 
        /// </summary>
        public string GetValue() 
        { 
            //for join it is 
            //=IIF( Convert.ToString(First(Fields!CityName.Value))="Sydney", Convert.ToString(First(Fields!PostCode.Value)), Convert.ToString(First(Fields!VendorLastName.Value))) 
            //JoinedValueFormat = "IIF( <!!cityname!!> = 'Sydney', <!!postcode!!>, <!!VendorLastName!!>)"

            string valFormat = _valFormat;
            string startWall = string.Empty;
            string endWall = string.Empty;

            // Substitution is skipped when there are no columns or the template is empty, in which
            // case the template passes straight to the quote handling.
            if (_monoColumns != null && !_valFormat.Equals (string.Empty))
            {
                foreach(MonoRDLReportColumn monoColumns in this._monoColumns)
                {
                    // For a column named CityName with expression E, "<!!CityName!!>" becomes
                    // "Convert.ToString(E) " with a trailing space. string.Replace matches the
                    // name case-sensitively.
                    startWall = WallStartChar + monoColumns.ColumnName + WallEndChar;
                    endWall = "Convert.ToString(" + monoColumns.Expression + ") ";
                    valFormat = valFormat.Replace(startWall, endWall);
                }
            }

            // The four branches together cover every combination of a leading and a trailing
            // double quote. Each inner quote becomes +\", while a quote at either end of the
            // template is kept as it is.
            if (!(valFormat.StartsWith("\"") || valFormat.EndsWith("\"")))
            {
                // Neither end is a quote, so every quote is replaced; for example, a"b becomes
                // a+\"b.
                valFormat =  valFormat.Replace("\"", string.Format("{0}{1}","+\\","\"")); 
            }
            else  if ((valFormat.StartsWith("\"") && valFormat.EndsWith("\"")))
            {
                // Both ends are quotes, so only the inner text is rewritten; for example, "x"y"
                // becomes "x+\"y".
                valFormat = string.Format("{0}{1}{2}", "\"", valFormat.Substring(1,valFormat.Length-2).Replace("\"", string.Format("{0}{1}","+\\","\"")), "\"" );
            }
            else  if ((valFormat.StartsWith("\"") && !valFormat.EndsWith("\"")))
            {
                // Only the leading quote is kept; every quote after it is replaced.
                valFormat = string.Format("{0}{1}", "\"", valFormat.Substring(1).Replace("\"", string.Format("{0}{1}","+\\","\""))); 
            }
            else  if ((!valFormat.StartsWith("\"") && valFormat.EndsWith("\"")))
            {
                // Only the trailing quote is kept; every quote before it is replaced.
                valFormat = string.Format("{0}{1}", valFormat.Substring(0,valFormat.Length-1).Replace("\"", string.Format("{0}{1}","+\\","\"")),"\"");
            }


            return valFormat; 
        }

    }//end of JoinedRDLReportColumn
}//end of Ease.SearchTools.RDLCObjects
