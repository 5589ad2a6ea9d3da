using System;

namespace Ease.Excel.Writer
{
    /// <summary>
    /// Protection status controlling sheet edits
    /// </summary>
    public class SheetProtection
    {
        #region UDTs

        private Common.XlsBiffPassword _password;
        private Common.XlsBiffProtect _protect;
        private Common.XlsBiffObjectProtection _objProtect;
        private Common.XlsBiffScenProtect _scenProtect;

        #endregion

        #region Constructor
        /// <summary>
        /// default class constructor
        /// </summary>
        public SheetProtection()
        {
            //initialize record holders
            _password = new Common.XlsBiffPassword();
            _protect = new Common.XlsBiffProtect();
            _objProtect = new Common.XlsBiffObjectProtection();
            _scenProtect = new Common.XlsBiffScenProtect();
        }
        #endregion

        #region Deconstructor
        /// <summary>
        /// clean up memory used by the class
        /// </summary>
        ~SheetProtection()
        {
            _password = null;
            _protect = null;
            _objProtect = null;
            _scenProtect = null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Composes the sheet protection records into a byte array
        /// </summary>
        /// <returns>byte array representing entire sheet protection status</returns>
        internal byte[] WriteRecord()
        {
            // Four 6-byte records in a fixed order: sheet, scenario, object, then password, making
            // 24 bytes. Only the first 6 bytes of each GetBytes result are copied.
            byte[] bData = new byte[24];

            //Worksheet protection
            byte[] bytes
                = _protect.GetBytes();
            System.Buffer.BlockCopy(bytes, 0, bData, 0, 6);

            //Scenario protection
            bytes = null;
            bytes
                = _scenProtect.GetBytes();
            System.Buffer.BlockCopy(bytes, 0, bData, 6, 6);

            //Object protection
            bytes = null;
            bytes
                    = _objProtect.GetBytes();
            System.Buffer.BlockCopy(bytes, 0, bData, 12, 6);

            //Sheet protection password
            bytes = null;
            bytes
                    = _password.GetBytes();
            System.Buffer.BlockCopy(bytes, 0, bData, 18, 6);

            return bData;
        }

        /// <summary>
        /// assigns a password to the sheet
        /// </summary>
        /// <param name="password">password of max length 15 chars (extra chars are ignored)</param>
        internal void ProtectSheet(string password)
        {
            // All three protection flags are set even when the password is empty.
            _protect.Protect = 1;
            _scenProtect.Protect = 1;
            _objProtect.Protect = 1;

            // An empty password leaves the password record without a hash. A null password throws
            // here.
            if (password.Length > 0)
                _password.Protect = (ushort)this.GetPasswordHash(password);

        }

        /// <summary>
        /// compute a hash of the passwrod 
        /// </summary>
        /// <remarks>
        /// This method is a simple hash, and not cryptographically secure
        /// </remarks>
        /// <param name="password">password to hash</param>
        /// <returns>simple hash of the password</returns>
        private short GetPasswordHash(string password)
        {
            // The hash XORs each character's shifted value, then XORs in the length and the 0xCE4B
            // bit pattern.
            short wPasswordHash = 0;
            short wPasswordLength = (short)password.Length;

            for (short i = 1; i <= wPasswordLength; i++)
            {
                // The cast keeps only the low 8 bits of each character. Positions count from 1, so
                // the first character is shifted by 1.
                byte nPasswordByte = (byte)password[i - 1];
                short nPasswordShort = RotateBit(nPasswordByte, i);
                wPasswordHash ^= nPasswordShort;
            }

            // Base-16 parsing into a short gives the raw 0xCE4B bit pattern as a negative value,
            // not an overflow.
            short value = Convert.ToInt16("CE4B", 16);

            wPasswordHash = (short)(wPasswordHash ^ wPasswordLength ^ value);
            return wPasswordHash;
        }

        /// <summary>
        /// binary manipulation in the password hash generation
        /// </summary>
        /// <param name="value">value to be modified</param>
        /// <param name="bit">offset for amount of bit rotation to perform</param>
        /// <returns></returns>
        private short RotateBit(byte value, int bit)
        {
            // The product keeps every bit; each bit from 15 up is then rotated down by 15 places,
            // a left rotation within 15 bits.
            int rslt = value;

            //Overflow
            rslt = rslt * (int)Math.Pow(2, bit);

            bool hasBit;
            for (short i = 15; i <= 30; i++)
            {
                // For example, 0x41 at position 1 gives 0x82. At position 9 it gives 0x8200, which
                // becomes 0x0201.
                hasBit = (rslt & (int)(Math.Pow(2, i))) > 0;

                if (hasBit)
                {
                    //Remove Bit
                    rslt = rslt & ~((int)Math.Pow(2, i));
                    //Add Bit
                    rslt = rslt | (int)Math.Pow(2, i - 15);
                }
            }

            byte[] rsltBytes = new byte[2];
            Buffer.BlockCopy(BitConverter.GetBytes(rslt), 0, rsltBytes, 0, 2);

            return BitConverter.ToInt16(rsltBytes, 0);
        }

        #endregion
    }
}
