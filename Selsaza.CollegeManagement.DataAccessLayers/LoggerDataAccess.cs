/*
 * Routes log entries to named log4net loggers. Every public overload fills in the missing level,
 * message or exception (the level defaults to Error) and calls the full overload, which wraps the
 * values in a Log object and hands it to WriteLog. WriteLog picks the log4net method that matches
 * the entry's LogType.
 */
using System;
using log4net;
using Selsaza.CollegeManagement.BusinessObjects.Enums;
using Selsaza.CollegeManagement.BusinessObjects;

namespace Selsaza.CollegeManagement.DataAccessLayers
{
    public static class LoggerDataAccess
    {
        public static void Log(string logger, string message)
        {
            // Overloads without a LogType always log at Error, with the absent message or
            // exception passed as null.
            Log(logger, LogType.Error, message, null);
        }

        public static void Log(string logger, Exception ex)
        {
            Log(logger, LogType.Error, null, ex);
        }

        public static void Log(string logger, string message, Exception ex)
        {
            Log(logger, LogType.Error, message, ex);
        }

        public static void Log(string logger, LogType logType, Exception ex)
        {
            Log(logger, logType, null, ex);
        }

        public static void Log(string logger, LogType logType, string message)
        {
            Log(logger, logType, message, null);
        }

        public static void Log(string logger, LogType logType, string message, Exception ex)
        {
            // The entry is written synchronously on the caller's thread before this method
            // returns.
            WriteLog(new Log(logger, logType, message, ex));
        }

        private static void WriteLog(object state)
        {
            Log logEntry = (Log)state;

            // A null state arrives here as a null Log and is reported at Fatal level on the logger
            // named "DAL".
            if (logEntry == null)
            {
                ILog defaultLogger = LogManager.GetLogger("DAL");
                defaultLogger.Fatal("Object is not of type Log");
                return;
            }

            // An entry with a null or empty logger name is dropped without writing anything.
            if (string.IsNullOrEmpty(logEntry.Logger)) return;

            ILog selsazaLogger = LogManager.GetLogger(logEntry.Logger);
            switch(logEntry.LogType)
            {
                case LogType.Debug:
                    selsazaLogger.Debug(logEntry.Message, logEntry.Exception);
                    break;
                case LogType.Error:
                    selsazaLogger.Error(logEntry.Message, logEntry.Exception);
                    break;
                case LogType.Fatal:
                    selsazaLogger.Fatal(logEntry.Message, logEntry.Exception);
                    break;
                case LogType.Info:
                    selsazaLogger.Info(logEntry.Message, logEntry.Exception);
                    break;
                case LogType.Warn:
                    selsazaLogger.Warn(logEntry.Message, logEntry.Exception);
                    break;
                // A LogType outside the five handled values writes this fixed Info line, and the
                // entry's own message and exception are not written.
                default:
                    selsazaLogger.Info("Unknown Condition Reached in WriteLog Method");
                    break;
            }
        }
    }
}
