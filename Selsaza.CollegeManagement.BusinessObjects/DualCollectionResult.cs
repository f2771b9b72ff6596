/*
 * Carries two typed collections back from one operation, along with a success flag and message
 * fields.
 */
using System.Collections.ObjectModel;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class DualCollectionResult<T1, T2>
    {
        /// <summary>
        /// Both collections start empty, so callers can add items without first checking for null.
        /// </summary>
        public DualCollectionResult()
        {
            Data1 = new Collection<T1>();

            Data2 = new Collection<T2>();
        }

        public bool Success { get; set; }

        public string FailureMessage { get; set; }

        public string ApiMessage { get; set; }

        public Collection<T1> Data1 { get; set; }
        public Collection<T2> Data2 { get; set; }
    }
}
