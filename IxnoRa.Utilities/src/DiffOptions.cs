using System;

namespace IxnoRa.Utilities
{
    [Flags]
    public enum DiffOptions
    {
        /// <summary>
        /// Flags may be combined to require both directions of continuity.
        /// </summary>
        None = 0,
        YContinuousIfXContinuous = 1,
        XContinuousIfYContinuous = 2,
        /// <summary>
        /// Equal runs are kept as the result's IsMatch nodes in any case.
        /// </summary>
        IncludeEquals = 4,
    }
}
