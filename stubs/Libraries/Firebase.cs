// Stand-in for the Firebase SDK (not rebuilt): dependencies resolve as Available, analytics events print
// with their parameters, and remote config, with no server, keeps the defaults the code sets.
// Continuations run at once, on the caller's thread.
using System;
using System.Collections.Generic;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseTask<T>
    {
        public T Result { get; internal set; }

        public void ContinueWith(Action<FirebaseTask<T>> continuation) { continuation(this); }
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        public static FirebaseTask<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return new FirebaseTask<DependencyStatus> { Result = DependencyStatus.Available };
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string text;

        public Parameter(string parameterName, string parameterValue) { text = parameterName + "=" + parameterValue; }

        public Parameter(string parameterName, long parameterValue) { text = parameterName + "=" + parameterValue; }

        public override string ToString() { return text; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelStart = "level_start";
        public const string EventLevelEnd = "level_end";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterLevelName = "level_name";

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Console.WriteLine("[analytics] " + name + " " + string.Join(", ", (object[])parameters));
        }
    }
}

namespace Firebase.RemoteConfig
{
    public struct ConfigValue
    {
        internal object value;

        public bool BooleanValue { get { return Convert.ToBoolean(value); } }
        public long LongValue { get { return Convert.ToInt64(value); } }
    }

    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

        public static void SetDefaults(IDictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> pair in values) defaults[pair.Key] = pair.Value;
        }

        /// <summary>There is no server: nothing is fetched.</summary>
        public static FirebaseTask<bool> FetchAsync() { return new FirebaseTask<bool> { Result = false }; }

        public static bool ActivateFetched() { return false; }

        public static ConfigValue GetValue(string key)
        {
            object value;
            return new ConfigValue { value = defaults.TryGetValue(key, out value) ? value : null };
        }

        internal static void Reset() { defaults.Clear(); }
    }
}
