// Stand-in for the namespaces Cammt.Core, Cammt.Common and MoreMountains.NiceVibrations (a vibration plugin):
// the game imports them and calls nothing in them, and a namespace exists only with a type in it.
// Written for this project.
namespace Cammt.Core
{
    public static class CammtCoreNamespace
    {
    }
}

namespace Cammt.Common
{
    public static class CammtCommonNamespace
    {
    }
}

namespace MoreMountains.NiceVibrations
{
    public static class NiceVibrationsNamespace
    {
    }
}
