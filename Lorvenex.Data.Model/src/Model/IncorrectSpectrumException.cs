using System;

namespace Lorvenex.Data.Model
{
    /// <summary>
    /// Ошибка при научении стандарта, спектры из разных семейств - нефиг их тогда в 1 стандарт подставлять
    /// </summary>
    public class IncorrectSpectrumException : InvalidOperationException
    {
        /// <summary>
        /// Thrown when spectra from different groups are put into one standard.
        /// </summary>
        public IncorrectSpectrumException() : base("Incorrect spectrum for standard - must be from the same group.")
        {
        }
    }
}
