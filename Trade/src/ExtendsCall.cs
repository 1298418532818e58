using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Calls into plug-in libraries by name ("dll,class,method" in DORVITEC.ArbitrageConfig.properties).
    /// A plug-in class once called also receives the main window's keys through its OnKeyDown method.
    /// </summary>
    static class ExtendsCall
    {
        /// <summary>Plug-in classes called so far, with the instance used for instance methods.</summary>
        static readonly Dictionary<Type, object> loaded = new Dictionary<Type, object>();

        public class Info
        {
            public string Dll { get; set; }
            public string Class { get; set; }
            public string Method { get; set; }

            /// <summary>
            /// Loads Dll (relative to the program folder) and calls Class.Method with the arguments.
            /// </summary>
            public object Invoke(params object[] args)
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(UserConfig.HOME, Dll.Trim()));
                Type type = assembly.GetType(Class.Trim(), true);
                MethodInfo method = type.GetMethod(Method.Trim());
                if (method == null)
                    throw new MissingMethodException(Class, Method);
                return method.Invoke(Target(type, method), args);
            }
        }

        static object Target(Type type, MethodInfo method)
        {
            lock (loaded)
            {
                object target;
                if (!loaded.TryGetValue(type, out target))
                    loaded[type] = target = method.IsStatic ? null : Activator.CreateInstance(type);
                else if (target == null && !method.IsStatic)
                    loaded[type] = target = Activator.CreateInstance(type);
                return method.IsStatic ? null : target;
            }
        }

        /// <summary>
        /// Hands the key to every loaded plug-in class that has an OnKeyDown taking the key and the
        /// given arguments.
        /// </summary>
        public static void OnKeyDown(KeyEventArgs e, params object[] args)
        {
            object[] callArgs = new object[args.Length + 1];
            callArgs[0] = e;
            args.CopyTo(callArgs, 1);
            List<KeyValuePair<Type, object>> types;
            lock (loaded) types = new List<KeyValuePair<Type, object>>(loaded);
            foreach (KeyValuePair<Type, object> t in types)
            {
                MethodInfo method = t.Key.GetMethod("OnKeyDown");
                if (method != null && method.GetParameters().Length == callArgs.Length)
                    method.Invoke(method.IsStatic ? null : Target(t.Key, method), callArgs);
            }
        }
    }
}
