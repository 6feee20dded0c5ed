// Stand-in for UnityEngine.Purchasing's extension provider: no store extensions here.
namespace UnityEngine.Purchasing
{
    internal class ExtensionProvider : IExtensionProvider
    {
    }
}
