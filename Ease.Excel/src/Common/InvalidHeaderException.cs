using System;

namespace Ease.Excel.Common
{
    /// <summary>
    /// Internal, so code outside this assembly can catch it only as Exception. All three
    /// constructors pass straight through to the base class.
    /// </summary>
    internal class InvalidHeaderException : Exception
    {
        /// <summary>
        /// default constructor
        /// </summary>
        internal InvalidHeaderException() 
            : base()
        {
        }

        /// <summary>
        /// constructor which accepts a message
        /// </summary>
        /// <param name="message">Message representing current Exception</param>
        internal InvalidHeaderException(string message) 
            : base(message) 
        { 
        }
        
        /// <summary>
        /// constructor which accepts a message and an innerException
        /// </summary>
        /// <param name="message">Message representing current Exception</param>
        /// <param name="innerException">Exception that throwed this Exception</param>
        internal InvalidHeaderException(string message, Exception innerException) 
            : base(message, innerException) 
        { 
        }
    }
}
