/*
 * Names a validator type for a class or parameter; the attribute only stores that type.
 */
using System;

namespace Lorvenex.Windows.DataForms
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter)]
    public class ValidatorAttribute : Attribute
    {
        public Type ValidatorType { get; }

        public ValidatorAttribute(Type validatorType)
        {
            ValidatorType = validatorType;
        }
    }
}
