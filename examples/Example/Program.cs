// The web API's part, and no more: it sets up the host context, turns each JSON argument into
// the method's parameter type, calls the method and prints the returned object as JSON.
// usage: Example.exe BusinessLayer.Module.API.Class Method '<json>' ...
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using Newtonsoft.Json;

class Program
{
    /// <summary>
    /// Returns 2 when fewer than two arguments are given and 0 after printing; exceptions from the
    /// type lookup, the JSON conversion or the called method are not caught here.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: Example.exe BusinessLayer.Module.API.Class Method '<json>' ...");
            return 2;
        }
        // The connection string comes from BUSINESSLAYER_DB when that variable is set; otherwise
        // the built-in default is used.
        string cs = Environment.GetEnvironmentVariable("BUSINESSLAYER_DB") ?? "Server=localhost;Database=dbo;User ID=app;Password=app";
        // The virtual root "/" and the current directory are stored as application paths before
        // the SimpleWorkerRequest is built, and the request is given the same two values.
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        AppDomain.CurrentDomain.SetData(".appPath", Directory.GetCurrentDirectory());
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", Directory.GetCurrentDirectory(), "", "", new StringWriter()));
        // All three API hosts point at one local base address, which is stored with the connection
        // string in the "Setting" application entry.
        string services = new WebServices.LocalWebServices().BaseAddress;
        HttpContext.Current.Application["Setting"] = new Hashtable { { "ConnectionString", cs },
            { "WhatsAppApiHost", services }, { "NotificationApiHost", services }, { "RazorpayApiHost", services } };

        // Passing true makes GetType throw when the name is not found in the assembly that holds
        // Token.
        Type type = typeof(BusinessLayer.CommonClass.Token).Assembly.GetType(args[0], true);
        // Takes the first public method whose name matches and whose parameter count equals the
        // number of JSON arguments; with args "T M a b" that is a two-parameter M, and no match
        // makes First throw.
        MethodInfo method = type.GetMethods().First(m => m.Name == args[1] && m.GetParameters().Length == args.Length - 2);
        // Argument i+2 is converted to the type of parameter i, so '5' becomes the int 5 for an
        // int parameter.
        object[] values = method.GetParameters().Select((p, i) => JsonConvert.DeserializeObject(args[i + 2], p.ParameterType)).ToArray();
        PropertyInfo instance = type.GetProperty("_getInstance", BindingFlags.Public | BindingFlags.Static);
        // Static methods get no target; otherwise a public static _getInstance property supplies
        // it, and a new instance is created only when that property is absent.
        object target = method.IsStatic ? null : instance != null ? instance.GetValue(null) : Activator.CreateInstance(type);

        object result = method.Invoke(target, values);
        if (result is Task task)
        {
            // Wait blocks until the task ends and rethrows any failure inside an
            // AggregateException; Result is read by reflection, and result becomes null when the
            // task's type has no Result property.
            task.Wait();
            result = task.GetType().GetProperty("Result")?.GetValue(task);
        }
        Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));
        return 0;
    }
}
