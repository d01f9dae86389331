/*
 * Lists date filter choices with explicit numeric values 0 through 8.
 */
namespace Lorvenex.Data
{
	public enum DateFilterConfigurationType
	{
		Nothing = 0, 
		ThisWeek = 1, 
		ThisMonth = 2, 
		LastImport = 3, 
		Delta = 4, 
		BeginEnd = 5, 
		Today = 6, 
		LatestN = 7,  
		DeltaHours = 8
	}
}
