using System;
using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// Provides extension methods for the ParticleType enum, which is used the string of enumerations
    /// </summary>
    public static class ParticleTypeExtensions
    {
        /// <summary>
        /// Enum names are cached by int value once, avoiding Enum.GetName on every call.
        /// </summary>
        private static Dictionary<int, string> particleTypesAsStrings;

        static ParticleTypeExtensions()
        {
            particleTypesAsStrings = new Dictionary<int, string>();
            foreach (ParticleType value in Enum.GetValues(typeof(ParticleType)))
                particleTypesAsStrings.Add((int)value, Enum.GetName(typeof(ParticleType), value));
        }

        /// <summary>
        /// Throws KeyNotFoundException for a value that is not a declared member.
        /// </summary>
        public static string AsString(this ParticleType type)
        {
            return particleTypesAsStrings[(int)type];
        }
    }
}
