/*
 * Records one command whose instrument definition and implementation disagree, keyed by command
 * name and numeric id. Header and Description are not stored: each read asks DifferenceTypeHelper
 * for text based on Type, and AdditionalInfo only shows up in that text for a different command
 * name.
 */
using System;

namespace Lorvenex.Instruments.Diagnostics
{
    public class CommandDefinitionDifference : IDefinitionDifference
    {
        public string AdditionalInfo { get; }
        public string CommandName { get; }
        public int Id { get; }
        public DifferenceType Type { get; }

        public CommandDefinitionDifference(string commandName, int id, DifferenceType type, Type implementingType, string additionalInfo = null)
        {
            CommandName = commandName;
            Id = id;
            Type = type;
            ImplementingType = implementingType;
            AdditionalInfo = additionalInfo;
        }

        public string Description => DifferenceTypeHelper.ToLongDescription(Type, AdditionalInfo);
        public string Header => DifferenceTypeHelper.ToDescription(Type);
        public string ShortDescription => $"{CommandName} ({Id})";
        /// <summary>
        /// Pads to three digits so that sorting the strings matches numeric order for ids up to
        /// 999. For example, 7 becomes "007" and sorts before "722"; ids of four or more digits are
        /// left unpadded.
        /// </summary>
        public string SortId => Id.ToString().PadLeft(3, '0');
        public Type ImplementingType { get; }
    }
}
