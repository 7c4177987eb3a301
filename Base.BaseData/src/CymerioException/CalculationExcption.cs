/*
 * Base exception for calculation errors, with the three usual constructors; the
 * circular-reference, invalid-formula and invalid-parameter exceptions derive from it.
 */
using System;

namespace Base.BaseData.CymerioException
{
    public class CalculationExcption : Exception
    {
        public CalculationExcption()
        {
        }

        public CalculationExcption(string message)
        : base(message)
        {
        }

        public CalculationExcption(string message, Exception inner)
        : base(message, inner)
        {
        }
    }
}
