/*
 * Exception for a letter placed in a key slot that may not take it. It keeps its text in its own
 * field and returns it through Message.
 */
using System;

namespace FenroRa
{
    public class KeyGenerateException : Exception
    {
        private string message;
        public KeyGenerateException(string message)
        {
            this.message = message;
        }
        public override string Message
        {
            get
            {
                return message;
            }
        }
    }
}
