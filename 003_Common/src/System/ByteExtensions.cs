/*
 * Converts a byte count into the given unit, dividing by 1024 once per unit step.
 */
using System;

namespace System
{
    public static class ByteExtensions
    {
        public static double ToByteSize(this long value, SizeUnits unit)
        {
            return (value / Math.Pow(1024, (int)unit));
        }
    }
}
