/*
 * Empty class in the LegacySystem.IO namespace, with no members.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace LegacySystem.IO
{
    public class File
    {
    }
}
