/*
 * Wraps a list result with a success flag and messages; the constructor makes Data an empty
 * collection, and Success starts false.
 */
using System.Collections.ObjectModel;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class CollectionResult<T>
    {
        public CollectionResult()
        {
            Data = new Collection<T>();
        }
        public bool Success { get; set; }
        public string FailureMessage { get; set; }
        public string ApiMessage { get; set; }
        public Collection<T> Data { get; set; }
    }
}
