using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Hosting;
using MySqlConnector;
using WebServices;

// Mono 6.8 on arm64 can crash its test host when several threads compile test code at once,
// and tests that run side by side can meet each other's rows; so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BusinessLayer.Tests
{
    /// <summary>
    /// Puts the connection string where the web API puts it, on the test's own thread, and
    /// gives the tests a way to add the rows they start from.
    /// </summary>
    public abstract class HostContext
    {
        protected static readonly string ConnectionString =
            Environment.GetEnvironmentVariable("BUSINESSLAYER_DB") ?? "Server=localhost;Database=dbo;User ID=app;Password=app";

        /// <summary>The stand-in for the outside web services, which the settings point at.</summary>
        protected static readonly LocalWebServices Services = new LocalWebServices();

        protected HostContext() : this(new SimpleWorkerRequest("/", Directory.GetCurrentDirectory(), "", "", new StringWriter())) { }

        protected HostContext(HttpWorkerRequest request)
        {
            // The application's virtual and physical paths, as the ASP.NET host sets them.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", Directory.GetCurrentDirectory());
            HttpContext.Current = new HttpContext(request);
            HttpContext.Current.Application["Setting"] = new Hashtable { { "ConnectionString", ConnectionString },
                { "WhatsAppApiHost", Services.BaseAddress }, { "NotificationApiHost", Services.BaseAddress }, { "RazorpayApiHost", Services.BaseAddress } };
        }

        /// <summary>Runs a query and returns the first column of its first row.</summary>
        protected static object Scalar(string sql, params object[] values)
        {
            return Run(sql, values, command => command.ExecuteScalar());
        }

        /// <summary>Runs an INSERT and returns the new row's id.</summary>
        protected static int Insert(string sql, params object[] values)
        {
            return Run(sql, values, command => { command.ExecuteNonQuery(); return (int)command.LastInsertedId; });
        }

        // Runs sql with values as @0, @1, ... on a connection of its own.
        private static T Run<T>(string sql, object[] values, Func<MySqlCommand, T> execute)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@" + i, values[i]);
                return execute(command);
            }
        }
    }
}
