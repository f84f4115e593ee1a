// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): dependencies are available; analytics events are printed.
using System;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public class DependencyTask : Task<DependencyStatus>
    {
        /// <summary>
        /// Runs at once and always yields Available; the real check is asynchronous, can report
        /// missing dependencies, and may continue on another thread.
        /// </summary>
        public DependencyTask() : base(() => DependencyStatus.Available) { RunSynchronously(); }

        public new Task ContinueWith(Action<Task<DependencyStatus>> continuation)
        {
            return base.ContinueWith(continuation, TaskContinuationOptions.ExecuteSynchronously);
        }
    }

    public class FirebaseApp
    {
        public static DependencyTask CheckAndFixDependenciesAsync() { return new DependencyTask(); }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
        public Parameter(string name, long value) { text = name + "=" + value; }
        public Parameter(string name, double value) { text = name + "=" + value.ToString(CultureInfo.InvariantCulture); }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";
        public const string ParameterScore = "score";

        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }
        public static void LogEvent(string name, string parameterName, string value) { LogEvent(name, new Parameter(parameterName, value)); }
        public static void LogEvent(string name, string parameterName, int value) { LogEvent(name, new Parameter(parameterName, value)); }
        public static void LogEvent(string name, string parameterName, double value) { LogEvent(name, new Parameter(parameterName, value)); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Engine.Print(string.Join(" ", new[] { "analytics: " + name }.Concat(parameters.Select(p => p.text))));
        }
    }
}
