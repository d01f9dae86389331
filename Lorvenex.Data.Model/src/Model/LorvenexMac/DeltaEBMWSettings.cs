/*
 * Sets up the settings with six angle parameter sets, and defines a table of three sub-method
 * factor rows. Every angle set is seeded from the first row, C, whose factors are all 1.0. The
 * full table goes to the sub-method property, which starts on C. The dE pass/fail switch, the
 * sub-method and the S-factor settings are then attached to the root collection.
 */
using System.Collections.Generic;
using Lorvenex.Data.Model.LorvenexMac;
using System.Linq;

namespace Lorvenex.Data.Model.LorvenexMac
{
	public class DeltaEBMWSettings : DeltaEColorSettings
	{
		public DeltaEBMWSettings(StandardFascade standardFascade) : base(standardFascade)
		{
			// Rows P and E carry identical factors. The order matters because First() is taken as
			// the seed for every angle.
			var factors = new[]
			{
				new DeltaEToleranceSubMethode.FactorValue { EnumValue = ToleranceSubMethodeEnum.C, L = 1.0f, A = 1.0f, B = 1.0f, C = 1.0f, H = 1.0f },
				new DeltaEToleranceSubMethode.FactorValue { EnumValue = ToleranceSubMethodeEnum.P, L = 2.0f, A = 1.2f, B = 1.2f, C = 1.8f, H = 1.2f },
				new DeltaEToleranceSubMethode.FactorValue { EnumValue = ToleranceSubMethodeEnum.E, L = 2.0f, A = 1.2f, B = 1.2f, C = 1.8f, H = 1.2f },
			}.ToList();

			AngleMinus15 = Add(new DeltaEBMWParameterSet(StandardFascade, this, -15, factors.First()));
			Angle15 = Add(new DeltaEBMWParameterSet(StandardFascade, this, 15, factors.First()));
			Angle25 = Add(new DeltaEBMWParameterSet(StandardFascade, this, 25, factors.First()));
			Angle45 = Add(new DeltaEBMWParameterSet(StandardFascade, this, 45, factors.First()));
			Angle75 = Add(new DeltaEBMWParameterSet(StandardFascade, this, 75, factors.First()));
			Angle110 = Add(new DeltaEBMWParameterSet(StandardFascade, this, 110, factors.First()));
			// AngleChildren is filled only after all six sets are added, in the order they were
			// added to Children. CalculateDe walks this list.
			AngleChildren.AddRange(Children.OfType<DeltaEColorParameterSet>());

			PassFaildE = AddProp(new InheritancePropertyBool(StandardFascade.RootCollection,
																			 new PropertyIdentifier(NumberRange.Id_dEPassFail),
																			 true
												 ));

			ToleranceSubMethode = AddProp(new DeltaEToleranceSubMethode(this, StandardFascade.RootCollection,
																		new PropertyIdentifier(NumberRange.Id_StandardSubToleranceMethode),
																		ToleranceSubMethodeEnum.C, factors
										 ));

			SFactorsSettings = Add(new SFactorsSettings(StandardFascade, this, StandardFascade.RootCollection, true));
		}
	}
}
