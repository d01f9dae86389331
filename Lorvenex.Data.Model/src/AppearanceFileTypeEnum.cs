/*
 * Builds a singleton UserType with two values, Topography (code 0) and Reflectivity (code 1),
 * inside the static constructor. Instance must be assigned first because each UserTypeValue takes
 * it as its owner. The values are then added to Values in code order, so list position and code
 * agree.
 */
using System;
using Lorvenex.Properties;

namespace Lorvenex.Data
{
    public class AppearanceFileTypeEnum : UserType
    {
        public static UserTypeValue Reflectivity { get; }

        public static UserTypeValue Topography { get; }

        static AppearanceFileTypeEnum()
        {
            // Must come before the value constructors, which would otherwise receive a null owner.
            Instance = new AppearanceFileTypeEnum();

            Topography = new UserTypeValue(Instance, 0, Lorvenex.Properties.Resources.CaptionAppeareanceFileTypeTopography, "Topography", 0);
            Reflectivity = new UserTypeValue(Instance, 1, Lorvenex.Properties.Resources.CaptionAppeareanceFileTypeReflectivity, "Reflectivity", 1);

            Instance.Values.Add(Topography);
            Instance.Values.Add(Reflectivity);
        }

        /// <summary>
        /// Private, so the static constructor creates the only instance; the base receives the
        /// fixed number 3402 and two names.
        /// </summary>
        private AppearanceFileTypeEnum() : base(3402, "Appeareance File Type", "Appearance File Type")
        {
        }

        public static AppearanceFileTypeEnum Instance { get; }
    }
}
