/*
 * Creates a new filter at version 1.0 whose Guid is empty.
 */
using System;

namespace Lorvenex.Data
{
    public static class FilterOperations
    {
        public static FilterConfiguration CreateFilter()
        {
            return new FilterConfiguration(new Version(1, 0));
        }
    }
}
