/*
 * Calculation exception for circular references; it passes message and inner exception to its
 * base, so catching the calculation base exception also catches it.
 */
using System;

namespace Base.BaseData.CymerioException
{
    public class CircularReferenceException : CalculationExcption
    {
        public CircularReferenceException()
        {
        }

        public CircularReferenceException(string message)
        : base(message)
        {
        }

        public CircularReferenceException(string message, Exception inner)
        : base(message, inner)
        {
        }
    }
}
