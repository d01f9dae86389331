using System;

namespace Lorvenex.Data
{
	/// <summary>
	/// Is a wrapper for user settings of a miniEFX.
	/// The public properties of this class can be used to set user properties for a miniEFX.
	/// </summary>
	public class MiniEFXUserSettings
	{
		/// <summary>
		///  Der Wert beschreibt, ob der Beep am Geraet ein- oder ausgeschaltet ist.
		///  true = Beep ist an; 
		///  false = Beep ist aus. 
		/// </summary>
		public bool? BeeperOn { get; set; }

		/// <summary>
		///  Der Wert beschreibt, ob die LED's am Geraet beim Messen leuchten sollen
		///  true = LED's leuchten; 
		///  false = LED's leuchten nicht. 
		/// </summary>
		public bool? LedOn { get; set; }

		/// <summary>
		///  Gibt an, ob der Benutzer den Hersteller aendern + eingeben darf
		///  true = Hersteller ist editierbar; 
		///  false = Hersteller ist read-only. 
		/// </summary>
		public bool? EditManufacturer { get; set; }

		/// <summary>
		///  Gibt an, ob der Benutzer den Kommentar aendern + eingeben darf
		///  true = Kommentar ist editierbar; 
		///  false = Kommentar ist read-only. 
		/// </summary>
		public bool? EditComment { get; set; }

		/// <summary>
		/// Gibt an, ob der Benutzer den Kunden aendern + eingeben darf
		///  true = Kunde ist editierbar;
		///  false = Kunde ist read-only. 
		/// </summary>
		public bool? EditCustomerName { get; set; }

		/// <summary>
		///  Der Wert beschreibt, ob der Name des Harzmodells editierbar ist
		///  true = Harzmodell-Name ist eingabe + editierbar; 
		///  false = Harzmodell-Name ist read-only. 
		/// </summary>
		public bool? EditModel { get; set; }
		/// <summary>
		/// The properties below have no notes of their own; Equals covers every public property, so
		/// any new one changes how equality behaves.
		/// </summary>
		public bool? EditModelYear { get; set; }
		public bool? EditPaintCode { get; set; }
		public bool? EditRONumber { get; set; }
		public bool? WangleSpectrum { get; set; }
		public bool? CheckCalibrationInterval { get; set; }
		public bool? CheckLiftOff { get; set; }
		public bool? CheckPins { get; set; }
		/// <summary>
		///  Zeigt an ob der Zyan-Wert mechanisch kalibriert werden muss.
		///  true = zyan muss mechanisch kalibriert werden; 
		///  false = zyan muss nicht mechanisch kalibriert werden. 
		/// </summary>
		public bool? CheckCyanInterval { get; set; }

		public bool? BrowseMenu { get; set; }
		public bool? HasJoblistMenu { get; set; }
		public bool? EditSampleName { get; set; }
		public bool? ViewMeasureValues { get; set; }
		public bool? ViewMeasureValuesAtBrowse { get; set; }
		public bool? EnableEnterJobName { get; set; }
		public bool? ChangeSettingsOnMeasurementScreen { get; set; }
		public bool? QcMode { get; set; }
		public bool? AutoRotateDisplay { get; set; }

		/// <summary>
		/// Gibt die Anzahl an Messungen im Messmodus an (1-5)
		/// </summary>
		public int? MeasureMeanCount { get; set; }

		/// <summary>
		/// Compares every public property by its ToString text, so null and an empty value count as
		/// equal. Booleans and ints compare by their text form.
		/// </summary>
		public bool Equals(MiniEFXUserSettings other)
		{
			// A null argument is never equal, even though null properties on both sides would
			// match.
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// GetProperties is not limited to declared members, so properties of derived types are
			// not seen here; the reflection always uses this base type.
			Type type = typeof(MiniEFXUserSettings);
			foreach (var prop in type.GetProperties())
			{
				string thisValue = String.Empty;
				string otherValue = String.Empty;
				if (type.GetProperty(prop.Name).GetValue(this, null) != null)
					thisValue = type.GetProperty(prop.Name).GetValue(this, null).ToString();

				if (type.GetProperty(prop.Name).GetValue(other, null) != null)
					otherValue = type.GetProperty(prop.Name).GetValue(other, null).ToString();

				// Trim makes values that differ only in leading or trailing spaces count as equal.
				if (thisValue.Trim() != otherValue.Trim())
					return false;
			}

			return true;
		}
	}
}
