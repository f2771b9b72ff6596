/*
 * Holds one log entry made of a logger name, a LogType, a message and an exception, all fixed when
 * the entry is constructed.
 */
using Selsaza.CollegeManagement.BusinessObjects.Enums;
using System;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Log
    {
        /// <summary>
        /// Readonly backing fields behind getter-only properties make each entry immutable once
        /// built.
        /// </summary>
        private readonly string _logger;
        private readonly LogType _logType;
        private readonly string _message;
        private readonly Exception _exception;

        /// <summary>
        /// No argument is checked, so any of the reference values may be stored as null.
        /// </summary>
        public Log(string logger, LogType logType, string message, Exception ex)
        {
            _logger = logger;
            _logType = logType;
            _message = message;
            _exception = ex;
        }

        public string Logger { get { return _logger; } }
        public LogType LogType { get { return _logType; } }

        public string Message { get { return _message; } }

        public Exception Exception { get { return _exception; } }
    }
}
