using System;
using Selsaza.CollegeManagement.BusinessObjects;

namespace Selsaza.CollegeManagement.DataAccessLayers {
	/// <summary>
	/// Generic data access class for all operations.
	/// </summary>
	/// <typeparam name="T">This is a return datatype of generic method.</typeparam>
	/// <typeparam name="TKey">Key</typeparam>
	public abstract class DataAccess<T, TKey> {
		#region Select Methods

		/// <summary>
		/// Selects the details of given key
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>Result object, which will contain Success information</returns>
		public virtual Result<T> SelectBy(TKey key) {
			// Overrides return failure details in the Result instead of throwing for data errors.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Retrieves all records.
		/// </summary>
		/// <returns>Results, which will contain Success information and collection of T objects.</returns>
		public virtual PagedCollectionResult<T> SelectAll() {
			// Overrides report an empty table as a failed result rather than as an empty
			// collection.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Searches for given value
		/// </summary>
		/// <param name="searchCriteria">Value to search</param>
		/// <returns>Results, which will contain Success information and collection of T objects.</returns>
		public virtual CollectionResult<T> Search(String searchCriteria) {
			// No data access class overrides this, so it throws for all of them.
			throw new NotSupportedException();
		}

		#endregion Select Methods

		#region Insert Method

		/// <summary>
		/// Inserts details.
		/// </summary>
		/// <param name="data">T object, to be inserted.</param>
		/// <returns>Result, which will contain Success information and primary key of the newly inserted record.</returns>
		public virtual Result<TKey> Insert(T data) {
			// Result.Data carries the new key; overrides use 0 to mean nothing was inserted.
			throw new NotSupportedException();
		}

		#endregion Insert Method

		#region Update method

		/// <summary>
		/// Updates details of given primary key
		/// </summary>
		/// <param name="data">T object, which contains details about existing record.</param>
		/// <returns>Result, which will contain Success information and primary key of the updated record.</returns>
		public virtual Result<TKey> Update(T data) {
			// Data is the whole entity, its key included, rather than a separate key argument.
			throw new NotSupportedException();
		}

		#endregion Update method

		#region Delete Methods

		/// <summary>
		/// Deletes recors for given primary key.
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>Result, which will contain Success information and primary key of the deleted record.</returns>
		public virtual Result<TKey> Delete(TKey key) {
			// Result.Data carries the key reported by the store; 0 means nothing was deleted.
			throw new NotSupportedException();
		}

		#endregion Delete Methods
	}
}
