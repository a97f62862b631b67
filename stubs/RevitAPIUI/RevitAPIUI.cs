// Stand-in for Revit, a CAD host that is not rebuilt: the few API types the add-in uses,
// and a Main that loads add-in manifests and calls their applications as Revit does.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Loads each manifest's add-ins, printing their startup and shutdown results.
    /// </summary>
    public enum Result
    {
        Failed = -1,
        Succeeded,
        Cancelled
    }

    public class UIControlledApplication
    {
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);

        Result OnShutdown(UIControlledApplication application);
    }

    internal static class Program
    {
        private static void Main(string[] manifests)
        {
            var ui = new UIControlledApplication();
            foreach (string manifest in manifests)
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(manifest));
                foreach (XElement addIn in XDocument.Load(manifest).Descendants("AddIn"))
                {
                    Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, (string)addIn.Element("Assembly")));
                    var app = (IExternalApplication)assembly.CreateInstance((string)addIn.Element("FullClassName"));
                    Call("OnStartup", () => app.OnStartup(ui));
                    // Unlike Revit, which shuts add-ins down when the session ends, this calls
                    // OnShutdown straight after OnStartup.
                    Call("OnShutdown", () => app.OnShutdown(ui));
                }
            }
        }

        private static void Call(string name, Func<Result> call)
        {
            try
            {
                Console.WriteLine(name + ": " + call());
            }
            catch (Exception ex)
            {
                Console.WriteLine(name + " failed: " + ex.GetBaseException().Message);
            }
        }
    }
}
