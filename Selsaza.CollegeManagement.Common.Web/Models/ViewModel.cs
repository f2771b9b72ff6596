/*
 * Wraps a reference that may be null, so callers test HasValue before reading Value; covariance
 * lets INullable<Derived> pass as INullable<Base>.
 */
using System.Web;

namespace Selsaza.CollegeManagement.Common.Web.Models
{
    public interface INullable<out T> where T : class
    {
        bool HasValue { get; }

        T Value { get; }
    }

    public class ViewModel<T> : INullable<T>
        where T : class
    {
        public ViewModel(T value) 
        {
            HasValue = value == null ? false : true;
            Value = value;
        }

        public bool HasValue { get; private set; }

        public T Value { get; private set; }
    }
}
