/*
 * Builds one shared IllObsEnum instance that owns every Ill/Obs value, each a UserTypeValue in a 2
 * and a 10 variant, plus Off. The static constructor first creates the instance and then builds
 * all values with a running index. It then fills three lists: the inherited Values list with every
 * value, and the LorvenexMacValues and SolidColorValues subsets. The static constructor runs
 * before any static member is first read, so Instance, every property and every list are complete
 * by then.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
	/// <summary>
	/// Specific Enumeration values for IllObsEnum
	/// </summary>
	public class IllObsEnum : UserType
	{
		/// <summary>
		/// These getter-only static properties can only be assigned in the static constructor.
		/// Their order here differs from index order: D55, D75, F6, F8 and F10 are declared among
		/// the earlier entries, but they are numbered after F12.
		/// </summary>
		public static UserTypeValue A_2 {get;}
		public static UserTypeValue A_10 {get;}
		public static UserTypeValue C_2 {get;}
		public static UserTypeValue C_10 {get;}
		public static UserTypeValue D50_2 {get;}
		public static UserTypeValue D50_10 {get;}
		public static UserTypeValue D55_2 {get;}
		public static UserTypeValue D55_10 {get;}
		public static UserTypeValue D65_2 {get;}
		public static UserTypeValue D65_10 {get;}
		public static UserTypeValue D75_2 {get;}
		public static UserTypeValue D75_10 {get;}
		public static UserTypeValue F2_2 {get;}
		public static UserTypeValue F2_10 {get;}	
		public static UserTypeValue F6_2 {get;}
		public static UserTypeValue F6_10 {get;}
		public static UserTypeValue F7_2 {get;}
		public static UserTypeValue F7_10 {get;}
		public static UserTypeValue F8_2 {get;}
		public static UserTypeValue F8_10 {get;}
		public static UserTypeValue F10_2 {get;}
		public static UserTypeValue F10_10 {get;}
		public static UserTypeValue F11_2 {get;}
		public static UserTypeValue F11_10 {get;}
		public static UserTypeValue F12_2 {get;}
		public static UserTypeValue F12_10 {get;}
		public static UserTypeValue U30_2 {get;}
		public static UserTypeValue U30_10 {get;}
		public static UserTypeValue UserDefined1_2 {get;}
		public static UserTypeValue UserDefined1_10 {get;}
		public static UserTypeValue UserDefined2_2 {get;}
		public static UserTypeValue UserDefined2_10 {get;}
		public static UserTypeValue UserDefined3_2 {get;}
		public static UserTypeValue UserDefined3_10 {get;}
		public static UserTypeValue Lorvenex1_2 {get;}
		public static UserTypeValue Lorvenex1_10 {get;}
		public static UserTypeValue Lorvenex2_2 {get;}
		public static UserTypeValue Lorvenex2_10 {get;}
		public static UserTypeValue Lorvenex3_2 {get;}
		public static UserTypeValue Lorvenex3_10 {get;}
		/// <summary>
		/// Off is built last, with index 41, and is the only value placed first in
		/// SolidColorValues.
		/// </summary>
		public static UserTypeValue Off {get;}

		/// <summary>
		/// Instance lists that only the static constructor fills; they are exposed as mutable List
		/// objects, so any caller can change the shared singleton's contents.
		/// </summary>
		public List<UserTypeValue> LorvenexMacValues {get;}
		/// <summary>
		/// Holds 33 entries: Off, then the A, C, D50, D65, F2, F7 and F11 pairs, then D55 through
		/// U30 and the user defined pairs. It holds no F12 or Lorvenex values. The 10° property
		/// walks this list, so it yields 13 values, starting with A_10 and ending with U30_10, and
		/// F12_10 never matches.
		/// </summary>
		public List<UserTypeValue> SolidColorValues {get;}

		/// <summary>
		/// The 10° solid colour values, without Off and the user defined ones.
		/// </summary>
		public IEnumerable<UserTypeValue> SolidColorValues10DegreesOnlyWithoutOffAndUserDefined =>
			SolidColorValues.Where(v => new[] { A_10, C_10, D50_10, D55_10, D65_10, D75_10, F2_10, F6_10, F7_10, F8_10, F10_10, F11_10, U30_10 }.Contains(v));

		/// <summary>
		/// The constructor is private, so the static constructor creates the only instance; the
		/// lists start empty here.
		/// </summary>
		private IllObsEnum()
			: base(1, "Ill / Obs", "Ill / Obs")
		{
			LorvenexMacValues = new List<UserTypeValue>();
			SolidColorValues = new List<UserTypeValue>();
		}

		static IllObsEnum()
		{
			// The instance has to exist before any value is built, because each UserTypeValue
			// takes it as its owner.
			m_instance = new IllObsEnum();

			// Indices run from 1 upward in build order: A_2 is 1, D65_10 is 8, D55_2 is 17,
			// UserDefined1_2 is 29 and Lorvenex1_2 is 35. Inserting a value in the middle shifts
			// every later index.
			var index = 1;
			// Only the first sixteen values, A_2 through F12_10, get a fifth argument, counting 0
			// to 15 in build order; they are the same sixteen that LorvenexMacValues holds.
			A_2 = new UserTypeValue(m_instance, index++, "A/2", "A/2", 0);
			A_10 = new UserTypeValue(m_instance, index++, "A/10", "A/10", 1);
			C_2 = new UserTypeValue(m_instance, index++, "C/2", "C/2", 2);
			C_10 = new UserTypeValue(m_instance, index++, "C/10", "C/10", 3);
			D50_2 = new UserTypeValue(m_instance, index++, "D50/2", "D50/2", 4);
			D50_10 = new UserTypeValue(m_instance, index++, "D50/10", "D50/10", 5);
			D65_2 = new UserTypeValue(m_instance, index++, "D65/2", "D65/2", 6);
			D65_10 = new UserTypeValue(m_instance, index++, "D65/10", "D65/10", 7);
			F2_2 = new UserTypeValue(m_instance, index++, "F2/2", "F2/2", 8);
			F2_10 = new UserTypeValue(m_instance, index++, "F2/10", "F2/10", 9);
			F7_2 = new UserTypeValue(m_instance, index++, "F7/2", "F7/2", 10);
			F7_10 = new UserTypeValue(m_instance, index++, "F7/10", "F7/10", 11);
			F11_2 = new UserTypeValue(m_instance, index++, "F11/2", "F11/2", 12);
			F11_10 = new UserTypeValue(m_instance, index++, "F11/10", "F11/10", 13);
			F12_2 = new UserTypeValue(m_instance, index++, "F12/2", "F12/2", 14);
			F12_10 = new UserTypeValue(m_instance, index++, "F12/10", "F12/10", 15);
			// From here on, values are built without the fifth argument.
			D55_2 = new UserTypeValue(m_instance, index++, "D55/2", "D55/2");
			D55_10 = new UserTypeValue(m_instance, index++, "D55/10", "D55/10");
			D75_2 = new UserTypeValue(m_instance, index++, "D75/2", "D75/2");
			D75_10 = new UserTypeValue(m_instance, index++, "D75/10", "D75/10");
			F6_2 = new UserTypeValue(m_instance, index++, "F6/2", "F6/2");
			F6_10 = new UserTypeValue(m_instance, index++, "F6/10", "F6/10");
			F8_2 = new UserTypeValue(m_instance, index++, "F8/2", "F8/2");
			F8_10 = new UserTypeValue(m_instance, index++, "F8/10", "F8/10");
			F10_2 = new UserTypeValue(m_instance, index++, "F10/2", "F10/2");
			F10_10 = new UserTypeValue(m_instance, index++, "F10/10", "F10/10");
			U30_2 = new UserTypeValue(m_instance, index++, "U30/2", "U30/2");
			U30_10 = new UserTypeValue(m_instance, index++, "U30/10", "U30/10");
			UserDefined1_2 = new UserTypeValue(m_instance, index++, "User defined 1/2", "UserDefined1/2");
			UserDefined1_10 = new UserTypeValue(m_instance, index++, "User defined 1/10", "UserDefined1/10");
			UserDefined2_2 = new UserTypeValue(m_instance, index++, "User defined 2/2", "UserDefined2/2");
			UserDefined2_10 = new UserTypeValue(m_instance, index++, "User defined 2/10", "UserDefined2/10");
			UserDefined3_2 = new UserTypeValue(m_instance, index++, "User defined 3/2", "UserDefined3/2");
			UserDefined3_10 = new UserTypeValue(m_instance, index++, "User defined 3/10", "UserDefined3/10");
			Lorvenex1_2 = new UserTypeValue(m_instance, index++, "Lorvenex 1/2", "Lorvenex1/2");
			Lorvenex1_10 = new UserTypeValue(m_instance, index++, "Lorvenex 1/10", "Lorvenex1/10");
			Lorvenex2_2 = new UserTypeValue(m_instance, index++, "Lorvenex 2/2", "Lorvenex2/2");
			Lorvenex2_10 = new UserTypeValue(m_instance, index++, "Lorvenex 2/10", "Lorvenex2/10");
			Lorvenex3_2 = new UserTypeValue(m_instance, index++, "Lorvenex 3/2", "Lorvenex3/2");
			Lorvenex3_10 = new UserTypeValue(m_instance, index++, "Lorvenex 3/10", "Lorvenex3/10");
			Off = new UserTypeValue(m_instance, index++, "", "Off");

			// base order which corresponds to the LORVENEX server: keep order in the xml table!
			m_instance.Values.Add(A_2);
			// Values is filled in index order, so each value sits at its index minus one; for
			// example, D65_10 with index 8 is at position 7.
			m_instance.Values.Add(A_10);
			m_instance.Values.Add(C_2);
			m_instance.Values.Add(C_10);
			m_instance.Values.Add(D50_2);
			m_instance.Values.Add(D50_10);
			m_instance.Values.Add(D65_2);
			m_instance.Values.Add(D65_10);
			m_instance.Values.Add(F2_2);
			m_instance.Values.Add(F2_10);
			m_instance.Values.Add(F7_2);
			m_instance.Values.Add(F7_10);
			m_instance.Values.Add(F11_2);
			m_instance.Values.Add(F11_10);
			m_instance.Values.Add(F12_2);
			m_instance.Values.Add(F12_10);
			m_instance.Values.Add(D55_2);
			m_instance.Values.Add(D55_10);
			m_instance.Values.Add(D75_2);
			m_instance.Values.Add(D75_10);
			m_instance.Values.Add(F6_2);
			m_instance.Values.Add(F6_10);
			m_instance.Values.Add(F8_2);
			m_instance.Values.Add(F8_10);
			m_instance.Values.Add(F10_2);
			m_instance.Values.Add(F10_10);
			m_instance.Values.Add(U30_2);
			m_instance.Values.Add(U30_10);
			m_instance.Values.Add(UserDefined1_2);
			m_instance.Values.Add(UserDefined1_10);
			m_instance.Values.Add(UserDefined2_2);
			m_instance.Values.Add(UserDefined2_10);
			m_instance.Values.Add(UserDefined3_2);
			m_instance.Values.Add(UserDefined3_10);
			m_instance.Values.Add(Lorvenex1_2);
			m_instance.Values.Add(Lorvenex1_10);
			m_instance.Values.Add(Lorvenex2_2);
			m_instance.Values.Add(Lorvenex2_10);
			m_instance.Values.Add(Lorvenex3_2);
			m_instance.Values.Add(Lorvenex3_10);
			// Off comes last in Values, at position 40.
			m_instance.Values.Add(Off);

			// supported by LorvenexMac measure device
			m_instance.LorvenexMacValues.Add(A_2);
			// These are exactly the first sixteen entries of Values, in the same order, so D65_10
			// is at position 7 here as well.
			m_instance.LorvenexMacValues.Add(A_10);
			m_instance.LorvenexMacValues.Add(C_2);
			m_instance.LorvenexMacValues.Add(C_10);
			m_instance.LorvenexMacValues.Add(D50_2);
			m_instance.LorvenexMacValues.Add(D50_10);
			m_instance.LorvenexMacValues.Add(D65_2);
			m_instance.LorvenexMacValues.Add(D65_10);
			m_instance.LorvenexMacValues.Add(F2_2);
			m_instance.LorvenexMacValues.Add(F2_10);
			m_instance.LorvenexMacValues.Add(F7_2);
			m_instance.LorvenexMacValues.Add(F7_10);
			m_instance.LorvenexMacValues.Add(F11_2);
			m_instance.LorvenexMacValues.Add(F11_10);
			m_instance.LorvenexMacValues.Add(F12_2);
			m_instance.LorvenexMacValues.Add(F12_10);

			// supported by SolidColor measure device
			m_instance.SolidColorValues.Add(Off);
			// Off opens this list, so each later entry sits one position after its place in the
			// Values order; D65_10, for example, is at position 8.
			m_instance.SolidColorValues.Add(A_2);
			m_instance.SolidColorValues.Add(A_10);
			m_instance.SolidColorValues.Add(C_2);
			m_instance.SolidColorValues.Add(C_10);
			m_instance.SolidColorValues.Add(D50_2);
			m_instance.SolidColorValues.Add(D50_10);
			m_instance.SolidColorValues.Add(D65_2);
			m_instance.SolidColorValues.Add(D65_10);
			m_instance.SolidColorValues.Add(F2_2);
			m_instance.SolidColorValues.Add(F2_10);
			m_instance.SolidColorValues.Add(F7_2);
			m_instance.SolidColorValues.Add(F7_10);
			m_instance.SolidColorValues.Add(F11_2);
			m_instance.SolidColorValues.Add(F11_10);
			m_instance.SolidColorValues.Add(D55_2);
			m_instance.SolidColorValues.Add(D55_10);
			m_instance.SolidColorValues.Add(D75_2);
			m_instance.SolidColorValues.Add(D75_10);
			m_instance.SolidColorValues.Add(F6_2);
			m_instance.SolidColorValues.Add(F6_10);
			m_instance.SolidColorValues.Add(F8_2);
			m_instance.SolidColorValues.Add(F8_10);
			m_instance.SolidColorValues.Add(F10_2);
			m_instance.SolidColorValues.Add(F10_10);
			m_instance.SolidColorValues.Add(U30_2);
			m_instance.SolidColorValues.Add(U30_10);
			m_instance.SolidColorValues.Add(UserDefined1_2);
			m_instance.SolidColorValues.Add(UserDefined1_10);
			m_instance.SolidColorValues.Add(UserDefined2_2);
			m_instance.SolidColorValues.Add(UserDefined2_10);
			m_instance.SolidColorValues.Add(UserDefined3_2);
			m_instance.SolidColorValues.Add(UserDefined3_10);
		}

		/// <summary>
		/// Reading Instance triggers the static constructor, so the returned object already has all
		/// its lists filled.
		/// </summary>
		public static IllObsEnum Instance => m_instance;

		/// <summary>
		/// D65/10 is the default. It is in Values and LorvenexMacValues, but not at position 0.
		/// </summary>
		public override UserTypeValue Default => D65_10;

		/// <summary>
		/// Assigned once in the static constructor and returned by Instance.
		/// </summary>
		private static IllObsEnum m_instance;
	}
}
