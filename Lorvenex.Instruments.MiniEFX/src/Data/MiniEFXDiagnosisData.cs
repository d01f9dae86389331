using Lorvenex.Data.Annotations;

namespace Lorvenex.Data
{
	/// <summary>
	/// Plain counter container filled from the device; the setters do no range checks, so negative
	/// or swapped limits pass through unchanged.
	/// </summary>
	public class MiniEFXDiagnosisData
	{
		/// <summary>
		/// Liefert/setzt die Anzahl aller Messungen
		/// </summary>
		public int TotalNoMeasurements { get; set; }

		/// <summary>
		/// Liefert/setzt die Anzahl der Kunden-Messungen
		/// </summary>
		public int CustomerNoMeasurements { get; set; }

		/// <summary>
		/// Liefert/setzt die Anzahl der Betriebsstunden
		/// </summary>
		public int OperatingCounter { get; set; }

		/// <summary>
		/// Liefert/setzt das Maximum für die Temperatur-Probenentnahme
		/// </summary>
		public int MaxTempLimit { get; set; }

		/// <summary>
		/// Liefert/setzt das Minimum für die Temperatur-Probenentnahme
		/// </summary>
		public int MinTempLimit { get; set; }

		/// <summary>
		/// Liefert/setzt den Zaehler fuer die WhiteCalibration Color Target
		/// </summary>
		public int NoWhiteCalibrationColor { get; set; }

		/// <summary>
		/// Liefert/setzt den Zaehler fuer die WhiteCalibration Effekt Target
		/// </summary>
		public int NoWhiteCalibrationEffect { get; set; }

		/// <summary>
		/// Liefert/setzt die Anzahl aller Blue Metallic Messungen
		/// </summary>
		public int NoBlueMetallicCheck { get; set; }
        
		/// <summary>
		/// Liefert/setz die Anzahl aller Calibrationsmessungen mit Pin
		/// </summary>
		public int NoPinCalibration { get; set; }
	}
}
