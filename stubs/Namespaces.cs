// Stand-ins for the namespaces that the game imports and uses nothing from: UnityEngine.SceneManagement, ArabicSupport,
// ZKWCryptoPlayerPrefs. A namespace of a referenced assembly is only seen through a type in it, hence the markers.
namespace UnityEngine.SceneManagement
{
    class Marker
    {
    }
}

namespace ArabicSupport
{
    class Marker
    {
    }
}

namespace ZKWCryptoPlayerPrefs
{
    class Marker
    {
    }
}
