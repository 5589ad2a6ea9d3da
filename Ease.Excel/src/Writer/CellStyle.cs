/*
 * Keeps the settings of a cell or row style in private fields and mirrors each change into an
 * extended-format record (_xf), whose bytes WriteRecord returns. Each attribute setter writes its
 * value into _xf and sets _styleUpdated, and StyleUpdated also reports a change made inside the
 * child font or format. Match compares two styles attribute by attribute, and Clone rebuilds a
 * copy by running every setter, so the copy's record is filled in and its updated flag is set. The
 * side-line setters fill in a default colour when a line is drawn with no colour, and the two
 * Border properties set all four sides at once.
 */
using System.Text;
using System.Data;
using Ease.Excel.Common;

namespace Ease.Excel.Writer
{
	/// <summary>
	/// This class contains BIFF record information for a font to be applied to a cell
	/// </summary>
	public class CellStyle
	{
		// Excel font
		private ExcelFont _font;
		private Format _format;

		// Extended Format Record
		private xlsBiffExtendedFormat _xf;

		/// <summary>
		/// The font and format indexes are written into _xf and are how Match compares the child
		/// font and format; both start at 0.
		/// </summary>
		private ushort _fontIndex;
		private ushort _formatIndex;
		private bool _cellLocked;
		private bool _formulaHidden;
		private TypeEnum _styleType;
		private HAlignmentEnum _horizAlign; 
		private bool _wrapText;
		private VAlignmentEnum _vertAlign;
		private byte _rotateAngle; 
		private bool _stackText;
		private LineStyleEnum _leftLineStyle;
		private LineStyleEnum _rightLineStyle;
		private LineStyleEnum _topLineStyle; 
		private LineStyleEnum _bottomLineStyle;
		private LineStyleEnum _borderLineStyle;
		private LineStyleEnum _diagLineStyle;
		private bool _diagTLBR;
		private bool _diagTRBL;
		private ColoursEnum _leftColour;
		private ColoursEnum _rightColour;
		private ColoursEnum _topColour;
		private ColoursEnum _bottomColour;
		private ColoursEnum _diagColour;
		private ColoursEnum _borderColour;
		private FillEnum _fillPattern;
		private ColoursEnum _fillForeColour;
		private ColoursEnum _fillBackColour;
		/// <summary>
		/// Set by every attribute setter and by the StyleUpdated getter when a child reports a
		/// change; nothing in this class clears it.
		/// </summary>
		private bool _styleUpdated;
		/// <summary>
		/// Kept only so that Clone can copy the value written by UseParentStyleOptions.
		/// </summary>
		private UsedAttribEnum _usedAttribute;
 
		public CellStyle()
		{
			_font = new ExcelFont();
			_format = new Format();
			// The defaults go into _xf directly rather than through the property setters, so a new
			// style starts with _styleUpdated false.
			_xf = new xlsBiffExtendedFormat();
			_cellLocked = true;
			_vertAlign = VAlignmentEnum.Bottom;
			_fillForeColour = ColoursEnum.SystemBorder;
			_fillBackColour = ColoursEnum.SystemBackground;

			_styleType = TypeEnum.Cell;

			// Update the BIFF record
			_xf.CellIsLocked = _cellLocked;
			_xf.VerticalAlignment = ( byte ) _vertAlign;
			_xf.PatternForeColour = ( byte ) _fillForeColour;
			_xf.PatternBackColour = ( byte ) _fillBackColour;

			_formatIndex = 0;
			_fontIndex = 0;
		}

		~CellStyle()
		{
			_xf = null;
			_font = null;
			_format = null;
		}

		/// <summary>
		/// Compares only the indexes and attribute fields listed below; the font and format objects
		/// count only through FontIndex and FormatIndex, so two styles with different font objects
		/// but equal indexes match.
		/// </summary>
		internal bool Match( CellStyle cs )
		{
			if ( _fontIndex != cs.FontIndex )
				return false;
			if ( _formatIndex != cs.FormatIndex )
				return false;
			if ( _cellLocked != cs.CellIsLocked )
				return false;
			if ( _formulaHidden != cs.FormulaHidden )
				return false;
			if ( _styleType != cs.StyleType )
				return false;
			if ( _horizAlign != cs.HorizontalAlignment )
				return false;
			if ( _wrapText != cs.WrapText)
				return false;
			if ( _vertAlign != cs.VerticalAlignment)
				return false;
			if ( _rotateAngle != cs.TextRotationAngle)
				return false;
			if ( _stackText != cs.StackText)
				return false;
			if ( _leftLineStyle != cs.LeftLineStyle )
				return false;
			if ( _topLineStyle != cs.TopLineStyle)
				return false;
			if ( _rightLineStyle != cs.RightLineStyle)
				return false;
			if ( _bottomLineStyle != cs.BottomLineStyle)
				return false;
			if ( _leftColour != cs.LeftLineColour)
				return false;
			if ( _topColour != cs.TopLineColour )
				return false;
			if ( _rightColour != cs.RightLineColour )
				return false;
			if ( _bottomColour != cs.BottomLineColour )
				return false;
			if ( _borderColour != cs.BorderColour )
				return false;
			if ( _borderLineStyle != cs.BorderLineStyle )
				return false;
			if ( _fillPattern != cs.Pattern)
				return false;
			if ( _fillForeColour != cs.PatternForeColour )
				return false;
			if ( _fillBackColour != cs.PatternBackColour )
				return false;
			if ( _diagColour != cs.DiagLineColour )
				return false;
			if ( _diagLineStyle != cs.DiagLineStyle )
				return false;
			if ( _diagTLBR != cs.DiagLineTopLeftToBottomRight )
				return false;
			if ( _diagTRBL != cs.DiagLineTopRightToBottomLeft )
				return false;

			return true;
		}
		#region Internal Methods
		internal bool StyleUpdated
		{
			// Latches the children's flags: once the font or format reports an update,
			// _styleUpdated stays true even if the child's flag later reads false.
			get
			{ 
				// Force the updated flag if any of the child styles 'updated' flags are set
				if ( _font.FontUpdated )
					this._styleUpdated = true;

				if ( _format.FormatUpdated )
					this._styleUpdated = true; 

				return _styleUpdated;
			}
		}
		/// <summary>
		/// The bytes reflect every value pushed into _xf by the setters and the constructor up to
		/// this call.
		/// </summary>
		internal byte[] WriteRecord()
		{
			return _xf.GetBytes();
		}
		#endregion
		#region Internal Properties
		internal ushort FontIndex
		{
			get
			{
				return _fontIndex;
			}
			// Marks the style updated even when the same index is assigned again.
			set
			{
				_fontIndex = value;
				_xf.FontIndex = _fontIndex;
				_styleUpdated = true;
			}
		}

		internal ushort FormatIndex
		{
			get
			{
				return _formatIndex;
			}
			set
			{
				_formatIndex = value;
				_xf.FormatIndex = _formatIndex;
				_styleUpdated = true;
			}
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Copies through the public setters rather than the fields, so each value also reaches the
		/// new object's _xf and the clone reports StyleUpdated true.
		/// </summary>
		public CellStyle Clone()
		{
			CellStyle cs = new CellStyle();
			cs.FontIndex = _fontIndex;
			cs.FormatIndex = _formatIndex;
			// The child font and format are cloned rather than shared, so later changes to them do
			// not reach this style.
			cs.Font = _font.Clone();
			cs.Format = _format.Clone();
			cs.UseParentStyleOptions = ( byte ) _usedAttribute;
			// BorderColour and BorderLineStyle overwrite all four sides, so they are copied before
			// the per-side values, which then put each side back. For example, a style whose
			// border colour is None and whose left colour is set would get SystemBorder on every
			// side from BorderLineStyle, and LeftLineColour then restores the left value.
			cs.BorderColour = _borderColour;
			cs.BorderLineStyle = _borderLineStyle;
			cs.BottomLineColour = _bottomColour;
			cs.BottomLineStyle =_bottomLineStyle;
			cs.CellIsLocked = _cellLocked;
			cs.DiagLineColour = _diagColour;
			cs.DiagLineStyle = _diagLineStyle;
			cs.DiagLineTopLeftToBottomRight = _diagTLBR;
			cs.DiagLineTopRightToBottomLeft = _diagTRBL;
			cs.FormulaHidden = _formulaHidden;
			cs.HorizontalAlignment =_horizAlign;
			cs.LeftLineColour =_leftColour;
			cs.LeftLineStyle = _leftLineStyle;
			cs.Pattern = _fillPattern;
			cs.PatternBackColour =_fillBackColour;
			cs.PatternForeColour = _fillForeColour;
			cs.RightLineColour = _rightColour;
			cs.RightLineStyle = _rightLineStyle;
			cs.StackText = _stackText;
			cs.StyleType = _styleType;
			cs.TextRotationAngle = _rotateAngle;
			cs.TopLineColour =_topColour;
			cs.TopLineStyle = _topLineStyle;
			cs.VerticalAlignment = _vertAlign;
			cs.WrapText =_wrapText;

			return cs;
		}
		internal byte UseParentStyleOptions
		{
			// The byte is cast straight to UsedAttribEnum without a range check and written
			// unchanged into _xf.
			set
			{
				_usedAttribute = ( UsedAttribEnum ) value;
				_xf.UsedAttribute = value;
				this._styleUpdated = true;
			}
		}

		/// <summary>
		/// Child class for cell font information
		/// </summary>
		public ExcelFont Font
		{
			get
			{
				return this._font;
			}
			// Replacing the font does not touch _xf or set _styleUpdated; a change then shows
			// through StyleUpdated only if the new font's own flag is set.
			set
			{
				this._font = value;
			}
		}
		/// <summary>
		/// Child class for cell format
		/// </summary>
		public Format Format
		{
			get
			{
				return this._format;
			}
			// As with Font, replacing the format leaves _xf and _styleUpdated alone and relies on
			// the new format's own flag.
			set
			{
				this._format = value;
			}
		}
		/// <summary>
		/// Determines if the cell is locked
		/// </summary>
		public bool CellIsLocked
		{
			get
			{
				return _cellLocked;
			}
			set
			{
				_cellLocked = value;
				_xf.CellIsLocked = _cellLocked;
				_styleUpdated = true;
			}
		}

		public bool FormulaHidden
		{
			get
			{
				return _formulaHidden;
			}
			set
			{
				_formulaHidden = value;
				_xf.FormulaHidden = _formulaHidden;
				_styleUpdated = true;
			}
		}

		public TypeEnum StyleType
		{
			get
			{
				return _styleType;
			}
			set
			{
				_styleType = value;
				_xf.StyleType = ( byte ) _styleType;
				_styleUpdated = true;
			}
		}

		public HAlignmentEnum HorizontalAlignment
		{
			get
			{
				return _horizAlign;
			}
			set
			{
				_horizAlign = value;
				_xf.HorizontalAlignment = ( byte )_horizAlign;
				_styleUpdated = true;
			}
		}

		public bool WrapText
		{
			get
			{
				return _wrapText;
			}
			set
			{
				_wrapText = value;
				_xf.WrapText = _wrapText;
				_styleUpdated = true;
			}
		}

		public VAlignmentEnum VerticalAlignment
		{
			get
			{
				return _vertAlign;
			}
			set
			{
				_vertAlign = value;
				_xf.VerticalAlignment = ( byte ) _vertAlign;
				_styleUpdated = true;
			}
		}

		public byte TextRotationAngle
		{
			get
			{
				return _rotateAngle;
			}
			// Values above 180 are dropped silently: setting 200 leaves the previous angle in the
			// field and in _xf, and does not mark the style updated.
			set
			{
				if ( value > 180 )
					return;

				_rotateAngle = value;
				_xf.TextRotationAngle = _rotateAngle;
				_styleUpdated = true;
			}
		}

		public bool StackText
		{
			get
			{
				return _stackText;
			}
			set
			{
				_stackText = value;
				_xf.StackText = _stackText;
				_styleUpdated = true;
			}
		}

		public LineStyleEnum LeftLineStyle
		{
			get
			{
				return _leftLineStyle;
			}
			// When a visible line style is set and the side has no colour yet, the colour is set
			// through LeftLineColour so _xf gets it too. For example, a new style given any style
			// other than None ends with a SystemBorder left colour, while a colour chosen earlier
			// is kept.
			set
			{
				_leftLineStyle = value;
				_xf.LeftLineStyle = ( byte ) _leftLineStyle;
				_styleUpdated = true;
				
				// if the line isn't "None" and the color is then assign the default border color
				if ( _leftLineStyle != LineStyleEnum.None )
				{
					// If the colour has been preset then don't change it 
					if ( _leftColour == ColoursEnum.None )
						LeftLineColour = ColoursEnum.SystemBorder;
				}
			}
		}

		public ColoursEnum LeftLineColour
		{
			get
			{
				return _leftColour;
			}
			set
			{
				_leftColour = value;
				_xf.LeftLineColour = ( byte ) _leftColour;
				_styleUpdated = true;
			}
		}

		public LineStyleEnum RightLineStyle
		{
			get
			{
				return _rightLineStyle;
			}
			// Same default-colour rule as LeftLineStyle, applied to the right side.
			set
			{
				_rightLineStyle = value;
				_xf.RightLineStyle = ( byte ) _rightLineStyle;
				_styleUpdated = true;

				// if the line isn't "None" and the color is then assign the default border color
				if ( _rightLineStyle != LineStyleEnum.None )
				{
					// If the colour has been preset then don't change it 
					if ( _rightColour == ColoursEnum.None )
						RightLineColour = ColoursEnum.SystemBorder;
				}
			}
		}

		public ColoursEnum RightLineColour
		{
			get
			{
				return _rightColour;
			}
			set
			{
				_rightColour = value;
				_xf.RightLineColour = ( byte ) _rightColour;
				_styleUpdated = true;
			}
		}

		public LineStyleEnum TopLineStyle
		{
			get
			{
				return _topLineStyle;
			}
			// Same default-colour rule as LeftLineStyle, applied to the top side.
			set
			{
				_topLineStyle = value;
				_xf.TopLineStyle = ( byte ) _topLineStyle;
				_styleUpdated = true;

				// if the line isn't "None" and the color is then assign the default border color
				if ( _topLineStyle != LineStyleEnum.None )
				{
					// If the colour has been preset then don't change it 
					if ( _topColour == ColoursEnum.None )
						TopLineColour = ColoursEnum.SystemBorder;
				}
			}
		}

		public ColoursEnum TopLineColour
		{
			get
			{
				return _topColour;
			}
			set
			{
				_topColour = value;
				_xf.TopLineColour = ( byte ) _topColour;
				_styleUpdated = true;
			}
		}

		public LineStyleEnum BottomLineStyle
		{
			get
			{
				return _bottomLineStyle;
			}
			// Same default-colour rule as LeftLineStyle, applied to the bottom side.
			set
			{
				_bottomLineStyle = value;
				_xf.BottomLineStyle = ( byte ) _bottomLineStyle;
				_styleUpdated = true;
				
				// if the line isn't "None" and the color is then assign the default border color
				if ( _bottomLineStyle != LineStyleEnum.None )
				{
					// If the colour has been preset then don't change it 
					if ( _bottomColour == ColoursEnum.None )
						BottomLineColour = ColoursEnum.SystemBorder;
				}
			}
		}

		public ColoursEnum BottomLineColour
		{
			get
			{
				return _bottomColour;
			}
			set
			{
				_bottomColour = value;
				_xf.BottomLineColour = ( byte ) _bottomColour;
				_styleUpdated = true;
			}
		}

		public FillEnum Pattern
		{
			get
			{
				return _fillPattern;
			}
			set
			{
				_fillPattern = value;
				_xf.FillPattern = ( byte ) _fillPattern;
				_styleUpdated = true;
			}
		}

		public ColoursEnum PatternForeColour
		{
			get
			{
				return _fillForeColour;
			}
			// The constructor starts this at SystemBorder and the back colour at SystemBackground.
			set
			{
				_fillForeColour = value;
				_xf.PatternForeColour = ( byte ) _fillForeColour;
				_styleUpdated = true;
			}
		}

		public ColoursEnum PatternBackColour
		{
			get
			{
				return _fillBackColour;
			}
			set
			{
				_fillBackColour = value;
				_xf.PatternBackColour = ( byte ) _fillBackColour;
				_styleUpdated = true;
			}
		}

		public bool DiagLineTopLeftToBottomRight
		{
			get
			{
				return _diagTLBR;
			}
			// The record stores the flag as a byte, 1 for true and 0 for false.
			set
			{
				_diagTLBR = value;
				_xf.DiagLineTopLeftToBottonRight = ( _diagTLBR ? ( byte ) 1 : ( byte ) 0 );
				_styleUpdated = true;
			}
		}

		public bool DiagLineTopRightToBottomLeft
		{
			get
			{
				return _diagTRBL;
			}
			// Stored in the record as 1 for true and 0 for false, as for the other diagonal.
			set
			{
				_diagTRBL = value;
				_xf.DiagLineTopRightToBottonLeft = ( _diagTRBL ? ( byte ) 1 : ( byte ) 0 );
				_styleUpdated = true;
			}
		}

		public LineStyleEnum DiagLineStyle
		{
			get
			{
				return _diagLineStyle;
			}
			set
			{
				_diagLineStyle = value;
				_xf.DiagLineStyle = ( byte ) value;
				_styleUpdated = true;
				
				// if the line isn't "None" and the color is then assign the default border color
				if ( _diagLineStyle != LineStyleEnum.None )
				{
					// If the colour has been preset then don't change it 
					if ( _diagColour == ColoursEnum.None )
						_diagColour = ColoursEnum.SystemBorder;
				}
			}
		}

		public ColoursEnum DiagLineColour
		{
			get
			{
				return _diagColour;
			}
			set
			{
				_diagColour = value;
				_xf.DiagLineColour = ( byte ) value;
				_styleUpdated = true;
			}
		}
		
		/// <summary>
		/// Sets all cell margins to the same line style
		/// </summary>
		public LineStyleEnum BorderLineStyle
		{
			get
			{
				return _borderLineStyle;
			}
			set
			{
				// Writes the four side fields and _xf directly instead of calling the side
				// setters, so their per-side default colours are skipped. Only the shared border
				// colour is checked: if it is None, BorderColour is set to SystemBorder, which
				// replaces any colour set on a single side earlier.
				_borderLineStyle = value;
				this._topLineStyle = value;
				this._leftLineStyle = value;
				this._bottomLineStyle = value;
				this._rightLineStyle = value;
				_xf.TopLineStyle = (byte)value;
				_xf.LeftLineStyle = (byte)value;
				_xf.BottomLineStyle = (byte)value;
				_xf.RightLineStyle = (byte)value; 
				_styleUpdated = true;

				// if the line isn't "None" and the color is then assign the default border color
				if ( _borderLineStyle != LineStyleEnum.None )
				{
					// If the colour has been preset then don't change it 
					if ( BorderColour == ColoursEnum.None )
						BorderColour = ColoursEnum.SystemBorder;
				}
			}
		}

		/// <summary>
		///  Sets all margins to the same color
		/// </summary>
		public ColoursEnum BorderColour
		{
			get
			{
				return _borderColour;
			}
			set
			{
				// Also overwrites all four side colours, in the fields and in _xf, so a colour set
				// on one side before this call is lost.
				_borderColour = value;
				this._topColour = value;
				this._leftColour = value;
				this._bottomColour = value;
				this._rightColour = value;
				_xf.TopLineColour = (byte)value;
				_xf.LeftLineColour = (byte)value;
				_xf.BottomLineColour = (byte)value;
				_xf.RightLineColour = (byte)value;
				_styleUpdated = true;
			}
		}
		
		#endregion
	}
}
