/*
 * Stores the chosen tolerance sub-method as an enum property. On each real change it copies that
 * method's L, a, b, C and H factors into the component tolerances of every angle set under the
 * owning colour settings. It then tells the settings about the old and new method. The factor
 * table is supplied by the caller and looked up by enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
    public class DeltaEToleranceSubMethode : InheritancePropertyEnum
    {
        public DeltaEColorSettings ColorSettings { get; private set; }

        public List<FactorValue> FactorValues { get; private set; }

        public class FactorValue
        {
            /// <summary>
            /// With no arguments, a row maps method C to a factor of 1 for every component.
            /// </summary>
            public FactorValue()
            {
                this.EnumValue = ToleranceSubMethodeEnum.C;
                this.C = this.H = this.B = this.A = this.L = 1;
            }

            public FactorValue(UserTypeValue enumValue, float l, float a, float b, float c, float h)
            {
                this.EnumValue = enumValue;
                this.L = l;
                this.A = a;
                this.B = b;
                this.C = c;
                this.H = h;
            }

            public UserTypeValue EnumValue { get; set; }
            

            public float L { get; set; }
            public float A { get; set; }
            public float B { get; set; }
            public float C { get; set; }
            public float H { get; set; }
        }

        public DeltaEToleranceSubMethode(DeltaEColorSettings parent, InheritancePropertyCollection parentCollection, PropertyIdentifier identifier, UserTypeValue defaultValue, List<FactorValue> factorValues) : base( parentCollection, identifier, ToleranceSubMethodeEnum.Instance , defaultValue )
        {
            this.ColorSettings = parent;
            // ColorSettings is assigned before this check, but a null table still aborts
            // construction.
            if (factorValues == null)
            {
                throw new ArgumentNullException("factorValues");
            }
            this.FactorValues = factorValues;
        }

        public override UserTypeValue Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                // Setting the current value again returns early, so factors are not reapplied and
                // no change notice is raised.
                if (base.Value == value)
                {
                    return;
                }

                UserTypeValue prevousvalue = base.Value;

                base.Value = value;

                this.OnToleranceSubMethodeChanged(value, prevousvalue);
            }
        }

        private void OnToleranceSubMethodeChanged(UserTypeValue newValue, UserTypeValue prevValue)
        {
            foreach (var item in this.ColorSettings.Children.OfType<DeltaEColorParameterSet>())
            {
                // The first row with a matching enum value wins, so any duplicate rows after it
                // are ignored. With no match, the factors in that set stay as they were.
                var val = this.FactorValues.FirstOrDefault(i => i.EnumValue == newValue);
                if (val != null)
                {
                    // A set may lack some components, so each tolerance is written only when it is
                    // present.
                    if (item.DeltaL != null)
                    {
                        item.DeltaL.Factor = val.L;
                    }

                    if (item.DeltaA != null)
                    {
                        item.DeltaA.Factor = val.A;
                    }

                    if (item.DeltaB != null)
                    {
                        item.DeltaB.Factor = val.B;
                    }

                    if (item.DeltaC != null)
                    {
                        item.DeltaC.Factor = val.C;
                    }

                    if (item.DeltaH != null)
                    {
                        item.DeltaH.Factor = val.H;
                    }
                }
            }

            if (this.ColorSettings != null)
            {
                // This runs after every parameter set has its new factors, and passes both values
                // so the settings can react to the transition.
                this.ColorSettings.OnToleranceSubMethodeChanged(newValue, prevValue);
            }
        }

        protected override bool OnSetDefault(DataValueBase property)
        {
            return base.OnSetDefault(property);
        }
    }
}
