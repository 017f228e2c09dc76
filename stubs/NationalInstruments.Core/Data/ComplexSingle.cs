// Stand-in for the host's single-precision complex number.
using System;

namespace NationalInstruments
{
    /// <summary>
    /// A complex number with single-precision real and imaginary parts.
    /// </summary>
    public readonly struct ComplexSingle
    {
        /// <summary>
        /// Creates a complex number from its real and imaginary parts.
        /// </summary>
        public ComplexSingle(float real, float imaginary)
        {
            this.Real = real;
            this.Imaginary = imaginary;
        }

        /// <summary>
        /// Gets the real part.
        /// </summary>
        public float Real { get; }

        /// <summary>
        /// Gets the imaginary part.
        /// </summary>
        public float Imaginary { get; }

        /// <summary>
        /// Gets the magnitude, the distance from the origin.
        /// </summary>
        public float Magnitude => (float)Math.Sqrt(((double)this.Real * this.Real) + ((double)this.Imaginary * this.Imaginary));

        /// <summary>
        /// Gets the phase in radians, from -π to π.
        /// </summary>
        public float Phase => (float)Math.Atan2(this.Imaginary, this.Real);

        /// <summary>
        /// Divides one complex number by another.
        /// </summary>
        public static ComplexSingle operator /(ComplexSingle dividend, ComplexSingle divisor)
        {
            double denominator = ((double)divisor.Real * divisor.Real) + ((double)divisor.Imaginary * divisor.Imaginary);
            double real = (((double)dividend.Real * divisor.Real) + ((double)dividend.Imaginary * divisor.Imaginary)) / denominator;
            double imaginary = (((double)dividend.Imaginary * divisor.Real) - ((double)dividend.Real * divisor.Imaginary)) / denominator;
            return new ComplexSingle((float)real, (float)imaginary);
        }
    }
}
