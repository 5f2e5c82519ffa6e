/*
 * Provides an Initialize method with an empty body, so calling it has no effect.
 */
using System.Runtime.CompilerServices;

namespace ModuleInit
{
    internal class ModuleInitializer
    {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            // Do nothing
        }
    }
}
