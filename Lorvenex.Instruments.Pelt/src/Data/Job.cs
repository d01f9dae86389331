namespace Lorvenex.Instruments.Pelt.Data
{
    /// <summary>
    /// A job on the gauge: a measure series listed with its parameters.
    /// </summary>
    public static class Job
    {
        /// <summary>
        /// Positions of the job parameters in MeasureSeriesInfo.Parameters; they are the organizer
        /// parameters 1 (button location), 2 (standards, the reference group) and 3 (organization
        /// unit), and parameter 5, under which a measure series carries its name.
        /// </summary>
        public static class JobParameterNames
        {
            public const int ButtonLocation = 1;
            public const int Referenzgruppe = 2;
            public const int OrganizationUnit = 3;
            public const int Output = 5;
        }
    }
}
