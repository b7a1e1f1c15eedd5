using System;

namespace BradaVan.ADACS.XMOT
{
    /// <summary>
    /// A common exception class for the application.  
    /// </summary>
    public class XMException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Text describing error</param>
        public XMException(string message)
            : base(message)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Text describing error</param>
        /// <param name="ex">Inner exception</param>
        public XMException(string message, Exception ex)
            : base(message, ex)
        { }

    }
}
