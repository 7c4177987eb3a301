/*
 * Calculation exception for invalid parameters; it passes message and inner exception to its base,
 * so catching the calculation base exception also catches it.
 */
using System;

namespace Base.BaseData.CymerioException
{
    public class InvalidParameterException : CalculationExcption
    {
        public InvalidParameterException()
        {
        }

        public InvalidParameterException(string message)
        : base(message)
        {
        }

        public InvalidParameterException(string message, Exception inner)
        : base(message, inner)
        {
        }
    }
}
