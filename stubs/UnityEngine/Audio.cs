// Stand-in for the engine's audio mixer (UnityEngine.Audio): it keeps the named values it is set and prints each.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            Console.WriteLine("Mixer: " + name + " = " + value.ToString(CultureInfo.InvariantCulture));
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }
}
