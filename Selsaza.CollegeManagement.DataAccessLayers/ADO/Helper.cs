using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Selsaza.CollegeManagement.DataAccessLayers.ADO {
	/// <summary>
	/// Provides all members required to deal with SqlServer.
	/// </summary>
	public sealed class Helper : IDisposable {
		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Helper() {
			// Starts closed; CreateCommand or BeginTransaction opens the connection on first use.
			Disposed = false;
			InTransaction = false;
			// 30 seconds per command, copied into each command when it is created, so a later
			// change affects only commands created after it.
			Timeout = 30;
			// One connection per Helper instance; every command and the transaction from this
			// instance share it.
			Connection = new SqlConnection(ConnectionString);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Guards Dispose so that a second call, including the one from the finalizer, does
		/// nothing.
		/// </summary>
		private Boolean Disposed {
			get;
			set;
		}

		/// <summary>
		/// While true, every new command is enlisted in Transaction; SqlClient rejects a command on
		/// a connection with a pending local transaction unless that transaction is set on it.
		/// </summary>
		private Boolean InTransaction {
			get;
			set;
		}

		private SqlConnection Connection {
			get;
			set;
		}

		/// <summary>
		/// Still refers to the last transaction after commit or rollback; only Dispose clears it.
		/// </summary>
		private SqlTransaction Transaction {
			get;
			set;
		}

		/// <summary>
		/// Gets the connection string from the application configuration.
		/// </summary>
		internal string ConnectionString {
			get {
				return _connectionString;
			}
		}

		/// <summary>
		/// Gets or sets the time in seconds to wait for the command to execute.
		/// </summary>
		public Int32 Timeout {
			get;
			set;
		}

		/// <summary>
		/// Read once per instance when the Helper is constructed; a missing "DefaultConnection"
		/// entry fails here, before any command runs.
		/// </summary>
		private readonly String _connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;

		#endregion Properties

		#region Methods

		#region CreateParameter methods

		/// <summary>
		/// Initializes a new instance of the SqlParameter class.
		/// </summary>
		/// <returns>SqlParameter is initialized.</returns>
		public static SqlParameter CreateParameter() {
			// Defaults shared by the overloads: input direction, VarChar, size 0 and an
			// empty-string value, so an unset parameter sends '' rather than NULL.
			SqlParameter parameter = new SqlParameter {
				ParameterName = String.Empty,
				Direction = ParameterDirection.Input,
				SqlDbType = SqlDbType.VarChar,
				Size = 0,
				Value = String.Empty
			};

			return parameter;
		}

		/// <summary>
		/// Initializes a new instance of the SqlParameter class using the parameter name.
		/// </summary>
		/// <param name="parameterName">The name of the parameter to map.</param>
		/// <returns>SqlParameter is initialized with name.</returns>
		public static SqlParameter CreateParameter(String parameterName) {
			// Only the name differs from the parameterless overload.
			SqlParameter parameter = new SqlParameter {
				ParameterName = parameterName,
				Direction = ParameterDirection.Input,
				SqlDbType = SqlDbType.VarChar,
				Size = 0,
				Value = String.Empty
			};

			return parameter;
		}

		/// <summary>
		/// Initializes a new instance of the SqlParameter class using the parameter name and the parameter direction.
		/// </summary>
		/// <param name="parameterName">The name of the parameter to map.</param>
		/// <param name="parameterDirection">One of the ParameterDirection values.</param>
		/// <returns>SqlParameter is initialized with name and direction.</returns>
		public static SqlParameter CreateParameter(String parameterName, ParameterDirection parameterDirection) {
			// Direction is taken from the caller; output parameters still carry the empty-string
			// default value.
			SqlParameter parameter = new SqlParameter {
				ParameterName = parameterName,
				Direction = parameterDirection,
				SqlDbType = SqlDbType.VarChar,
				Size = 0,
				Value = String.Empty
			};

			return parameter;
		}

		/// <summary>
		/// Initializes a new instance of the SqlParameter class using the parameter name, the parameter direction and the SqlDbType.
		/// </summary>
		/// <param name="parameterName">The name of the parameter to map.</param>
		/// <param name="parameterDirection">One of the ParameterDirection values.</param>
		/// <param name="sqlDbType">One of the SqlDbType values.</param>
		/// <returns>SqlParameter is initialized with name, direction and SqlDbType.</returns>
		public static SqlParameter CreateParameter(String parameterName, ParameterDirection parameterDirection, SqlDbType sqlDbType) {
			// Size 0 leaves SqlClient to infer the length from the value for variable-length
			// types.
			SqlParameter parameter = new SqlParameter {
				ParameterName = parameterName,
				Direction = parameterDirection,
				SqlDbType = sqlDbType,
				Size = 0,
				Value = String.Empty
			};

			return parameter;
		}

		/// <summary>
		/// Initializes a new instance of the SqlParameter class using the parameter name, the parameter direction, the SqlDbType and the value of the SqlParameter.
		/// </summary>
		/// <param name="parameterName">The name of the parameter to map.</param>
		/// <param name="parameterDirection">One of the ParameterDirection values.</param>
		/// <param name="sqlDbType">One of the SqlDbType values.</param>
		/// <param name="value">An Object that is the value of the SqlParameter.</param>
		/// <returns>SqlParameter is initialized with name, direction, SqlDbType and value.</returns>
		public static SqlParameter CreateParameter(String parameterName, ParameterDirection parameterDirection, SqlDbType sqlDbType, Object value) {
			// A null value is passed as given; callers that want SQL NULL pass DBNull.Value.
			SqlParameter parameter = new SqlParameter {
				ParameterName = parameterName,
				Direction = parameterDirection,
				SqlDbType = sqlDbType,
				Size = 0,
				Value = value
			};

			return parameter;
		}

		/// <summary>
		/// Initializes a new instance of the SqlParameter class using the parameter name, the parameter direction, the SqlDbType, the parameter size and the value of the SqlParameter.
		/// </summary>
		/// <param name="parameterName">The name of the parameter to map.</param>
		/// <param name="parameterDirection">One of the ParameterDirection values.</param>
		/// <param name="sqlDbType">One of the SqlDbType values.</param>
		/// <param name="size">The length of the parameter.</param>
		/// <param name="value">An Object that is the value of the SqlParameter.</param>
		/// <returns>SqlParameter is initialized with name, direction, SqlDbType, size and value.</returns>
		public static SqlParameter CreateParameter(String parameterName, ParameterDirection parameterDirection, SqlDbType sqlDbType, Int32 size, Object value) {
			// For input strings, SqlClient sends at most Size characters, so a 50-character value
			// with size 45 arrives as 45 characters.
			SqlParameter parameter = new SqlParameter {
				ParameterName = parameterName,
				Direction = parameterDirection,
				SqlDbType = sqlDbType,
				Size = size,
				Value = value
			};

			return parameter;
		}

		#endregion CreateParameter methods

		#region CreateCommand method

		/// <summary>
		/// Builds a command on the shared connection, opening it if it is closed and enlisting it
		/// in the current transaction if one is active.
		/// </summary>
		private SqlCommand CreateCommand(String cmdText, CommandType cmdType, params SqlParameter[] dbParams) {
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = cmdText;
			cmd.CommandType = cmdType;
			cmd.CommandTimeout = Timeout;

			// Attach the parameters to cmd
			if (dbParams != null) {
				foreach (SqlParameter param in dbParams) {
					cmd.Parameters.Add(param);
				}
			}

			// The connection can be closed again after a reader created with CloseConnection
			// is closed, so state is checked on every call rather than once.
			if (Connection.State == ConnectionState.Closed) {
				// Get connection string value
				Connection.ConnectionString = ConnectionString;

				// Only Closed is tested; other states such as Broken are passed through to the
				// command as they are.
				Connection.Open();
			}

			cmd.Connection = Connection;

			// Must follow the connection assignment; a transaction belongs to one connection
			// only.
			if (InTransaction) {
				// Attach the SqlTransaction to cmd
				cmd.Transaction = Transaction;
			}

			return cmd;
		}

		#endregion CreateCommand method

		#region ExecuteDataReader method

		/// <summary>
		/// CloseConnection ties the shared connection's lifetime to the reader: closing the reader
		/// closes this Helper's connection, and the next command reopens it.
		/// </summary>
		private SqlDataReader ExecuteDataReader(String cmdText, CommandType cmdType, params SqlParameter[] dbParams) {
			using (SqlCommand cmd = CreateCommand(cmdText, cmdType, dbParams)) {
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
		}

		/// <summary>
		/// Executes a stored procedure that returns a SqlDataReader.
		/// </summary>
		/// <param name="spName">The stored procedure name.</param>
		/// <returns>A DbDataReader object.</returns>
		public SqlDataReader ExecuteSpReturnDr(String spName) {
			// Callers must close or dispose the reader before running another command on this
			// Helper, since the connection allows one open reader at a time.
			return ExecuteDataReader(spName, CommandType.StoredProcedure);
		}

		/// <summary>
		/// Executes a stored procedure that returns a SqlDataReader.
		/// </summary>
		/// <param name="spName">The stored procedure name.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>A DbDataReader object.</returns>
		public SqlDataReader ExecuteSpReturnDr(String spName, params SqlParameter[] dbParams) {
			return ExecuteDataReader(spName, CommandType.StoredProcedure, dbParams);
		}

		/// <summary>
		/// Executes an sql query that returns a SqlDataReader.
		/// </summary>
		/// <param name="queryName">The sql query to execute.</param>
		/// <returns>A DbDataReader object.</returns>
		public SqlDataReader ExecuteQueryReturnDr(String queryName) {
			return ExecuteDataReader(queryName, CommandType.Text);
		}

		/// <summary>
		/// Executes an sql query that returns a SqlDataReader.
		/// </summary>
		/// <param name="queryName">The sql query to execute.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>A DbDataReader object.</returns>
		public SqlDataReader ExecuteQueryReturnDr(String queryName, params SqlParameter[] dbParams) {
			return ExecuteDataReader(queryName, CommandType.Text, dbParams);
		}

		#endregion ExecuteDataReader method

		#region ExecuteDataTable method

		private DataTable ExecuteDataTable(String tableName, String commandText, CommandType commandType, params SqlParameter[] dbParams) {
			using (DataTable dt = new DataTable(tableName)) {
				// InvariantCulture keeps sorting and filtering expressions on the table
				// independent of the server's regional settings.
				dt.Locale = CultureInfo.InvariantCulture;
				using (SqlCommand command = CreateCommand(commandText, commandType, dbParams)) {
					using (SqlDataAdapter dataAdapter = new SqlDataAdapter(command)) {
						// The connection is already open here, so Fill leaves it open instead of
						// closing it afterwards.
						dataAdapter.Fill(dt);
					}
				}

				return dt;
			}
		}

		/// <summary>
		/// Executes a stored procedure that returns a DataTable.
		/// </summary>
		/// <param name="tableName">The name of the table to be used as a table mapping.</param>
		/// <param name="spName">The stored procedure name.</param>
		/// <returns>A DataTable object.</returns>
		public DataTable ExecuteSpReturnDt(String tableName, String spName) {
			return ExecuteDataTable(tableName, spName, CommandType.StoredProcedure);
		}

		/// <summary>
		/// Executes a stored procedure that returns a DataTable.
		/// </summary>
		/// <param name="tableName">The name of the table to be used as a table mapping.</param>
		/// <param name="spName">The stored procedure name.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>A DataTable object.</returns>
		public DataTable ExecuteSpReturnDt(String tableName, String spName, params SqlParameter[] dbParams) {
			return ExecuteDataTable(tableName, spName, CommandType.StoredProcedure, dbParams);
		}

		/// <summary>
		/// Executes an sql query that returns a DataTable.
		/// </summary>
		/// <param name="tableName">The name of the table to be used as a table mapping.</param>
		/// <param name="commandText">The sql query to execute.</param>
		/// <returns>A DataTable object.</returns>
		public DataTable ExecuteQueryReturnDt(String tableName, String commandText) {
			return ExecuteDataTable(tableName, commandText, CommandType.Text);
		}

		/// <summary>
		/// Executes an sql query that returns a DataTable.
		/// </summary>
		/// <param name="tableName">The name of the table to be used as a table mapping.</param>
		/// <param name="commandText">The sql query to execute.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>A DataTable object.</returns>
		public DataTable ExecuteQueryReturnDt(String tableName, String commandText, params SqlParameter[] dbParams) {
			return ExecuteDataTable(tableName, commandText, CommandType.Text, dbParams);
		}

		#endregion ExecuteDataTable method

		#region ExecuteDataSet method

		private DataSet ExecuteDataSet(String dataSetName, String commandText, CommandType commandType, params SqlParameter[] dbParams) {
			using (DataSet dataSet = new DataSet(dataSetName)) {
				// Same culture rule as the DataTable path; every table the command returns is
				// added to this set.
				dataSet.Locale = CultureInfo.InvariantCulture;
				using (SqlCommand command = CreateCommand(commandText, commandType, dbParams)) {
					using (SqlDataAdapter dataAdapter = new SqlDataAdapter(command)) {
						dataAdapter.Fill(dataSet);
					}
				}

				return dataSet;
			}
		}

		/// <summary>
		/// Executes a stored procedure that returns a dataset.
		/// </summary>
		/// <param name="dataSetName">The name of the dataset to be used as a dataset mapping.</param>
		/// <param name="spName">The stored procedure name.</param>
		/// <returns>A DataSet object.</returns>
		public DataSet ExecuteSpReturnDs(String dataSetName, String spName) {
			return ExecuteDataSet(dataSetName, spName, CommandType.StoredProcedure);
		}

		/// <summary>
		/// Executes a stored procedure that returns a dataset.
		/// </summary>
		/// <param name="dataSetName">The name of the dataset to be used as a dataset mapping.</param>
		/// <param name="spName">The stored procedure name.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>A DataSet object.</returns>
		public DataSet ExecuteSpReturnDs(String dataSetName, String spName, params SqlParameter[] dbParams) {
			return ExecuteDataSet(dataSetName, spName, CommandType.StoredProcedure, dbParams);
		}

		/// <summary>
		/// Executes an sql query that returns a DataSet.
		/// </summary>
		/// <param name="dataSetName">The name of the dataset to be used as a dataset mapping.</param>
		/// <param name="commandText">The sql query to execute.</param>
		/// <returns>A DataSet object.</returns>
		public DataSet ExecuteQueryReturnDs(String dataSetName, String commandText) {
			return ExecuteDataSet(dataSetName, commandText, CommandType.Text);
		}

		/// <summary>
		/// Executes an sql query that returns a DataSet.
		/// </summary>
		/// <param name="dataSetName">The name of the dataset to be used as a dataset mapping.</param>
		/// <param name="commandText">The sql query to execute.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>A DataSet object.</returns>
		public DataSet ExecuteQueryReturnDs(String dataSetName, String commandText, params SqlParameter[] dbParams) {
			return ExecuteDataSet(dataSetName, commandText, CommandType.Text, dbParams);
		}

		#endregion ExecuteDataSet method

		#region ExecuteScalar method

		/// <summary>
		/// Returns null when the result set is empty and DBNull.Value when the first cell holds SQL
		/// NULL; callers must handle both.
		/// </summary>
		private Object ExecuteScalar(String commandText, CommandType commandType, params SqlParameter[] dbParams) {
			SqlCommand command = CreateCommand(commandText, commandType, dbParams);
			// Output parameters are populated once this call returns, because ExecuteScalar has
			// finished reading the results.
			Object returnValue = command.ExecuteScalar();
			command.Dispose();
			return returnValue;
		}

		/// <summary>
		/// Executes a stored procedure that returns the first column of the first row in the resultset returned by the query. Additional columns or rows are ignored.
		/// </summary>
		/// <param name="spName">The stored procedure name.</param>
		/// <returns>The first column of the first row in the resultset, or a null reference if the resultset is empty.</returns>
		public Object ExecuteSpReturnScalar(String spName) {
			return ExecuteScalar(spName, CommandType.StoredProcedure);
		}

		/// <summary>
		/// Executes a stored procedure that returns the first column of the first row in the resultset returned by the query. Additional columns or rows are ignored.
		/// </summary>
		/// <param name="spName">The stored procedure name.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>The first column of the first row in the resultset, or a null reference if the resultset is empty.</returns>
		public Object ExecuteSpReturnScalar(String spName, params SqlParameter[] dbParams) {
			return ExecuteScalar(spName, CommandType.StoredProcedure, dbParams);
		}

		/// <summary>
		/// Executes an sql query that returns the first column of the first row in the resultset returned by the query. Additional columns or rows are ignored.
		/// </summary>
		/// <param name="commandText">The sql query to execute.</param>
		/// <returns>The first column of the first row in the resultset, or a null reference if the resultset is empty.</returns>
		public Object ExecuteQueryReturnScalar(String commandText) {
			return ExecuteScalar(commandText, CommandType.Text);
		}

		/// <summary>
		/// Executes an sql query that returns the first column of the first row in the resultset returned by the query. Additional columns or rows are ignored.
		/// </summary>
		/// <param name="commandText">The sql query to execute.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>The first column of the first row in the resultset, or a null reference if the resultset is empty.</returns>
		public Object ExecuteQueryReturnScalar(String commandText, params SqlParameter[] dbParams) {
			return ExecuteScalar(commandText, CommandType.Text, dbParams);
		}

		#endregion ExecuteScalar method

		#region Execute method

		private Int32 Execute(String commandText, CommandType commandType, params SqlParameter[] dbParams) {
			using (SqlCommand command = CreateCommand(commandText, commandType, dbParams)) {
				// Returns -1 when the statement or procedure reports no row counts, for example
				// under SET NOCOUNT ON.
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Executes a stored procedure returning the number of rows affected.
		/// </summary>
		/// <param name="spName">The stored procedure name.</param>
		/// <returns>The number of rows affected.</returns>
		public Int32 ExecuteSp(String spName) {
			return Execute(spName, CommandType.StoredProcedure);
		}

		/// <summary>
		/// Executes a stored procedure returning the number of rows affected.
		/// </summary>
		/// <param name="spName">The stored procedure name.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>The number of rows affected.</returns>
		public Int32 ExecuteSp(String spName, params SqlParameter[] dbParams) {
			return Execute(spName, CommandType.StoredProcedure, dbParams);
		}

		/// <summary>
		/// Executes an sql query returning the number of rows affected.
		/// </summary>
		/// <param name="commandText">The sql query to execute.</param>
		/// <returns>The number of rows affected.</returns>
		public Int32 ExecuteQuery(String commandText) {
			return Execute(commandText, CommandType.Text);
		}

		/// <summary>
		/// Executes an sql query returning the number of rows affected.
		/// </summary>
		/// <param name="commandText">The sql query to execute.</param>
		/// <param name="dbParams">An array of SqlParameters to be used with the command.</param>
		/// <returns>The number of rows affected.</returns>
		public Int32 ExecuteQuery(String commandText, params SqlParameter[] dbParams) {
			return Execute(commandText, CommandType.Text, dbParams);
		}

		#endregion Execute method

		#region BeginTransaction method

		/// <summary>
		/// Initiates a database transaction with the specified isolation level.
		/// </summary>
		/// <param name="isolationLevel">Specifies the isolation level the transaction will be executed at.</param>
		public void BeginTransaction(IsolationLevel isolationLevel) {
			// Same lazy opening as CreateCommand, so a transaction can be started before any
			// command has run.
			if (Connection.State == ConnectionState.Closed) {
				// Get connection string value
				Connection.ConnectionString = ConnectionString;

				Connection.Open();
			}

			// Create the transaction
			Transaction = Connection.BeginTransaction(isolationLevel);
			// Set after BeginTransaction succeeds, so a failed start leaves the Helper outside any
			// transaction.
			InTransaction = true;
		}

		#endregion BeginTransaction method

		#region CommitTransaction method

		/// <summary>
		/// Commits a database transaction.
		/// </summary>
		public void CommitTransaction() {
			// Commit the transaction
			Transaction.Commit();
			// Cleared only after Commit returns; if Commit throws, the flag stays true.
			InTransaction = false;
		}

		#endregion CommitTransaction method

		#region RollbackTransaction method

		/// <summary>
		/// Rolls the specified transaction back to a savepoint.
		/// </summary>
		public void RollbackTransaction() {
			// Rollback the transaction
			Transaction.Rollback();
			InTransaction = false;
		}

		#endregion RollbackTransaction method

		#region Dispose methods

		/// <summary>
		/// Releases all resources used by the current instance of the <see cref="Helper"/> class.
		/// </summary>
		public void Dispose() {
			// Order matters: the transaction is released before its connection is closed and
			// disposed.
			if (!Disposed) {
				// Release SqlTransaction
				if (Transaction != null) {
					Transaction.Dispose();
				}

				// Release SqlConnection
				if (Connection != null) {
					// Closing an open connection with a pending transaction makes the server roll
					// that transaction back.
					if (Connection.State == ConnectionState.Open) {
						Connection.Close();
					}

					Connection.Dispose();
					// Cleared so later calls see null instead of disposed objects.
					Transaction = null;
					Connection = null;
				}

				Disposed = true;

				//Call Garbage Collector SuppressFinalized method to prevent object from finalization
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Destructor of the <see cref="Helper"/> class.
		/// </summary>
		~Helper() {
			// Runs Dispose from the finalizer when the caller never disposed the instance.
			Dispose();
		}

		#endregion Dispose methods

		#endregion Methods
	}
}
