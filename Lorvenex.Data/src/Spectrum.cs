using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using Lorvenex.Data.COM;
using Lorvenex.Internal;

namespace Lorvenex.Data
{
	/// <summary>
	/// Spectrum container class for a couple of DataValueFloats.
	/// </summary>
	[ComVisible(true)]
	[Guid("781B5BF5-4B22-484A-BA46-8E108E6ABFA0")]
	[ClassInterface(ClassInterfaceType.None)]
	public class Spectrum : DataValueFloatCollection, ISpectrum
	{
		/// <summary>
		/// Defaults of 10 and 400 apply whenever a constructor does not set them, including the one
		/// taking only values.
		/// </summary>
		private int resolution = 10;
		private int startValue = 400;

		/// <summary>
		/// Initializes a new instance of the <see cref="Spectrum"/> class.
		/// </summary>
		public Spectrum()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Spectrum"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public Spectrum(int id)
			: base(id)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Spectrum"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="values">Values.</param>
		public Spectrum(int id, IEnumerable<float> values) : this(id)
		{
			Load(values);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Spectrum"/> class.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="startValue">Start value.</param>
		/// <param name="resolution">Resolution.</param>
		/// <param name="values">Values.</param>
		public Spectrum(int id, int startValue, int resolution, IEnumerable<float> values) : this(id)
		{
			// Resolution and start value are set after loading, so any change notification fires
			// once the values are in place.
			Load(values);
			Resolution = resolution;
			StartValue = startValue;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Spectrum"/> class.
		/// </summary>
		/// <param name="copyFrom">Copy from.</param>
		public Spectrum(Spectrum copyFrom)
		{
			Id = copyFrom.Id;
			Resolution = copyFrom.Resolution;
			StartValue = copyFrom.StartValue;
			// Each value is copied into a new DataValueFloat, so later edits to one spectrum do
			// not reach the other.
			Items.AddRange(copyFrom.Items.Select(f => new DataValueFloat(f)));
		}

		/// <summary>
		/// Gets or sets the resolution.
		/// </summary>
		/// <value>The resolution.</value>
		public int Resolution
		{
			get { return resolution; }
			set { this.SetProperty(value, out resolution, "Resolution"); }
		}

		/// <summary>
		/// Gets or sets the start value.
		/// </summary>
		/// <value>The start value.</value>
		public int StartValue
		{
			get { return startValue; }
			set { this.SetProperty(value, out startValue, "StartValue"); }
		}

		/// <summary>
		/// Adds a value.
		/// </summary>
		/// <param name="value">Value.</param>
		public void AddValue(float value)
		{
			Items.Add(new DataValueFloat(value));
		}

		/// <summary>
		/// Gets a value indicating whether this instance has data ie there is non-zero value in any value.
		/// </summary>
		/// <value><c>true</c> if this instance has data; otherwise, <c>false</c>.</value>
		public bool HasData
		{
			// An empty spectrum and one with only zeros both report no data.
			get { return GetValues().Any(v => v != 0); }
		}

		/// <summary>
		/// Loads the specified values.
		/// </summary>
		/// <param name="values">Values.</param>
		public void Load(IEnumerable<float> values)
		{
			Guard.ThrowArgumentNullException(values);
			// Load replaces, never appends; existing values are cleared first.
			Items.Clear();
			Items.AddRange(values.Select(v => new DataValueFloat(v)));
		}

		/// <summary>
		/// Parses the values from given text using tab as a separator.
		/// </summary>
		/// <param name="text">Text.</param> 
		public void Parse(string text)
		{
			Parse(text, '\t');
		}

		/// <summary>
		/// Parses the values from given text using the given separators.
		/// </summary>
		/// <param name="text">Text.</param> 
		/// <param name="separator">Separator.</param>
		public void Parse(string text, params char[] separator)
		{
			Guard.ThrowArgumentNullException(text);
			// Only the empty string gets here, since null was rejected just above.
			if (string.IsNullOrEmpty(text)) throw new ArgumentException("text");
			if (separator.Length == 0) throw new ArgumentOutOfRangeException("separator");
			// Consecutive separators or a trailing one give empty fields, which
			// XmlConvert.ToSingle rejects with a FormatException.
			var data = text.Split(separator);
			if (data == null) throw new ArgumentException("text");
			// XmlConvert parses independent of the current culture, so "1.5" reads the same on
			// every machine but "1,5" fails.
			Load(data.Select(XmlConvert.ToSingle));
		}


		#region ISpectrum

		float ISpectrum.GetValue(int index)
		{
			// An index outside the value range throws rather than returning a default.
			return GetValues()[index];
		}

		float[] ISpectrum.GetValues()
		{
			return GetValues();
		}

		int ISpectrum.Resolution
		{
			get { return Resolution; }
		}

		int ISpectrum.StartValue
		{
			get { return StartValue; }
		}

		int ISpectrum.Id
		{
			// COM callers cannot see a null id, so a missing id reads as 0.
			get { return Id ?? 0; }
		}

		#endregion

		public override string ToString()
		{
			// For example, id 3, start 400, resolution 10 and 40 values give "Spec 3 [400:10 -
			// 40]".
			return string.Format("Spec {0} [{1}:{2} - {3}]", Id, StartValue, Resolution, GetValues().Length);
		}
	}
}
