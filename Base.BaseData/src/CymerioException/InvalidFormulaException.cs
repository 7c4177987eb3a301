/*
 * Calculation exception for invalid formulas; it passes message and inner exception to its base,
 * so catching the calculation base exception also catches it.
 */
using System;

namespace Base.BaseData.CymerioException
{
    public class InvalidFormulaException : CalculationExcption
    {
        public InvalidFormulaException()
        {
        }

        public InvalidFormulaException(string message)
        : base(message)
        {
        }

        public InvalidFormulaException(string message, Exception inner)
        : base(message, inner)
        {
        }

    }
}
