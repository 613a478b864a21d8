using System;
using System.Globalization;
using System.Reflection;
using System.Threading;

namespace ALU.Tests
{
    /// <summary>Helpers for tests of the windows: private controls, and the user's language as the Win32 stand-in reads it.</summary>
    public static class Ui
    {
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Runs <paramref name="body"/> with $LC_ALL set to <paramref name="locale"/>, restoring it and the thread's cultures afterwards.</summary>
        public static void WithLocale(string locale, Action body)
        {
            string old = Environment.GetEnvironmentVariable("LC_ALL");
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture, c = Thread.CurrentThread.CurrentCulture;
            Environment.SetEnvironmentVariable("LC_ALL", locale);
            try
            {
                body();
            }
            finally
            {
                Environment.SetEnvironmentVariable("LC_ALL", old);
                Thread.CurrentThread.CurrentUICulture = ui;
                Thread.CurrentThread.CurrentCulture = c;
            }
        }
    }
}
