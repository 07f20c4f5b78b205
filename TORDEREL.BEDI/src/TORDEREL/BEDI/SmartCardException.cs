/*
 * Exception for smart card failures, optionally carrying a message.
 */
using System;

namespace TORDEREL.BEDI {
    public class SmartCardException : Exception {
        public SmartCardException() { }
        public SmartCardException(string message) : base(message) { }
    }
}
