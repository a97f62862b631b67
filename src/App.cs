/*
 * Loads an application assembly from a setup folder when Revit starts and forwards the startup and
 * shutdown calls to a type inside it by reflection. OnStartup stores the found type and the
 * created instance in fields that OnShutdown reuses, so shutdown forwards only after startup has
 * found the type. Both methods report success to Revit whatever the target does.
 */
using Autodesk.Revit.UI;
using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Zenvavan.TalvaVel
{
    /// <summary>
    /// Revit-facing entry point that forwards OnStartup and OnShutdown by reflection to
    /// Zenvavan.TalvaVel.Application.App in the app folder.
    /// </summary>
    public class App : IExternalApplication
    {
        /// <summary>
        /// Set only in OnStartup; while it is null, OnShutdown has nothing to forward.
        /// </summary>
        private Type typeApp;
        private object instance;

        public Result OnStartup(UIControlledApplication a)
        {
            // The work sits in a finally block with no catch, so a failure while loading or
            // invoking leaves OnStartup by exception instead of returning Succeeded.
            try { }
            finally
            {
                if (Directory.Exists(Zenvavan.TalvaVel.SetupRes.Res.AppFolder) && File.Exists(Path.Combine(Zenvavan.TalvaVel.SetupRes.Res.AppFolder, "Zenvavan.TalvaVel.Application.dll")))
                {
                    Assembly assembly = Assembly.LoadFrom(Path.Combine(Zenvavan.TalvaVel.SetupRes.Res.AppFolder, "Zenvavan.TalvaVel.Application.dll"));
                    if (assembly != null)
                    {
                        typeApp = assembly.GetType("Zenvavan.TalvaVel.Application.App");
                        MethodInfo OnStartup = typeApp?.GetMethod("OnStartup", new Type[] { typeof(UIControlledApplication) });

                        if (OnStartup != null)
                        {
                            // The instance is created only when the type has a matching OnStartup
                            // method.
                            instance = Activator.CreateInstance(typeApp);
                            OnStartup.Invoke(instance, new object[] { a });
                        }

                    }

                }

            }

            return Result.Succeeded;
        }
      
        public Result OnShutdown(UIControlledApplication a)
        {
            try
            {
                if (typeApp != null)
                {
                    MethodInfo OnShutdown = typeApp.GetMethod("OnShutdown", new Type[] { typeof(UIControlledApplication) });

                    // If the type has no matching OnShutdown method, shutdown still reports
                    // success without invoking anything.
                    if (OnShutdown == null) return Result.Succeeded;

                    OnShutdown.Invoke(instance, new object[] { a });
                };
               
            }
            catch (Exception ex)
            {
                // Invoke wraps errors thrown by the target in TargetInvocationException, so
                // GetBaseException brings out the inner error beside the outer message and stack
                // trace.
                MessageBox.Show(ex.GetBaseException() + ex.Message + ex.StackTrace);
            }


            return Result.Succeeded;
        }
    }

}
