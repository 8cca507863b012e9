namespace UEDGameSystem
{
    /// <summary>Careers by profession id.</summary>
    public enum ECareer
    {
        /// <summary>
        /// Values are profession ids starting at 1; 0 is no career.
        /// </summary>
        Knight = 1,
        Arms = 2,
        Magic = 3,
        Dance = 4,
        Duelist = 5,
        Bow = 6,
    }
}
