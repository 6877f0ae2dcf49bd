/*
 * Exception thrown when a model file cannot be loaded. It records which check failed (ErrFlag for
 * a wrong header, ErrContent for an unreadable body) and which model flag was expected.
 */
using System;

namespace Qualero.LineGene.Models
{
    public class ModelDeserializeException : Exception
    {
        public static readonly string ErrFlag = "invalid flag";
        public static readonly string ErrContent = "invalid content";

        public readonly string ModelFlag;
        public readonly string ErrorCode;

        public ModelDeserializeException(string errorCode, string modelFlag)
            : this(errorCode, modelFlag, null)
        {
            this.ErrorCode = errorCode;
            this.ModelFlag = modelFlag;
        }

        public ModelDeserializeException(string errorCode, string modelFlag, Exception innerException)
            : base("Failed to load file.", innerException)
        {
            this.ErrorCode = errorCode;
            this.ModelFlag = modelFlag;
        }
    }
}
