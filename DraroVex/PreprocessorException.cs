/*
 * Signals malformed directives; Preprocessor.Invoke catches it and returns false.
 */
using System;

namespace DraroVex
{
    class PreprocessorException : System.Exception
    {
        public PreprocessorException(string msg)
            : base(msg)
        { }
    }
}
