// Stand-in for the HMI runtime's Kernel assembly: the script value, the viewer's tag table,
// the screen tags and the client services that a screen's logic calls.
namespace Kernel
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A script value: a number or a string.
    /// </summary>
    public class ScriptVar
    {
        private readonly object value;

        public ScriptVar(object value)
        {
            this.value = value;
        }

        public static explicit operator ScriptVar(double value)
        {
            return new ScriptVar(value);
        }

        public static explicit operator double(ScriptVar value)
        {
            return Convert.ToDouble(value.value, CultureInfo.InvariantCulture);
        }

        public static ScriptVar operator *(ScriptVar left, ScriptVar right)
        {
            return new ScriptVar((double)left * (double)right);
        }

        public static ScriptVar operator +(ScriptVar left, ScriptVar right)
        {
            return new ScriptVar((double)left + (double)right);
        }

        public override string ToString()
        {
            return Convert.ToString(this.value, CultureInfo.InvariantCulture);
        }
    }
}

namespace Kernel.Tag
{
    using Kernel.AppClient;

    public interface ITagProperty
    {
        ScriptVar ValueScript { get; }
    }

    /// <summary>
    /// A screen tag's binding: the path of the tag, such as "Plant/SECOND".
    /// </summary>
    public class ScriptTagWrapper
    {
        public static readonly ScriptTagWrapper Default = new ScriptTagWrapper(string.Empty);

        public readonly string _Name;

        public ScriptTagWrapper(string name)
        {
            this._Name = name;
        }
    }

    public static class ScreenTagItem
    {
        /// <summary>
        /// Puts a tag name into the runtime's form "NAME;0" and returns that tag's current value.
        /// </summary>
        public static object NormalizeRuntimeCall(string tagName)
        {
            return ViewerTagManager.GetTagProperty(tagName + ";0", true).ValueScript;
        }
    }
}

namespace Kernel.AppClient
{
    using System;
    using System.Collections.Generic;
    using Kernel.Tag;

    /// <summary>
    /// The viewer's tag table, keyed by the runtime's names such as "HOUR;0".
    /// </summary>
    public static class ViewerTagManager
    {
        private static readonly Dictionary<string, TagProperty> Tags = new Dictionary<string, TagProperty>();

        /// <summary>
        /// Returns the tag; throws KeyNotFoundException for a tag that is not in the table.
        /// </summary>
        public static ITagProperty GetTagProperty(string name, bool fromScript)
        {
            return Tags[name];
        }

        /// <summary>
        /// The host's part: writes a tag's value, adding the tag to the table when it is new.
        /// </summary>
        public static void SetTagValue(string name, ScriptVar value)
        {
            if (!Tags.TryGetValue(name, out TagProperty tag))
            {
                tag = new TagProperty();
                Tags[name] = tag;
            }

            tag.ValueScript = value;
        }

        private class TagProperty : ITagProperty
        {
            public ScriptVar ValueScript { get; set; }
        }
    }

    public static class RunServiceClientHelper
    {
        /// <summary>
        /// Asks the runtime to run a client service; the stand-in names it on standard output.
        /// </summary>
        public static void RunServiceClient(string serviceName)
        {
            Console.WriteLine("RunServiceClient " + serviceName);
        }
    }
}

namespace Kernel.Logic
{
    /// <summary>
    /// The sender of a script function.
    /// </summary>
    public interface ILogicalUnit
    {
    }
}
