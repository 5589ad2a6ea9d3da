/*
 * Collects a worksheet's page setup as separate print records plus two option words: _setupOptions
 * for the SETUP record and _wsBoolOptions for WSBOOL. A public setter either writes a record field
 * directly or flips bits in an option word. WriteRecord_SETUP and WriteRecord_WSBOOL copy their
 * option word into the record at write time, so the bit changes made by Orientation,
 * PrintBlackAndWhite, PrintDraftQuality and StartPage reach the output only through
 * WriteRecord_SETUP.
 */
#region Using Directives
using System;
using System.Data;
#endregion
namespace Ease.Excel.Writer
{
    using Ease.Excel.Common;

    public class PrintSetup
    {
#region Private Feilds
        private XlsBiffWSBool _wsBool;
        private XlsBiffSetup _setup;
        private XlsBiffHCenter _hCenter;
        private XlsBiffVCenter _vCenter;
        private XlsBiffTMargin _tMargin;
        private XlsBiffLMargin _lMargin;
        private XlsBiffBMargin _bMargin;
        private XlsBiffRMargin _rMargin;
        private XlsBiffPrintGridLines _printGrid;
        private XlsBiffPrintSheetHeaders _printHeaders;
        private ushort  _wsBoolOptions;
        private ushort _setupOptions;
#endregion
#region Constructor(s)
        public PrintSetup()
        {
            _setup = new XlsBiffSetup();
            _wsBool = new XlsBiffWSBool();
            _hCenter = new XlsBiffHCenter();
            _vCenter = new XlsBiffVCenter();
            _tMargin = new XlsBiffTMargin();
            _lMargin = new XlsBiffLMargin();
            _bMargin = new XlsBiffBMargin();
            _rMargin = new XlsBiffRMargin();
            _printGrid = new XlsBiffPrintGridLines();
            _printHeaders = new XlsBiffPrintSheetHeaders();

            //set flags for default records
            _wsBoolOptions |= 0x0001; //autobreaks
            // The three default bits give 0x00C1. Bit 0x0100, fit to pages, is added later by
            // FitPagesWide or FitPagesHigh and removed by ScaleFactor.
            _wsBoolOptions |= 0x0040; //summary row below
            _wsBoolOptions |= 0x0080; //summary column right

            //default setup
            _setup.PaperSize = 9;
            _setup.ScaleFactor = 100;
            _setup.HorizontalDpi = 600;
            _setup.VerticalDpi = 600;
            _setup.Copies = 1;
            _setup.FitPagesHigh = 1;
            _setup.FitPagesWide = 1;
            _setup.StartPage = 1;
            _setup.HeaderMargin = 0.5;
            _setup.FooterMargin = 0.5;
            //setup flags
            _setupOptions |= 0x0002; //portrait orientation

            // Later option changes are not copied here; WriteRecord_SETUP copies the current word
            // again.
            _setup.OptionFlags = _setupOptions;

            //margins
            _tMargin.Value = 1.0;
            // Margin records hold inches, while the public setters take centimetres and divide by
            // 2.54.
            _lMargin.Value = 0.7;
            _bMargin.Value = 1.0;
            _rMargin.Value = 0.7;
        }
#endregion
#region Destructor
        ~PrintSetup()
        {
            _setup = null;
            _wsBool = null;
            _hCenter = null;
            _vCenter = null;
            _tMargin = null;
            _lMargin = null;
            _bMargin = null;
            _rMargin = null;
            _printGrid = null;
            _printHeaders = null;
        }
#endregion
#region Records
        internal Byte[] WriteRecord_SETUP()
        {
            // Refreshes the record from _setupOptions so that flag setters called after
            // construction are included.
            _setup.OptionFlags = _setupOptions;
            return _setup.GetBytes();
        }

        internal Byte[] WriteRecord_WSBOOL()
        {
            // The fit-to-page setters copy this word themselves, but the constructor defaults
            // reach the record only through this copy.
            _wsBool.Options = _wsBoolOptions;
            return _wsBool.GetBytes();
        }

        internal Byte[] WriteRecord_HCENTER()
        {
            return _hCenter.GetBytes();
        }

        internal Byte[] Writerecord_VCENTER()
        {
            return _vCenter.GetBytes();
        }

        internal Byte[] Writerecord_TMARGIN()
        {
            return _tMargin.GetBytes();
        }

        internal Byte[] Writerecord_LMARGIN()
        {
            return _lMargin.GetBytes();
        }

        internal Byte[] Writerecord_BMARGIN()
        {
            return _bMargin.GetBytes();
        }

        internal Byte[] Writerecord_RMARGIN()
        {
            return _rMargin.GetBytes();
        }

        internal Byte[] WriteRecord_PRINTGRID()
        {
            return _printGrid.GetBytes();
        }

        internal Byte[] WriteRecord_PRINTHEADER()
        {
            return _printHeaders.GetBytes();
        }
#endregion
#region Public Properties
        ///<summary>
        /// Bottom margin in centimeters
        ///</summary>
        public double BottomMargin
        {
            // Centimetres to inches using 2.54 cm per inch, for example 2.54 cm becomes 1.0.
            set { _bMargin.Value = value / 2.54; }
        }
        /// <summary>
        /// Writes 1 or 0 into the record's Alignment field. CenterVertically, PrintGridLines and
        /// PrintHeaders follow the same pattern.
        /// </summary>
        public bool CenterHorizontally
        {
            set
            {
                if (value == true)
                    _hCenter.Alignment = 1;
                else
                    _hCenter.Alignment = 0;
            }
        }
        public bool CenterVertically
        {
            set
            {
                if (value == true)
                    _vCenter.Alignment = 1;
                else
                    _vCenter.Alignment = 0;
            }
        }
        public ushort Copies
        {
            set { _setup.Copies = value; }
        }
        public ushort FitPagesWide
        {
            set
            {
                // Fitting to pages sets bit 0x0100 in WSBOOL and copies the word at once. A later
                // ScaleFactor clears it again, so whichever of them runs last decides between
                // fitting and scaling.
                _setup.FitPagesWide = value;
                _wsBoolOptions |= 0x0100;
                _wsBool.Options = _wsBoolOptions;
            }
        }
        public ushort FitPagesHigh
        {
            set
            {
                _setup.FitPagesHigh = value;
                _wsBoolOptions |= 0x0100;
                _wsBool.Options = _wsBoolOptions;
            }
        }
        ///<summary>
        /// Print footer margin in centimeters
        ///</summary>
        public double FooterMargin
        {
            set
            {
                // Converted from centimetres to inches like the margins, so 1.27 cm is stored as
                // 0.5.
                _setup.FooterMargin = value / 2.54;
            }
        }
        ///<summary>
        /// Print header margin in centimeters
        ///</summary>
        public double HeaderMargin
        {
            set
            {
                _setup.HeaderMargin = value / 2.54;
            }
        }
        ///<summary>
        /// Left Margin in Centimeters
        ///</summary>
        public double LeftMargin
        {
            // For example, 1.778 cm becomes 0.7 inch, the constructor default.
            set { _lMargin.Value = value / 2.54; }
        }
        public PaperOrientationEnum Orientation
        {
            set
            {
                // ~0x0002 is the int -3, and the unchecked cast turns it into the mask 0xFFFD,
                // which clears only the portrait bit. Any value other than Portrait clears it.
                if (value == PaperOrientationEnum.Portrait)
                    _setupOptions |= 0x0002;
                else
                    _setupOptions &= unchecked((ushort)~0x0002);
            }
        }
        public bool PrintBlackAndWhite
        {
            set
            {
                if (value == true)
                    _setupOptions |= 0x0008;
                else
                    _setupOptions &= unchecked((ushort)~0x0008);
            }
        }

        public bool PrintDraftQuality
        {
            set
            {
                // Draft quality sets bit 0x0010 and also drops both resolutions from 600 to 300
                // dpi; turning it off restores 600.
                if (value == true)
                {
                    _setupOptions |= 0x0010;
                    _setup.HorizontalDpi = 300;
                    _setup.VerticalDpi = 300;
                }
                else
                {
                    _setupOptions &= unchecked((ushort)~0x0010);
                    _setup.HorizontalDpi = 600;
                    _setup.VerticalDpi = 600;
                }
            }
        }
        public PaperSizeEnum PaperSize
        {
            // The enum value is stored as the raw paper size number.
            set { _setup.PaperSize = (ushort)value; }
        }
        public bool PrintGridLines
        {
            set
            {
                if (value == true)
                    _printGrid.Print = 1;
                else
                    _printGrid.Print = 0;
            }
        }
        public bool PrintHeaders
        {
            set
            {
                if (value == true)
                    _printHeaders.Print = 1;
                else
                    _printHeaders.Print = 0;
            }
        }
        public double RightMargin
        {
            set { _rMargin.Value = value / 2.54; }
        }
        public ushort ScaleFactor
        {
            set
            {
                _setup.ScaleFactor = value;
                // Setting a scale turns fit-to-pages off by clearing bit 0x0100 and leaves the
                // other WSBOOL bits as they are.
                _wsBoolOptions &= unchecked( (ushort) ~0x0100);
                _wsBool.Options = _wsBoolOptions;
            }
        }
        public ushort StartPage
        {
            set
            {
                _setup.StartPage = value;
                // Setting a start page also sets bit 0x0080 in the SETUP options, and no setter
                // here clears it.
                _setupOptions |= 0x0080;
            }
        }
        ///<summary>
        /// Top margin in centimeters
        ///</summary>
        public double TopMargin
        {
            set { _tMargin.Value = value / 2.54; }
        }
#endregion
    }
}
