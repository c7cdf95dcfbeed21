/*
 * Defines an internal enum of five result values, explicitly numbered zero to four.
 */
namespace CPU_Meter_2
{
    internal enum WebResultVersion_enum
    {
        Upper = 0,
        Lower = 1,
        Equal = 2,
        Unknown = 3,
        ErrorOccured = 4
    }
}
