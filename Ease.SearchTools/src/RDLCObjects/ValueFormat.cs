namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    public class ValueFormat
    {
        private Ease.SearchTools.Objects.ColumnDataTypeEnum _dataType;
        /// <summary>
        /// The format code type starts as None and the format code and sample text as empty.
        /// </summary>
        private Ease.SearchTools.Objects.FormatCodeType _fcType =  Ease.SearchTools.Objects.FormatCodeType.None;
        private string _formatCode = string.Empty;
        private string _sampleText = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        public ValueFormat()
        { 
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataType"></param>
        public ValueFormat(Ease.SearchTools.Objects.ColumnDataTypeEnum dataType)
        {
            // Only the data type is set; the format code and type keep their defaults.
            _dataType = dataType;
        }//end of constructor


      /// <summary>
      /// 
      /// </summary>
      public Ease.SearchTools.Objects.ColumnDataTypeEnum DataType
      {
          get{return _dataType;}
          set{_dataType = value;}
      }

        /// <summary>
        /// 
        /// </summary>
        public Ease.SearchTools.Objects.FormatCodeType FormatCodeType
        {
            get { return _fcType; }
            set { _fcType = value; }
        }//end of FormatCodeType property


        /// <summary>
        /// 
        /// </summary>
        public string FormatCode
        {
            get { return _formatCode; }
            set { _formatCode = value; }
        }//end of FormatCode property


        /// <summary>
        /// 
        /// </summary>
        public string SampleText
        {
            get { return _sampleText; }
            set { _sampleText =  value; }
        }//end of SampleText property
   }//end of ValueFormat class
}//end of Ease.SearchTools.RDLCObjects
