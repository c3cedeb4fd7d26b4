using System;

namespace TELRETIA.Common.Enums.Nibrs
{
    /// <summary>
    /// Tells which segment we are working with
    /// The 1-based index lines up with the ACTIVIDEN.tblNibrsSegments 1-based index
    /// </summary>
    public enum NibrsSegment
    {
        /// <summary>
        /// The nibrs administrative segment
        /// </summary>
        Administrative = 1,
        /// <summary>
        /// The nibrs offense segment
        /// </summary>
        Offense = 2,
        /// <summary>
        /// The nibrs offender segment
        /// </summary>
        Offender = 3,
        /// <summary>
        /// The nibrs victim segment
        /// </summary>
        Victim = 4,
        /// <summary>
        /// The nibrs property segment
        /// </summary>
        Property = 5,
        /// <summary>
        /// The nibrs arrestee segment
        /// </summary>
        Arrestee = 6,
        /// <summary>
        /// The nibrs level 8 (guardian) segment
        /// </summary>
        Level8 = 7
    }

    /// <summary>
    /// The type of nibrs contact
    /// </summary>
    public enum NibrsContactType
    {
        /// <summary>
        /// NibrsVictimAndOffender is 3, the sum of NibrsOffender 1 and NibrsVictim 2, but the type
        /// is not marked with the Flags attribute.
        /// </summary>
        NoNibrsData = 0,
        NibrsOffender = 1,
        NibrsVictim = 2,
        NibrsVictimAndOffender = 3
    }

    /// <summary>
    /// Type of nibrs property
    /// </summary>
    public enum NibrsPropertyType
    {
        /// <summary>
        /// NoNibrsData is 0, so a default value of this type means no NIBRS data.
        /// </summary>
        NoNibrsData = 0,
        NibrsProperty = 1,
        NibrsVehicle = 2

    }
}
