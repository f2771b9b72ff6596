/*
 * Wraps one value of type T with a success flag and failure, success and API messages; Success
 * starts false and Data starts at the default for T.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Result<T>
    {
        public bool Success { get; set; }

        public string FailureMessage { get; set; }

        public string SuccessMessage { get; set; }

        public string ApiMessage { get; set; }

        public T Data { get; set; }
    }
}
