// Stand-in for ServiceStack.Data.IDbConnectionFactory (see OrmLiteConnectionFactory).
using System.Data;

namespace ServiceStack.Data
{
    public interface IDbConnectionFactory
    {
        /// <summary>Creates and opens a connection.</summary>
        IDbConnection OpenDbConnection();

        /// <summary>Creates a connection without opening it.</summary>
        IDbConnection CreateDbConnection();
    }
}
