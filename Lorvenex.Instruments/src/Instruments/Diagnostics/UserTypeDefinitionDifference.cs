using System;

namespace Lorvenex.Instruments.Diagnostics
{
    /// <summary>
    /// Defines the differences between instrument implementation and description for 
    /// user types
    /// </summary>
    /// <seealso cref="Lorvenex.Instruments.Diagnostics.IDefinitionDifference" />
    public class UserTypeDefinitionDifference : IDefinitionDifference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserTypeDefinitionDifference"/> class.
        /// </summary>
        public UserTypeDefinitionDifference(string userTypeName, DifferenceType type, Type implementingType, string additionalInfo = null)
        {
            UserTypeName = userTypeName;
            Type = type;
            ImplementingType = implementingType;
            AdditionalInfo = additionalInfo;
        }

        /// <summary>
        /// Gets or Sets the user type name.
        /// </summary>
        /// <value>
        /// The user type name.
        /// </value>
        public string UserTypeName { get; set; }

        /// <summary>
        /// Gets or Sets the name of the user type member.
        /// </summary>
        /// <value>
        /// The name of the user type member.
        /// </value>
        public string UserTypeMemberName { get; set; }

        /// <summary>
        /// Gets the additional information.
        /// </summary>
        /// <value>
        /// The additional information.
        /// </value>
        public string AdditionalInfo { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description => DifferenceTypeHelper.ToLongDescription(Type, AdditionalInfo);

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header => DifferenceTypeHelper.ToDescription(Type);

        /// <summary>
        /// Gets the short description.
        /// </summary>
        /// <value>
        /// The short description.
        /// </value>
        public string ShortDescription => UserTypeName + " " + UserTypeMemberName;

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public DifferenceType Type { get; }

        /// <summary>
        /// Gets the sort identifier.
        /// </summary>
        /// <value>
        /// The sort identifier.
        /// </value>
        public string SortId => UserTypeName + UserTypeMemberName;

        /// <summary>
        /// Gets the type of the implementing.
        /// </summary>
        /// <value>
        /// The type of the implementing.
        /// </value>
        public Type ImplementingType { get; }

        /// <summary>
        /// The text shown comes from the difference type plus AdditionalInfo; the type and member
        /// names are not included, so callers pair it with ShortDescription.
        /// </summary>
        public override string ToString() => Description;
    }
}
