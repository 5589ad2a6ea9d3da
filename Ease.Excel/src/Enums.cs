using System;

namespace Ease.Excel
{
	/// <summary>
	/// This token enumeration is used in formula translation
	/// </summary>
	internal enum TokenEnum : byte
	{
		/// <summary>
		/// This token is for a numerical value whose range falls within a ushort data size of 2 bytes
		/// </summary>
		INT = 0x1E,
		/// <summary>
		/// This token represents any varable numeric value whose range is such that it needs a byte alocation of 8 bytes
		/// </summary>
		NUM = 0x1F,
		/// <summary>
		/// This token is for the addition operator
		/// </summary>
		ADD = 0x3,
		/// <summary>
		/// This token is for the subtraction operator
		/// </summary>
		SUBTRACT = 0x4,
		/// <summary>
		/// This token is for the multiplication operator
		/// </summary>
		MULTIPLY = 0x5,
		/// <summary>
		/// This token is for the divide operator
		/// </summary>
		DIVIDE = 0x6,
		/// <summary>
		/// This token is for the power
		/// </summary>
		POWER = 0x7,
		/// <summary>
		/// This TOKEN is for openning and closing brace
		/// </summary>
		PAREN = 0x15
	}

	/// <summary>
	/// This represents the available formulas used in this API. More would come in the future releases
	/// </summary>
	internal enum FormulaEnum : uint
	{
		/// <summary>
		/// Represents the SUM function
		/// </summary>
		SUM = 0x1019,
		/// <summary>
		/// Represents the AVERAGE function
		/// </summary>
		AVERAGE = 0x50142,
		COUNT = 0x142
	}






	/// <summary>
	/// Codes 0x03 to 0x05 have no member, so casting a stored byte can yield an unnamed value.
	/// </summary>
	internal enum SheetType : byte
	{
		Worksheet = 0x00,
		MacroSheet = 0x01,
		Chart = 0x02,
		VBModule = 0x06
	}
	/// <summary>
	/// These byte values reach the sheet record through BoundSheet.Visible.
	/// </summary>
	public enum SheetVisibility : byte
	{
		Visible = 0x00,
		Hidden = 0x01,
		VeryHidden = 0x02,
	}

	/// <summary>
	/// Each member is a single bit meant to be combined with OR. There is no Flags attribute, so
	/// ToString on a combination prints a number.
	/// </summary>
	public enum Window2OptionsEnum : ushort
	{
		ShowFormulas = 0x0001,
		ShowGridLines = 0x0002,
		ShowSheetHeader = 0x0004,
		ShowZeroValues = 0x0010,
		SheetSelected = 0x0200,
		DisplayFormulas = ShowFormulas,
		DisplayGridLines = ShowGridLines,
		DisplayHeaders = ShowSheetHeader,
		DisplayZeroValues = ShowZeroValues,
		Selected = SheetSelected,
		DisplayVisible = SheetVisible,
		SheetVisible = 0x0400
	}


	/// <summary>
	/// This enum represents the basic common options that help to trigger 
	/// an event
	///	This is a partially defiend enum. More attributes may have to be
	///	included depending on future requirements.
	/// </summary>
	public enum UsedAttribEnum : byte
	{
		/// <summary>
		/// These are single-bit values and are combined with OR like Window2OptionsEnum.
		/// </summary>
		NumberFormat = 0x1,
		Font = 0x2,
		Alignment = 0x4,
		BorderLines = 0x8,
		BackgroundStyle = 0x10,
		CellProtection = 0x20
	}

	/// <summary>
	/// This enum represents the common horizontal alignment option
	/// available in Excel
	/// </summary>
	public enum HAlignmentEnum : ushort
	{
		/// <summary>
		/// This is for having the contents to align as is stored inside the cell
		/// </summary>
		General = 0x00,
		/// <summary>
		/// This variable for aligning contents to the left border of the cell.
		/// </summary>
		Left = 0x01,
		/// <summary>
		/// This variable for aligning contents to the center of the pell
		/// </summary>
		Center = 0x02,
		/// <summary>
		/// This variable is for aligning contents to the right border of the cell
		/// </summary>
		Right = 0x03,
		/// <summary>
		/// This is for repeating the current content till it fills the cell.
		///			Equal to the one available is the Format Cell style in Format Menu in  Excel
		/// </summary>
		Fill = 0x04,
		/// <summary>
		/// This is for justifying the contents within the cell
		/// </summary>
		Justify = 0x05,
		/// <summary>
		/// This is for centering the contents across the selection
		/// </summary>
		CenterSelection = 0x06
	}

	/// <summary>
	/// This enum represents the common vertical alignment option
	/// available in Excel
	/// </summary>
	public enum VAlignmentEnum : ushort
	{
		Top = 0x00,
		Center = 0x01,
		Bottom = 0x02,
		Justify = 0x03
	}

	/// <summary>
	/// This enum represents the common Paper orientation accepted by Excel
	/// </summary>
	public enum PaperOrientationEnum : ushort
	{
		/// <summary>
		/// Portrait equals the Portrait bit of SetupOptionsEnum; Landscape is that bit left clear.
		/// </summary>
		Portrait = 0x02,
		Landscape = 0x00
	}
	/// <summary>
	/// Each member is a single bit; 0x20 has no member.
	/// </summary>
	public enum SetupOptionsEnum : ushort
	{
		PagesInRows = 0x01,
		Portrait = 0x02,
		SettingsNotInitialized = 0x04,
		BlackAndWhite = 0x08,
		DraftQuality = 0x10,
		OrientationNotInitialized = 0x40,
		UseStartPageNumber = 0x80
	}

	/// <summary>
	/// This enumeration represents all Cell types availabel in Excel,
	/// Represents values for the cell type requested.
	/// </summary>
	public enum CellTypeEnum : ushort
	{
		/// <summary>
		/// This enumeration represents Blank cell in an Excel worksheet
		/// </summary>
		Blank = 0x00,
		/// <summary>
		/// This enumeration represents Label cell in an Excel worksheet
		/// </summary>
		Label = 0x01,
		/// <summary>
		/// This enumeration represents Formula cell in an Excel worksheet
		/// </summary>
		Formula = 0x02,
		/// <summary>
		/// This enumeration represent values for Number cell in an Excel worksheet
		/// </summary>
		Number = 0x03
	}

	/// <summary>
	/// 
	/// <para>
	/// This is the enum that munges ExcelCellTypeEnum and the byte stream read for cells
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class in turn should never be used for any purpose else.
	/// </para>
	/// </remarks>
	public enum ExcelCellTypeEnum : uint
	{
		/// <summary>
		/// BLANK Cell in Excel worksheet
		/// </summary>
		BLANK = 0x00000001,
		/// <summary>
		/// LABEL Cell in Excel worksheet
		/// </summary>
		LABEL = 0x00000002,
		/// <summary>
		/// NUMBER Cell in Excel worksheet
		/// </summary>
		NUMBER = 0x00000003,
		/// <summary>
		/// FORMULA Cell in Excel worksheet
		/// </summary>
		FORMULA = 0x00000004,
		/// <summary>
		/// DATE Cell in Excel worksheet
		/// </summary>
		DATE = 0x00000005
	}

	/// <summary>
	/// This munges the values of Formulas in a cell with type-marker
	/// </summary>
	internal enum FormulaTyepeEnum : uint
	{
		/// <summary>
		/// Basic formula in Excel worksheet if saved in BIFF8 format
		/// </summary>
		CELL = 0x00000,
		/// <summary>
		/// Shared formula in Excel worksheet
		/// </summary>
		SHARED = 0x00001,
		/// <summary>
		/// Array formula in Excel worksheet
		/// </summary>
		ARRAY = 0x00002,
		/// <summary>
		/// Formula used to define conditional format
		/// </summary>
		CONDFOMRAT = 0x00003,
		/// <summary>
		/// Formula used to define name range.
		/// </summary>
		NAMEDRANGE = 0x00004
	}

	/// <summary>
	/// STGM munges the STGM enum of OLE2.
	/// </summary>
	[Flags]
	internal enum STGMEnum : uint
	{
		/// <summary>
		/// READ, FAILIFTHERE and DIRECT are all zero, so a mask test always matches them and cannot
		/// tell them from the absence of other bits.
		/// </summary>
		READ = 0x00000000,
		WRITE = 0x00000001,
		READWRITE = 0x00000002,
		SHARE_DENY_NONE = 0x00000040,
		/// <summary>
		/// SHARE_DENY_READ, 0x30, is the SHARE_EXCLUSIVE and SHARE_DENY_WRITE bits together. Share
		/// modes must therefore be compared as a whole value, not bit by bit.
		/// </summary>
		SHARE_DENY_READ = 0x00000030,
		SHARE_DENY_WRITE = 0x00000020,
		SHARE_EXCLUSIVE = 0x00000010,
		PRIORITY = 0x00040000,
		CREATE = 0x00001000,
		CONVERT = 0x00020000,
		FAILIFTHERE = 0x00000000,
		DIRECT = 0x00000000,
		TRANSACTED = 0x00010000,
		NOSCRATCH = 0x00100000,
		NOSNAPSHOT = 0x00200000,
		SIMPLE = 0x08000000,
		DIRECT_SWMR = 0x00400000,
		DELETEONRELEASE = 0x04000000,
	}

	/// <summary>
	/// Values follow declaration order from 0 to 5, so reordering the members changes their
	/// numbers.
	/// </summary>
	internal enum STGTY : byte
	{
		INVALID,
		STORAGE,
		STGTY_STREAM,
		STGTY_LOCKBYTES,
		STGTY_PROPERTY,
		STGTY_ROOT
	}

	/// <summary>
	/// The markers occupy the top four uint values, so real sector indices must stay below
	/// 0xFFFFFFFC.
	/// </summary>
	internal enum FATMARKERS : uint
	{
		/// <summary>
		/// End Of Chain Marker
		/// </summary>
		EndOfChain = 0xFFFFFFFE,
		/// <summary>
		/// Free Space marker
		/// </summary>
		FreeSpace = 0xFFFFFFFF,
		/// <summary>
		/// FAT maker
		/// </summary>
		FatSector = 0xFFFFFFFD,
		/// <summary>
		/// DIF marker
		/// </summary>
		DifSector = 0xFFFFFFFC
	}

	public enum TypeEnum : ushort
	{
		Cell = 0x00,
		Style = 0x01
	}
	/// <summary>
	/// 
	/// <para>
	/// It munges the underline values in Excel
	/// </para>
	/// </summary>
	public enum FontUnderlineTypeEnum : ushort
	{
		None = 0x00,
		Single = 0x01,
		Double = 0x02,
		/// <summary>
		/// The accounting styles are the single and double values with 0x20 added.
		/// </summary>
		SingleAccounting = 0x21,
		DoubleAccounting = 0x22
	}

	/// <summary>
	/// Every value fits in a byte even though the type is ushort.
	/// </summary>
	public enum FontCharacterSetEnum : ushort
	{
		ANSI = 0x00,
		Symbol = 0x02,
		AppleRoman = 0x4D,
		Japanese = 0x80,
		Korean_Hangul = 0x81,
		Korean_Johab = 0x82,
		Chinese_Simplified = 0x86,
		Chinese_Traditional = 0x88,
		Greek = 0xA1,
		Turkish = 0xA2,
		Vietnamese = 0xA3,
		Hebrew = 0xB1,
		Arabic = 0xB2,
		Baltic = 0xBA,
		Cyrillic = 0xCC,
		Thai = 0xDE,
		LatinII = 0xEE,
		LatinI = 0xFF
	}

	public enum FontFamilyEnum : ushort
	{
		None = 0x00,
		Roman = 0x01,
		Swiss = 0x02,
		Modern = 0x03,
		Script = 0x04,
		Decorative = 0x05
	}

	/// <summary>
	/// Font attributes
	/// </summary>
	public enum FontAttributesEnum : ushort
	{
		/// <summary>
		/// These are single bits combined with OR; Normal means no bit is set.
		/// </summary>
		Normal = 0x00,
		Bold = 0x01,
		Italic = 0x02,
		Underlined = 0x04,
		StruckOut = 0x08
	}

	public enum FontBoldWeightEnum : ushort
	{
		/// <summary>
		/// These weights are 400 and 700 in decimal.
		/// </summary>
		Normal = 0x190,
		Bold = 0x2BC
	}

	public enum FontEscapementEnum : ushort
	{
		None = 0x00,
		SuperScript = 0x01,
		SubScript = 0x02
	}

	public enum FontStyleEnum : ushort
	{
		Regular = 0x00,
		Bold = 0x01,
		Italic = 0x02,
		/// <summary>
		/// BoldItalic equals Bold OR Italic.
		/// </summary>
		BoldItalic = 0x03
	}

	/// <summary>
	/// The patterns run without gaps from 0x00 to 0x10.
	/// </summary>
	public enum FillEnum : ushort
	{
		/// <summary>
		/// Represents an unfilled cell
		/// </summary>
		None = 0x00,
		/// <summary>
		/// Represents a plain solid color side
		/// </summary>
		Solid = 0x01,
		FineDots = 0x02,
		AltBars = 0x03,
		SparseDots = 0x04,
		ThickHorizontalBands = 0x05,
		ThickVerticalBands = 0x06,
		ThickBackwardDiag = 0x07,
		ThickForwardDiag = 0x08,
		BigSpots = 0x09,
		Bricks = 0x0A,
		ThinHorizontalBands = 0x0B,
		ThinVerticalBands = 0x0C,
		ThinBackwardDiag = 0x0D,
		ThinForwardDiag = 0x0E,
		Squares = 0x0F,
		Diamonds = 0x10
	}

	/// <summary>
	/// Represents color in Decreasing order of their frequency in the 56-Sample Palette
	/// </summary>
	internal enum DECOLOR : byte
	{
		/// <summary>
		/// The values are implicit, 0 and 1, so member order fixes them.
		/// </summary>
		RED,
		BLACK
	}

	[Flags]
	internal enum Window1Flags : ushort
	{
		/// <summary>
		/// Bit 0x0004 has no member.
		/// </summary>
		Hidden = 0x0001,
		Minimized = 0x0002,
		HScrollVisible = 0x0008,
		VScrollVisible = 0x0010,
		WorkbookTabs = 0x0020
	}

	[Flags]
	internal enum FormulaFlags : ushort
	{
		/// <summary>
		/// Bit 0x0004 has no member.
		/// </summary>
		AlwaysCalc = 0x0001,
		CalcOnLoad = 0x0002,
		SharedFormulaGroup = 0x0008
	}

	[Flags]
	internal enum FormattedUnicodeStringFlags : byte
	{
		MultiByte = 0x01,
		HasExtendedString = 0x04,
		HasFormatting = 0x08
	}

	internal enum EscapEnum : byte
	{
		/// <summary>
		/// These are the ASCII tab (9) and carriage return (13) codes.
		/// </summary>
		TAB = 0x09,
		CR = 0x0D
	}

	/// <summary>
	/// XF border line styles; the values are BIFF8's 4-bit codes, so None must stay 0.
	/// </summary>
	public enum LineStyleEnum : byte
	{
		None = 0,
		Thin = 1,
		Medium = 2,
		Dashed = 3,
		Dotted = 4,
		Thick = 5,
		Double = 6,
		Hair = 7,
		MediumDashed = 8,
		DashDot = 9,
		MediumDashDot = 10,
		DashDotDot = 11,
		MediumDashDotDot = 12,
		SlantDashDot = 13
	}

	/// <summary>
	/// BIFF8 palette indexes. None (0) marks an unset colour; SystemBorder and SystemBackground
	/// are the window's own colours, SystemText the automatic font colour.
	/// </summary>
	public enum ColoursEnum : ushort
	{
		None = 0,
		Black = 8,
		White = 9,
		Red = 10,
		BrightGreen = 11,
		Blue = 12,
		Yellow = 13,
		Pink = 14,
		Turquoise = 15,
		DarkRed = 16,
		Green = 17,
		DarkBlue = 18,
		DarkYellow = 19,
		Violet = 20,
		Teal = 21,
		Gray25 = 22,
		Gray50 = 23,
		Periwinkle = 24,
		Plum2 = 25,
		Ivory = 26,
		LightTurquoise2 = 27,
		DarkPurple = 28,
		Coral = 29,
		OceanBlue = 30,
		IceBlue = 31,
		DarkBlue2 = 32,
		Pink2 = 33,
		Yellow2 = 34,
		Turquoise2 = 35,
		Violet2 = 36,
		DarkRed2 = 37,
		Teal2 = 38,
		Blue2 = 39,
		SkyBlue = 40,
		LightTurquoise = 41,
		LightGreen = 42,
		LightYellow = 43,
		PaleBlue = 44,
		Rose = 45,
		Lavender = 46,
		Tan = 47,
		LightBlue = 48,
		Aqua = 49,
		Lime = 50,
		Gold = 51,
		LightOrange = 52,
		Orange = 53,
		BlueGray = 54,
		Gray40 = 55,
		DarkTeal = 56,
		SeaGreen = 57,
		DarkGreen = 58,
		OliveGreen = 59,
		Brown = 60,
		Plum = 61,
		Indigo = 62,
		Gray80 = 63,
		SystemBorder = 0x40,
		SystemBackground = 0x41,
		SystemText = 0x7FFF
	}

	/// <summary>
	/// SETUP paper sizes: the Windows DMPAPER codes.
	/// </summary>
	public enum PaperSizeEnum : ushort
	{
		Letter = 1,
		LetterSmall = 2,
		Tabloid = 3,
		Ledger = 4,
		Legal = 5,
		Statement = 6,
		Executive = 7,
		A3 = 8,
		A4 = 9,
		A4Small = 10,
		A5 = 11,
		B4 = 12,
		B5 = 13,
		Folio = 14,
		Quarto = 15,
		Size10x14 = 16,
		Size11x17 = 17,
		Note = 18,
		Envelope9 = 19,
		Envelope10 = 20,
		Envelope11 = 21,
		Envelope12 = 22,
		Envelope14 = 23,
		CSheet = 24,
		DSheet = 25,
		ESheet = 26,
		EnvelopeDL = 27,
		EnvelopeC5 = 28,
		EnvelopeC3 = 29,
		EnvelopeC4 = 30,
		EnvelopeC6 = 31,
		EnvelopeC65 = 32,
		EnvelopeB4 = 33,
		EnvelopeB5 = 34,
		EnvelopeB6 = 35,
		EnvelopeItaly = 36,
		EnvelopeMonarch = 37,
		EnvelopePersonal = 38,
		FanfoldUS = 39,
		FanfoldStdGerman = 40,
		FanfoldLglGerman = 41
	}

	/// <summary>
	/// The BOF record's substream type.
	/// </summary>
	internal enum BIFFTYPE : ushort
	{
		WorkbookGlobals = 0x0005,
		VBModule = 0x0006,
		Worksheet = 0x0010,
		Chart = 0x0020,
		MacroSheet = 0x0040,
		Workspace = 0x0100
	}

	/// <summary>
	/// BIFF8 error codes of BOOLERR and FORMULA results.
	/// </summary>
	internal enum FORMULAERROREnum : byte
	{
		NULL = 0x00,
		DIV0 = 0x07,
		VALUE = 0x0F,
		REF = 0x17,
		NAME = 0x1D,
		NUM = 0x24,
		NA = 0x2A
	}
}
