/*
 * Serialises values into a growable byte list at a movable write offset. Each write first grows
 * the list with zeros in 2048-byte steps, then raises _lastByte, the end of the furthest write,
 * and then copies the bytes and advances the offset. Stream returns only the bytes up to
 * _lastByte, so padding past it is left out, while gaps before it come back as zeros.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace Ease.Excel.Writer
{
    /// <summary>
    /// The basic Writer, it does the following;
    /// 
    /// 1. Converts the value to a byte array
    /// 2. Determines if the buffer needs to be increased
    /// 3. copies the bytes to the stream
    /// </summary>
	internal class BinaryWriter
    {
    	const int IncBufferSize = 2048;
        /// <summary>
        /// Moving Position back does not lower _lastByte.
        /// </summary>
        int _lastByte;
        int _bufferSize;
        int _offset;
        List<byte> _binayStream;
    
        
        internal BinaryWriter()
        {
            _offset = 0;
            _bufferSize = 0;
            _binayStream = new List<byte>();
        }

        /// <summary>
        /// This constructor buffer is the number of bytes of what should be output
        /// </summary>
        /// <param name="numBytes">Number of bytes that will be output</param>
        internal BinaryWriter(int numBytes)
        {
            _offset = 0;
            _bufferSize = numBytes;
            _binayStream= new List<byte>(_bufferSize);
            while (_binayStream.Count < _bufferSize)
                _binayStream.Add(0);
        }
        
        private void UpdateLastByte(int bytesToAdd)
        {
            if (_offset + bytesToAdd > _lastByte)
                _lastByte = _offset + bytesToAdd;
        }
		private void IncreaseBuffer(int bytesToAdd)
		{
            // Growth starts as soon as a write would reach the end: at offset 2040, writing 8
            // bytes into 2048 grows the buffer to 4096, and the loop adds one step at a time until
            // the write fits.
            if (_offset + bytesToAdd >= _bufferSize)
            {
                do
                {
                    _bufferSize += IncBufferSize;
                } while (_offset + bytesToAdd > _bufferSize);
                // New space is filled with zeros so the indexed assignments below stay inside the
                // list.
                while (_binayStream.Count < _bufferSize)
                {
                    _binayStream.Add(0);
                }
            }
        }
    
        internal void WriteBytes(byte value)
        {
            IncreaseBuffer(1);
            UpdateLastByte(1);
			_binayStream[_offset] = value;
			_offset++;
        }
    
        internal void WriteBytes(byte[] value)
        {
        	// A null or empty array writes nothing and leaves the offset unchanged.
        	int count = value == null ? 0 : value.Length;
        	if (count <= 0)
        		return;
			IncreaseBuffer(count);
			UpdateLastByte(count);
			for (int i = 0; i < count ; i++)
				_binayStream[_offset + i] = value[i];
			_offset += count;
        }
    
        internal void WriteBytes(bool value)
        {
            IncreaseBuffer(2);
            UpdateLastByte(2);
            // True writes FF FF. False writes nothing into those two bytes, so they keep whatever
            // the list holds there, which is zero in fresh space, and the offset still advances by
            // 2.
            if (value)
            {
                _binayStream[_offset] = 0xFF;
                _binayStream[_offset + 1] = 0xFF;
            }
            _offset += 2;
        }
    
        internal void WriteBytes(ushort value)
        {
            IncreaseBuffer(2);
            UpdateLastByte(2);
            // BitConverter gives the bytes in the machine's byte order.
            byte[] bytes = BitConverter.GetBytes(value);
            for (int count = 0; count < 2; count++ )
            {
                _binayStream[_offset + count] = bytes[count];
            }
            _offset += 2;
        }
    
        internal void WriteBytes(uint value)
        {
        	IncreaseBuffer(4);
            UpdateLastByte(4);
            byte[] bytes = BitConverter.GetBytes(value);
            for (int count = 0; count < 4; count++ )
            {
                _binayStream[_offset + count] = bytes[count];
            }
            _offset += 4;

        }

        internal void WriteBytes(float value)
        {
      		IncreaseBuffer(4);
            UpdateLastByte(4);
            byte[] bytes = BitConverter.GetBytes(value);
            for (int count = 0; count < 4; count++ )
            {
                _binayStream[_offset + count] = bytes[count];
            }
            _offset += 4;
        }

        internal void WriteBytes(double value)
        {
        	IncreaseBuffer(8);
            UpdateLastByte(8);
            byte[] bytes = BitConverter.GetBytes(value);
            for (int count = 0; count < 8; count++ )
            {
                _binayStream[_offset + count] = bytes[count];
            }
            _offset += 8;
        }
    	
        internal void WriteBytes(DateTime value)
        {
        	IncreaseBuffer(8);
            UpdateLastByte(8);
            // The date is stored as its OLE Automation double, 8 bytes.
            double tm = value.ToOADate();
            byte[] bytes = BitConverter.GetBytes(tm);
            for (int count = 0; count < 8; count++ )
                _binayStream[_offset + count] = bytes[count];
            _offset += 8;
        }
        
        internal void WriteBytes(string value)
		{
        	// Writes a 2-byte prefix holding the low 16 bits of the character count, then the text
        	// in Encoding.Default; "abc" becomes 03 00 followed by three bytes.
        	int len = value.Length;
        	IncreaseBuffer(len + 2);
            UpdateLastByte(len + 2);    
            byte[] bytes = BitConverter.GetBytes(len);
            for (int count = 0; count < 2; count++)
                _binayStream[_offset + count] = bytes[count];
            _offset += 2;
            bytes = null;
            if (len > 0)
            {
            	// If the encoding yields more bytes than characters, the nested WriteBytes grows
            	// the buffer and _lastByte again from the new offset.
            	bytes = Encoding.Default.GetBytes(value);
            	WriteBytes(bytes);
            }
        }
        
        internal int Position
        {
        	get{ return _offset;}
        	// Position must not be negative. Setting it past the buffer grows the buffer, and later
        	// writes there raise _lastByte.
        	set{
        		if(value < 0)
        			throw new Exception("Attempt to move past beginning of stream");
        		if(value > _bufferSize)
        			IncreaseBuffer(value - _bufferSize + 1);
				// Each write method sizes the buffer from the current offset, so a later write at
				// a far Position still grows the list to fit.
				_offset = value;
        	}
        }
        internal byte[] Stream
        {
			get
			{
            	// Returns a new array holding the first _lastByte bytes, so later writes do not
            	// change it.
            	byte[] bytes = new byte[_lastByte];
            	_binayStream.CopyTo(0,bytes,0,_lastByte);
            	return bytes;
			}
			// Replaces the content, size and _lastByte but leaves _offset unchanged.
			set
			{
				_binayStream = new List<byte>(value.Length);
				_bufferSize = value.Length;
				_lastByte = value.Length;
				for (int i = 0; i < _bufferSize; i++)
					_binayStream.Add(value[i]);
			}
        }
        
    }
        
       
}
