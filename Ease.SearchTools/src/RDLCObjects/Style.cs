using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

using Ease.Core;
using Ease.SearchTools.Objects;


namespace Ease.SearchTools.RDLCObjects
{
    /// <summary>
    /// 
    /// </summary>
    [Serializable]
    public class Style
    {
        /// <summary>
        /// The field defaults apply whenever a constructor leaves a value unset: Times New Roman
        /// 10pt, black solid 1-wide border, white background, left padding .05.
        /// </summary>
        private string _fontName = "Times New Roman";
        private string _fontSize = "10pt";
        /// <summary>
        /// Weight, style, decoration, alignment and border style are kept as the enum member names,
        /// as strings.
        /// </summary>
        private string _fw = FontWeightEnum.Normal.ToString();
        private string _fst = FontStyleEnum.Normal.ToString();
        private string _txtDec = TextDecorationEnum.None.ToString();
        private string _textAlign = ColumnAlignmentEnum.Left.ToString();
        private string _verticalAlign = "Middle";
        /// <summary>
        /// Colors are kept as names from Color.Name, such as "Black" and "White".
        /// </summary>
        private string _borderColor = Color.Black.Name ;
        private string _borderStyle = BorderStyleEnum.Solid.ToString();
        private double _borderWidth = 1;
        private string _backGroundColor = Color.White.Name;
        private double _paddingLeft = .05;
        private double _paddingTop = 0;
        private double _paddingRight = 0;
        private double _paddingBottom = 0;
        private string _foreColor = Color.Black.Name;
        private string _formatString = string.Empty;


        /// <summary>
        /// 
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontWeightExp"></param>
        /// <param name="fontStyleExp"></param>
        /// <param name="txtDecExp"></param>
        /// <param name="textAlign"></param>
        /// <param name="borderStyle"></param>
        /// <param name="borderColor"></param>
        /// <param name="borderWidth"></param>
        /// <param name="backGroundColor"></param>
        /// <param name="paddingLeft"></param>
        /// <param name="paddingTop"></param>
        /// <param name="paddingRight"></param>
        /// <param name="paddingBottom"></param>
        public Style(string fontName, string fontSize, string fontWeightExp, string fontStyleExp, string txtDecExp, string textAlign,
            string borderStyle, string borderColor, double borderWidth, string backGroundColor, double paddingLeft, double paddingTop,
            double paddingRight, double paddingBottom)
        {
            _fontName = fontName;
            _fw = fontWeightExp;
            _fst = fontStyleExp;
            _txtDec = txtDecExp;
            // A font size of "0pt" is replaced by "8pt"; any other text, even "0" or "0.0pt", is
            // kept as given, and a null size throws.
            _fontSize = !fontSize.Equals("0pt") ? fontSize : "8pt";
            _textAlign = textAlign;
            _borderStyle = borderStyle;
            _borderColor = borderColor;
            _borderWidth = borderWidth;
            _backGroundColor = backGroundColor;
            _paddingLeft = paddingLeft;
            _paddingRight = paddingRight;
            _paddingTop = paddingTop;
            _paddingBottom = paddingBottom;
            // The padding values passed in replace the field defaults, including the .05 left
            // padding.
            _formatString = string.Empty;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontWeightExp"></param>
        /// <param name="fontStyleExp"></param>
        /// <param name="txtDecExp"></param>
        /// <param name="textAlign"></param>
        /// <param name="borderStyle"></param>
        /// <param name="borderColor"></param>
        /// <param name="borderWidth"></param>
        /// <param name="backGroundColor"></param>
        public Style(string fontName, string fontSize, string fontWeightExp, string fontStyleExp, string txtDecExp, string textAlign,
            string borderStyle, string borderColor, double borderWidth, string backGroundColor)
        {
            // This overload sets no padding, so the field defaults stay in place.
            _fontName = fontName;
            _fw = fontWeightExp;
            _fst = fontStyleExp;
            _txtDec = txtDecExp;
            _fontSize = !fontSize.Equals("0pt") ? fontSize : "8pt";
            _textAlign = textAlign;
            _borderStyle = borderStyle;
            _borderColor = borderColor;
            _borderWidth = borderWidth;
            _backGroundColor = backGroundColor;
            _formatString = string.Empty;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontWeightExp"></param>
        /// <param name="fontStyleExp"></param>
        /// <param name="txtDecExp"></param>
        /// <param name="textAlign"></param>
        public Style(string fontName, string fontSize, string fontWeightExp, string fontStyleExp, string txtDecExp, string textAlign)
        {
            // Border and background keep the field defaults here.
            _fontName = fontName;
            _fw = fontWeightExp;
            _fst = fontStyleExp;
            _txtDec = txtDecExp;
            _fontSize = !fontSize.Equals("0pt") ? fontSize : "8pt";
            _textAlign = textAlign;
            _formatString = string.Empty;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="fontName"></param>
        /// <param name="fontSize"></param>
        /// <param name="fontWeightExp"></param>
        /// <param name="fontStyleExp"></param>
        /// <param name="txtDecExp"></param>
        /// <param name="textAlign"></param>
        /// <param name="backGroundColor"></param>
        public Style(string fontName, string fontSize, string fontWeightExp, string fontStyleExp, string txtDecExp, 
            string textAlign, string backGroundColor)
        {
            _fontName = fontName;
            _fw = fontWeightExp;
            _fst = fontStyleExp;
            _txtDec = txtDecExp;
            _fontSize = !fontSize.Equals("0pt") ? fontSize : "8pt";
            _textAlign = textAlign;
            // Only the background is set beyond the font and alignment values; the border keeps
            // its defaults.
            _backGroundColor = backGroundColor;
            _formatString = string.Empty;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        public Style()
        {
            _formatString = string.Empty;
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="borderStyle"></param>
        public Style(BorderStyleEnum borderStyle)
        {
            // Only the border style is set; every other value keeps its field default.
            _borderStyle = borderStyle.ToString();
        }//end of constructor

        /// <summary>
        /// 
        /// </summary>
        public double PaddingTop
        {
            get { return _paddingTop; }
            set { _paddingTop = value; }
        }//end of PaddingTop property

      /// <summary>
      /// 
      /// </summary>
        public double PaddingBottom
        {
            get { return _paddingBottom; }
            set { _paddingBottom = value; }
        }//end of PaddingBottom property

        /// <summary>
        /// 
        /// </summary>
        public double PaddingRight
        {
            get { return _paddingRight; }
            set { _paddingRight = value; }
        }//end of PaddingRight property

        /// <summary>
        /// 
        /// </summary>
        public double PaddingLeft
        {
            get { return _paddingLeft; }
            set { _paddingLeft = value; }
        }//end of PaddingLeft property

        /// <summary>
        /// 
        /// </summary>
        public string BackGroundColor
        { 
            get
            {
                return _backGroundColor ;
            }
            set 
            {
                _backGroundColor = value; 
            }
        }//end of BackGroundColor property

        /// <summary>
        /// 
        /// </summary>
        public double BorderWidth
        { 
            get
            {
                return _borderWidth  ;
            }
            set 
            {
                _borderWidth = value; 
            }
        }//end of BorderWidth property

        /// <summary>
        /// 
        /// </summary>
        public string BorderStyle
        { 
            get
            {
                return _borderStyle  ;
            }
            set 
            {
                _borderStyle = value; 
            }
        }//end of BorderStyle property

        /// <summary>
        /// 
        /// </summary>
       public string BorderColor
        { 
            get
            {
                return _borderColor  ;
            }
            set 
            {
                _borderColor = value; 
            }
        }//end of BorderColor property

        /// <summary>
        /// 
        /// </summary>
        public string TextAlign
        { 
            get
            {
                return _textAlign  ;
            }
            set 
            {
                _textAlign = value; 
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string VerticalAlign
        { 
            get
            {
                return _verticalAlign  ;
            }
            set 
            {
                _verticalAlign = value; 
            }
        }//end of VerticalAlign property

        /// <summary>
        /// 
        /// </summary>
        public string TxtDecoration
        { 
            get
            {
                return _txtDec  ;
            }
            set 
            {
                _txtDec = value; 
            }
        }//end of TxtDecoration property

        /// <summary>
        /// 
        /// </summary>
        public string FontStyle
        {
            get { return _fst; }
            set { _fst = value; }
        }//end of FontStyle property

        /// <summary>
        /// 
        /// </summary>
        public string FontWeight
        {
            get { return _fw; }
            set { _fw = value; }
        }//end of FontWeight property

        /// <summary>
        /// 
        /// </summary>
        public string FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }//end of FontSize property
 
        /// <summary>
        /// 
        /// </summary>
         public string FontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }//end of FontName property

        /// <summary>
        /// 
        /// </summary>
        public string ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }//end of ForeColor property

        /// <summary>
        /// 
        /// </summary>
        public string FormatString
        {
            get { return _formatString; }
            set { _formatString = value; }
        }//end of FormatString property
    }//end of class Style
}//end of Ease.SearchTools.RDLCObjects
