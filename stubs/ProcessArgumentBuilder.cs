// Stand-in for the host's add-on SDK: builds a command line from switches and values.
using System.Collections.Generic;

namespace RemoteDesktopManager.AddOn
{
    public class ProcessArgumentBuilder
    {
        private readonly string switchPrefix;
        private readonly List<string> parts = new List<string>();

        public ProcessArgumentBuilder(string switchPrefix)
        {
            this.switchPrefix = switchPrefix;
        }

        public static string QuoteString(string value)
        {
            return "\"" + value + "\"";
        }

        public void AddSwitch(string name)
        {
            parts.Add(switchPrefix + name);
        }

        public void AddSwitchAndValue(string name, string value)
        {
            parts.Add(switchPrefix + name + " " + value);
        }

        public override string ToString()
        {
            return string.Join(" ", parts);
        }
    }
}
