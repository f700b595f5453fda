/*
 * Orders log levels by value: ERROR 0, WARNING 1, DEBUG 2.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace Voodoo.Sauce.Internal
{
    public enum VoodooLogLevel
    {
        ERROR,
        WARNING,
        DEBUG
    }
}
