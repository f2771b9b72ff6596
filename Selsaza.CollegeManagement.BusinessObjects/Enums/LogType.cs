/*
 * Log severity levels; values run alphabetically, so numeric order doesn't rank severity.
 */
namespace Selsaza.CollegeManagement.BusinessObjects.Enums
{
    public enum LogType
    {
        Debug = 0,
        Error = 1,
        Fatal = 2,
        Info = 3,
        Warn = 4
    }
}
