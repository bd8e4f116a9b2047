/*
 * Issues and checks access tokens through the SP_CreateValidateToken stored procedure.
 * GenerateToken creates a random token, stores it with the CREATE action and returns it only when
 * the procedure reports success. IsTokenValidGenerateToken asks the same procedure with the
 * ISVALID action. Both read the connection string from the "ConnectionString" entry of the
 * application-level "Setting" hashtable, so they need a running ASP.NET application and a current
 * request.
 */
using System;
using System.Collections;
using System.Data;
using System.Security.Cryptography;
using System.Web;

using dal;
namespace BusinessLayer.CommonClass
{
    public class Token
    {
        public static string GenerateToken(string username, string password, string CompanyCode)
        {
            // A value from a cryptographic random generator makes every call give a different,
            // unpredictable token that carries nothing of the credentials.
            byte[] tokenBytes = new byte[32];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(tokenBytes);
            }
            // BitConverter writes each byte as two uppercase hex digits separated by hyphens.
            // Removing the hyphens leaves a 64-character string for the 32 bytes.
            string token = BitConverter.ToString(tokenBytes).Replace("-", "");

            Hashtable objHash = new Hashtable();
            CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
            DataSet ds = new DataSet();
            string[] TablesArray = { "Token" };
            SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
            objSpParameters.Add("@Action", DbType.String, "CREATE", ParameterDirection.Input);
            objSpParameters.Add("@TokenKey", DbType.String, token, ParameterDirection.Input);
            objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

            objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_CreateValidateToken", ds, TablesArray, objSpParameters);

            string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            // Only an @Rcode of exactly "1" counts as stored. Any other code yields an empty
            // string, so callers must treat an empty result as failure.
            return rCode == "1" ? token : string.Empty;
        }

        public static bool IsTokenValidGenerateToken(string TokenNo)
        {
            Hashtable objHash = new Hashtable();
            CommandExecutor objCommandExecutor = new CommandExecutor(Convert.ToString(((Hashtable)HttpContext.Current.Application["Setting"])["ConnectionString"]),true);
            DataSet ds = new DataSet();
            string[] TablesArray = { "Expired Exam" };
            SpParameters objSpParameters = new SpParameters(RdbmsType.SqlServer);
            objSpParameters.Add("@Action", DbType.String, "ISVALID", ParameterDirection.Input);
            objSpParameters.Add("@TokenKey", DbType.String, TokenNo, ParameterDirection.Input);
            objSpParameters.Add("@Rcode", DbType.Int16, 0, ParameterDirection.Output);
            objSpParameters.Add("@Rmessage", DbType.String, "", ParameterDirection.Output);

            objCommandExecutor.ExecuteDataSet(CommandType.StoredProcedure, "SP_CreateValidateToken", ds, TablesArray, objSpParameters);

            string rCode = Convert.ToString(objSpParameters.GetOutputParamValue("@Rcode"));
            string rMessage = Convert.ToString(objSpParameters.GetOutputParamValue("@Rmessage"));

            return rCode == "1" ? true : false;
        }
    }
}
