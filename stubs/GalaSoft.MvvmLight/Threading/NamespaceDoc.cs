// Stand-in for MvvmLight's GalaSoft.MvvmLight.Threading namespace (MvvmLight is served by no registry):
// the code imports it and uses nothing from it.
namespace GalaSoft.MvvmLight.Threading
{
    internal class NamespaceDoc
    {
    }
}
