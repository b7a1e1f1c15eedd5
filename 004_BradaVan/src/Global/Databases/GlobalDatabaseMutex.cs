using System;
using System.Data.SqlClient;

namespace BradaVan.Global.Databases
{
    public class GlobalDatabaseMutex : IDisposable
    {
        private readonly SqlTransaction _sqlTransaction;

        /// <summary>
        /// With LockOwner 'Transaction' the lock lives only as long as _sqlTransaction, so ending
        /// that transaction releases it.
        /// </summary>
        private string sqlCommandText = @"

        declare @result int
        exec @result =sp_getapplock @Resource=@ResourceName, @LockMode='Exclusive', @LockOwner='Transaction', @LockTimeout = @LockTimeout
        select @result
    ";

        private static readonly Tools.LogSource LS = Tools.LogSource.CreateDefault();

        /// <summary>
        /// Locks a resource globally, using a transaction
        /// </summary>
        /// <param name="sqlConnection">db connection</param>
        /// <param name="uniqueName">Globally unique name of the resource</param>
        /// <param name="lockTimeout">How long to wait for the lock</param>
        public GlobalDatabaseMutex(SqlConnection sqlConnection, string uniqueName, TimeSpan lockTimeout)
        {
            // With no connection the constructor returns without holding a lock, and Dispose
            // then does nothing. A connection that fails to open throws, as a lock not granted does.
            if (sqlConnection == null)
                return;

            if (sqlConnection.State != System.Data.ConnectionState.Open)
            {
                try
                {
                    sqlConnection.Open();
                }
                catch (Exception ex)
                {
                    LS.WriteException(ex);
                    throw;
                }
            }

            var sqlCommand = new SqlCommand(sqlCommandText, sqlConnection);
            sqlCommand.Parameters.AddWithValue("@ResourceName", uniqueName);
            // The timeout is passed in milliseconds, so 30 seconds becomes 30000.
            sqlCommand.Parameters.AddWithValue("@LockTimeout", lockTimeout.TotalMilliseconds);
            // The transaction must begin before the command runs, because it owns the lock.
            _sqlTransaction = sqlConnection.BeginTransaction();
            sqlCommand.Transaction = _sqlTransaction;
            var reader = sqlCommand.ExecuteReader();
            try
            {
                if (reader.Read())
                {
                    var value = reader.GetInt32(0);
                    // sp_getapplock returns -1 when the wait times out and a lower code when the
                    // request fails. 0 or 1 mean the lock was granted.
                    if (value == -1)
                        throw new TimeoutException();
                    if (value < -1)
                        throw new Exception(string.Format("Unable to aquire lock, code {0}", value));
                }
            }
            catch
            {
                reader.Close();
                _sqlTransaction.Rollback();
                _sqlTransaction.Dispose();
                throw;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// release the lock
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_sqlTransaction == null)
                return;

            if (disposing)
            {
                // Committing ends the transaction and so releases the lock.
                _sqlTransaction.Commit();
            }
        }
    }
}
